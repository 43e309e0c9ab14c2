/*
 * Sorts each line of a script into the output variants it belongs to, using the marker strings it
 * contains, so one source can be filtered into web, MSF and preview output. Each line is built
 * with a link to the line before it, and setDetails sets its region flags at construction. A flag
 * carries forward from the previous line until that line held the matching end marker. Lines must
 * therefore be built in file order, each linked to the already classified line before it. The
 * isPrintable methods then combine these flags with a comment-prefix test to decide whether the
 * line is written for a given output.
 */
using System;

namespace SliderBarCore
{
    class jsLine : fileLine
    {
        internal const string INSERT_INISLIDERS_FUNCTION_HERE = "___INSERT_INISLIDERS_FUNCTION_HERE";

        internal const string HTM_ONLY_START = "__HTM_ONLY_START";
        internal const string HTM_ONLY_END = "__HTM_ONLY_END";

        internal const string MSF_ONLY_START = "__MSF_ONLY_START";
        internal const string MSF_ONLY_END = "__MSF_ONLY_END";

        internal const string PREVIEW_ONLY_START = "__PREVIEW_ONLY_START";
        internal const string PREVIEW_ONLY_END = "__PREVIEW_ONLY_END";

        internal const string FRAMELESS_ONLY_START = "__FRAMELESS_ONLY_START";
        internal const string FRAMELESS_ONLY_END = "__FRAMELESS_ONLY_END";

        internal const string FRAMED_ONLY_START = "__FRAMED_ONLY_START";
        internal const string FRAMED_ONLY_END = "__FRAMED_ONLY_END";

        /// <summary>
        /// Lines that start with these two characters count as comments and are left out of every
        /// printable output.
        /// </summary>
        internal const string COMMENT_PREFIX = "__";

        /// <summary>
        /// The previously classified line, or null for the first line, which then inherits no
        /// region.
        /// </summary>
        internal jsLine lastLine;
        internal bool isIniSlidersPoint;
        internal bool isHtmOnly;
        internal bool isFramelessHtmOnly;
        internal bool isFramedOnly;
        internal bool isMsfOnly;
        internal bool isPreviewOnly;

        /// <summary>
        /// Sets no flags, so they stay false until setDetails runs on an assigned lstr.
        /// </summary>
        internal jsLine() { }

        internal jsLine(string lstr)
        {
            this.lstr = lstr;
            setDetails();
        }

        internal jsLine(jsLine lastLine, string lstr)
        {
            this.lstr = lstr;
            this.lastLine = lastLine;
            setDetails();
        }

        internal bool isCommentLine()
        {
            // ToUpper leaves underscores unchanged, so this is true exactly when the line begins
            // with two underscores. Lines shorter than two characters are never comments.
            if (this.lstr.Length >= COMMENT_PREFIX.Length && this.lstr.Substring(0, COMMENT_PREFIX.Length).ToUpper() == COMMENT_PREFIX)
            {
                return true;
            }
            return false;
        }

