/*
 * Keeps an ordered list of transforms and lets callers either add a new transform or fold its
 * settings into an existing one of the same runtime type. Lookup, removal and the add-or-update
 * helpers compare exact runtime types, while the brightness, contrast and outline checks use "is"
 * and so also match subclasses. The run method applies the ordinary transforms in list order and
 * then brightness, contrast and outline, in that order. The list can also be deep-copied, pointed
 * at a parent shape, and written out as a block of per-transform settings text.
 */
using System;
using System.Collections.Generic;

namespace ZalleLia
{
    [Serializable]
    public class nonContigList : List<ITransform>
    {
        #region getSetItems
        /// <summary>
        /// Will check the last transform in the list and if the same as transform param then will change it's parameters
        /// </summary>
        /// <param name="tran">Transform to change or add to list</param>
        /// <param name="isAdded">True if was added</param>
        /// <returns>The added or changed transform</returns>
        public ITransform getSetItem(ITransform tran, ref bool isAdded)
        {
            int index = Count - 1;
            // Only the last item is checked. With items [A, B] and an incoming A, the tail is a B,
            // so the new A is appended, giving [A, B, A]. Consecutive edits of one kind merge, but
            // a kind can repeat elsewhere in the list.
            if (index >= 0 && this[index].GetType() == tran.GetType())
            {
                isAdded = false;
                // The stored instance is updated and returned, and tran itself is not kept, so
                // references to the stored transform stay valid.
                this[index].update(tran);
                return this[index];
            }

            isAdded = true;
            this.Add(tran);
            return tran;
        }

        public String getSaveSettingsStr()
        {
            String strReturn = "";

            foreach (ITransform tr in this)
            {
                // Each transform's text is followed by CRLF. An empty list yields an empty string.
                strReturn += tr.getSaveSettingsStr() + "\r\n";
            }


            return strReturn;

        }

        /// <summary>
        /// Will look for a transform in the list of the same type as transform param and if found will change it's parameters
        /// </summary>
        /// <param name="tran">Transform to change or add to list</param>
        /// <param name="isAdded">True if was added</param>
        /// <returns>The added or changed transform</returns>
        public ITransform getSetSingletonItem(ITransform tran, ref bool isAdded)
        {
            Type trantyp = tran.GetType();
            // Unlike getSetItem, this scans the whole list, so a type added only through this
            // method appears at most once.
            foreach (ITransform t in this)
            {
                if (t.GetType() == trantyp)
                {
                    isAdded = false;
                    t.update(tran);
                    return t;
                }
            }

            isAdded = true;
            Add(tran);
            return tran;
        }

        /// <summary>
        /// Returns the item of type tran
        /// </summary>
        public ITransform getItem(ITransform tran)
        {
            // tran is used only for its runtime type. The first exact-type match is returned, or
            // null if there is none.
            Type trantyp = tran.GetType();
            foreach (ITransform t in this)
            {
                if (t.GetType() == trantyp)
                {
                    return t;

                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first item not of the type of exceptTran1
        /// </summary>
        public ITransform getItemExcept(ITransform exceptTran1)
        {
            // This returns the first item whose exact type differs, or null when the list is empty
            // or every item has that type.
            Type exptran = exceptTran1.GetType();
            foreach (ITransform t in this)
            {
                Type currt = t.GetType();
                if (currt != exptran)
                {
                    return t;

                }
            }
            return null;
        }

        public ITransform getItemExcept(ITransform exceptTran1, ITransform exceptTran2, ITransform exceptTran3)
        {
            Type exptran = exceptTran1.GetType();
            Type exptran2 = exceptTran2.GetType();
            Type exptran3 = exceptTran3.GetType();
            foreach (ITransform t in this)
            {
                Type currt = t.GetType();
                // An item is returned only if it matches none of the three types.
                if (currt != exptran && currt != exptran2 && currt != exptran3)
                {
                    return t;

                }
            }
            return null;
        }
        #endregion

        public void transform()
        {
            foreach (ITransform curTran in this)
            {
               
                curTran.transform();
            }
        }

        public void removeExcept(ITransform exceptTran)
        {
            Type et = null;
            // A null exceptTran leaves et null, so no item's type equals it. Every item except
            // brightness, contrast and outline is then removed.
            if (exceptTran != null)
                et = exceptTran.GetType();
            for(int i=0;i<this.Count;i++)
            {
                ITransform togo = this[i];
                Type col = togo.GetType();
                if (col != et && !(togo is brightnessClass) && !(togo is contrastClass) && !(togo is outlineClass))
                {
                    this.Remove(togo);
                    // This steps back because Remove shifts the later items down one index.
                    // Without it, the item after each removed one would be skipped.
                    i--;
                }

            }
        }

        public void removeTransType(ITransform tran)
        {
            // Every item of exactly this runtime type is removed, using the same step-back pattern
            // as removeExcept.
            Type t = tran.GetType();
            for(int i=0;i<this.Count;i++)
            {
                ITransform togo = this[i];
                if (togo.GetType() == t)
                {
                    this.Remove(togo);
                    i--;
                }
               
            }
        }

        /// <summary>
        /// Only outline transforms are run here. All other kinds are left untouched.
        /// </summary>
        public void checkRunOutline()
        {
            foreach (ITransform curTran in this)
            {
                if (curTran is outlineClass)
                {
                    ((outlineClass)curTran).transform();
                }
            }
        }

        public nonContigList clone()
        {
            nonContigList nc = new nonContigList();
            foreach (ITransform curTran in this)
            {
                // The new list is built from each item's own clone(), so it holds the same number
                // of transforms, in the same order.
                nc.Add(curTran.clone());
            }
            return nc;
        }
       
        public void setParentShape(IShape shap)
        {
            foreach (ITransform curTran in this)
            {
                curTran.parentShape = shap;
            }
        }

        public void run()
        {

            // If a kind appears more than once, the last occurrence is the one kept and run, and
            // earlier occurrences of that kind are not run.
            outlineClass o = null;
            brightnessClass b= null;
            contrastClass c = null;
   
            foreach(ITransform curTran in this)
            {
                if (curTran is outlineClass)
                {
                    o=(outlineClass)curTran;
                }
                else if (curTran is brightnessClass)
                {
                    b = (brightnessClass)curTran;
                }
                else if (curTran is contrastClass)
                {
                    c = (contrastClass)curTran;
                }
                else
                {
                    curTran.transform();
                }
            }
            // These three run after all other transforms, in the order brightness, contrast,
            // outline. This holds even if they sit earlier in the list.
            if (b != null)
            {
                b.transform();
            }
            if (c != null)
            {
                c.transform();
            }
           
            if (o != null)
            {
                o.transform();
            }

        }

        /// <summary>
        /// This counts the items run applies first and removeExcept can remove. For [brightness, X,
        /// outline, Y] the result is 2.
        /// </summary>
        internal int CountFilters()
        {
            int len = this.Count;
            int ct = 0;
            for (int i = 0; i < len; i++)
            {
                ITransform curTran = this[i];
                if (!(curTran is brightnessClass) && !(curTran is contrastClass) && !(curTran is outlineClass))
                {
                    ct++;
                }
            }
                return ct;
        }
    }
}