        internal bool isPrintablePreview()
        {
            // Preview-only lines are not excluded here, so preview output keeps them while
            // dropping comment lines and the htm, MSF, framed and frameless regions.
            if (!this.isCommentLine() && !this.isHtmOnly && !this.isMsfOnly 
                && !this.isFramedOnly && !this.isFramelessHtmOnly)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each setter reads the same flag on lastLine, so lastLine must already have run
        /// setDetails. The setters do not depend on one another, so their order here does not
        /// matter.
        /// </summary>
        internal void setDetails()
        {
            this.setIsInsertIniSlidersPoint();
            this.setIsHtmOnly();
            this.setIsFramelessHtmOnly();
            this.setIsFramedHtmOnly();
            this.setIsMsfOnly();
            this.setIsPreviewOnly();
        }

        internal void setIsPreviewOnly()
        {
            // Both the start and end marker lines belong to the region. Example: START on line A,
            // text on B, END on C and text on D flags A, B and C but not D, because D's
            // predecessor holds the end marker.
            if (sUtils.instrAny(this.lstr, false, PREVIEW_ONLY_START, PREVIEW_ONLY_END))
            {
                this.isPreviewOnly = true;
            }
            else if (this.lastLine != null && this.lastLine.isPreviewOnly && !sUtils.instrAny(this.lastLine.lstr,
                false, PREVIEW_ONLY_END))
            {
                this.isPreviewOnly = true;
            }
            else
            {
                this.isPreviewOnly = false;
            }
        }

        internal void setIsMsfOnly()
        {
            // Same carry-forward rule as setIsPreviewOnly, applied to the MSF markers.
            if (sUtils.instrAny(this.lstr, false, MSF_ONLY_START, MSF_ONLY_END))
            {
                this.isMsfOnly = true;
            }
            else if (this.lastLine != null && this.lastLine.isMsfOnly && !sUtils.instrAny(this.lastLine.lstr, 
                false, MSF_ONLY_END))
            {
                this.isMsfOnly = true;
            }
            else
            {
                this.isMsfOnly = false;
            }
        }

        internal void setIsFramedHtmOnly()
        {
            // Same rule for the framed markers; a line can be in several regions at once.
            if (sUtils.instrAny(this.lstr, false, FRAMED_ONLY_START, FRAMED_ONLY_END))
            {
                this.isFramedOnly = true;
            }
            else if (this.lastLine != null && this.lastLine.isFramedOnly && !sUtils.instrAny(
                this.lastLine.lstr, false, FRAMED_ONLY_END))
            {
                this.isFramedOnly = true;
            }
            else
            {
                this.isFramedOnly = false;
            }
        }

        internal void setIsFramelessHtmOnly()
        {
            if (sUtils.instrAny(this.lstr, false, FRAMELESS_ONLY_START, FRAMELESS_ONLY_END))
            {
                this.isFramelessHtmOnly = true;
            }
            else if (this.lastLine != null && this.lastLine.isFramelessHtmOnly && !sUtils.instrAny(this.lastLine.lstr, 
                false, FRAMELESS_ONLY_END))
            {
                this.isFramelessHtmOnly = true;
            }
            else
            {
                this.isFramelessHtmOnly = false;
            }
        }

        internal void setIsHtmOnly()
        {
            if (sUtils.instrAny(this.lstr, false, HTM_ONLY_START, HTM_ONLY_END))
            {
                this.isHtmOnly = true;
            }
            else if (this.lastLine != null && this.lastLine.isHtmOnly && !sUtils.instrAny(this.lastLine.lstr, 
                false, HTM_ONLY_END))
            {
                this.isHtmOnly = true;
            }
            else
            {
                this.isHtmOnly = false;
            }
        }
        
        internal void setIsInsertIniSlidersPoint()
        {
            // The line is upper-cased and the constant is already upper case, so the marker is
            // found in any letter case.
            this.isIniSlidersPoint = this.lstr.ToUpper().IndexOf(INSERT_INISLIDERS_FUNCTION_HERE) >= 0;
        }

        internal bool isOnIniSlidersTag()
        {
            return true;
        }

        internal bool isInsertIniSlidersPoint()
        {
            return this.isIniSlidersPoint;
        }

        internal bool isPrintableWeb(webSurveyFile file)
        {
            // Lines in neither the framed nor the frameless region always pass. A frameless-only
            // line passes only when the file reports frameless dynamic, and a framed-only line
            // only when the file reports framed dynamic. Htm-only lines are not excluded here.
            if (!sUtils.compareStrings(this.lstr, COMMENT_PREFIX, 0, 2)
                      && !this.isMsfOnly && !this.isPreviewOnly 
                      && ((file.isFramelessDynamic() && (this.isFramelessHtmOnly)) 
                      || (file.isFramedDynamic() && this.isFramedOnly) 
                      || (!this.isFramelessHtmOnly && !this.isFramedOnly)))
                    {
                        return true;
                    }
            return false;
        }

        internal bool isPrintableMsf()
        {
            // MSF output drops the htm, preview, framed and frameless regions, keeping MSF-only
            // lines and unmarked lines.
            if (!sUtils.compareStrings(this.lstr, COMMENT_PREFIX, 0, 2)
                      && !this.isHtmOnly && !this.isPreviewOnly && !this.isFramedOnly && !this.isFramelessHtmOnly)
                    {
                        return true;
                    }
            return false;
        }
    }
}
