/*
 * Collects string helpers used across the program: case-insensitive searches that return the
 * places of several substrings as a SortedList keyed by index, extraction of the text between two
 * found places, light HTML tag and attribute parsing, escaping and unescaping of HTML, quotes and
 * CSV fields, and drawing text into a Bitmap. Most searches lowercase the text and go through
 * getSearchStrPos or getSearchStrPosAvoid. Each fixed-arity overload only packs its arguments into
 * an array and calls the array version. The position lists then feed getMidStr, which cuts the
 * text between the two smallest keys, and the HTML helpers are built from both. No method here
 * reads the str field, so calls share no state.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Windows.Forms;

namespace SliderBarCore
{
	public class stringUtils
	{
		/// <summary>
		/// Set only by the string constructor; every method below works on its own wholeStr or lstr
		/// argument instead.
		/// </summary>
		internal string str;

	 
		public stringUtils()
		{

		}

		public stringUtils(string str)
		{
			this.str = str;
		}

		/// <summary>
		/// Replaces the characters from startIndex to endIndex, both inclusive, with newSubString.
		/// For example ("abcdef", 1, 3, "XY") keeps "a", adds "XY", then keeps "ef", giving
		/// "aXYef". A null or empty wholeStr gives newSubString itself, while indexes outside the
		/// string or endIndex below startIndex give null.
		/// </summary>
		internal string changeSubString(string wholeStr, int startIndex, int endIndex, string newSubString)
		{
			string returnStr = null;
			if (wholeStr != null && wholeStr!= string.Empty)
			{
				if (startIndex >= 0 && endIndex < wholeStr.Length)
				{
					if (endIndex >= startIndex)
					{
						// With startIndex 0 returnStr stays null here, and the += below treats
						// null as empty, so the result starts with newSubString.
						if (startIndex > 0)
						{ 
							returnStr = wholeStr.Substring(0, startIndex);
						}
						returnStr += newSubString;
						// endIndex is below Length, so endIndex + 1 is at most Length and
						// Substring then returns the empty tail rather than throwing.
						returnStr += wholeStr.Substring(endIndex + 1);
					}
				}
			}
			else
			{
				returnStr = newSubString;
			}
			return returnStr;
		}



		
		/// <summary>
		/// Replaces every findStr in wholeStr with replaceStr, ignoring case unless caseSensitive
		/// is set. A null replaceStr deletes the matches, because string concatenation treats null
		/// as empty. A null or empty wholeStr or findStr returns wholeStr unchanged.
		/// </summary>
		internal string replace(bool caseSensitive, string wholeStr, string findStr, string replaceStr)
		{
			
			if (wholeStr != null && wholeStr!=string.Empty && findStr !=null && findStr != string.Empty)
			{
				if (caseSensitive == false)
				{
					string lowerCaseFind = findStr.ToLower();
					int replaceLength = 0;
					if (replaceStr != null)
					{
						replaceLength = replaceStr.Length;
					}
					
					// Each search lowercases the current text again, because the text changes on
					// every pass while the positions found must stay valid for it.
					int pos = wholeStr.ToLower().IndexOf(lowerCaseFind);
					while (pos >= 0)
					{
						// For example replace(false, "aBcabc", "b", "x") finds index 1 and builds
						// "axcabc", then resumes at 1 + 1 = 2, finds index 4 and ends with
						// "axcaxc".
						wholeStr = wholeStr.Substring(0, pos) + replaceStr + wholeStr.Substring(pos + findStr.Length);
						// Resuming at pos + replaceLength steps over the text just inserted, so a
						// replaceStr that itself contains findStr is not matched again and the
						// loop ends.
						pos = wholeStr.ToLower().IndexOf(lowerCaseFind, pos + replaceLength);
					}
				}
				else
				{
					wholeStr = wholeStr.Replace(findStr, replaceStr);
				}
			}
			return wholeStr;
		}


		/// <summary>
		/// Same-named overloads here and in the groups below wrap their strings in an array for the
		/// array version, keeping the argument order as the search order.
		/// </summary>
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1});
		}
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1, string str2)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1, str2});
		}
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1, string str2, string str3)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1, str2, str3});
		}
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1, string str2, string str3, string str4)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1, str2, str3, str4});
		}
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5});
		}
		internal SortedList getPosStrRev(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5, string str6)
		{
			return getPosStrRev(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5, str6});
		}


		/// <summary>
		/// The search strings are lowercased in the array built here, so the values in the returned
		/// list are lowercase.
		/// </summary>
		internal SortedList getPosStr(string wholeStr, int startPos, string str1) 
		{
			return getPosStr(wholeStr, startPos, new string[] {str1});
		}
		internal SortedList getPosStr(string wholeStr, int startPos, string str1, string str2) 
		{
			return getPosStr(wholeStr, startPos, new string[] {str1, str2});
		}
		internal SortedList getPosStr(string wholeStr, int startPos, string str1, string str2, string str3) 
		{
			return getPosStr(wholeStr, startPos, new string[] {str1, str2, str3});
		}
		internal SortedList getPosStr(string wholeStr, int startPos, string str1, string str2, string str3, string str4)
		{
			return getPosStr(wholeStr, startPos, new string[] {str1, str2, str3, str4});
		}
		internal SortedList getPosStr(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5) 
		{
			return getPosStr(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5});
		}
		internal SortedList getPosStr(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5, string str6) 
		{
			return getPosStr(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5, str6});
		}

		/// <summary>
		/// orderedUpToIndex says how many of the leading strings must follow each other; see the
		/// array version.
		/// </summary>
		internal SortedList getPosStrOrderedUpTo(string wholeStr, int startPos, string str1, int orderedUpToIndex) 
		{
			return getPosStrOrderedUpTo(wholeStr, startPos, new string[] {str1}, orderedUpToIndex);
		}
		internal SortedList getPosStrOrderedUpTo(string wholeStr, int startPos, string str1, string str2, int orderedUpToIndex) 
		{
			return getPosStrOrderedUpTo(wholeStr, startPos, new string[] {str1, str2}, orderedUpToIndex);
		}
		internal SortedList getPosStrOrderedUpTo(string wholeStr, int startPos, string str1, string str2, string str3, int orderedUpToIndex) 
		{
			return getPosStrOrderedUpTo(wholeStr, startPos, new string[] {str1, str2, str3}, orderedUpToIndex);
		}
		

		/// <summary>
		/// firstStringMustBePresent makes the array version return an empty list when the first
		/// string is missing.
		/// </summary>
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1}, firstStringMustBePresent);
		}
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, string str2, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1, str2}, firstStringMustBePresent);
		}
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, string str2, string str3, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1, str2, str3}, firstStringMustBePresent);
		}
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, string str2, string str3, string str4, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1, str2, str3, str4}, firstStringMustBePresent);
		}
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5}, firstStringMustBePresent);
		}
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string str1, string str2, string str3, string str4, string str5, string str6, bool firstStringMustBePresent)
		{
			return getPosStrOrdered(wholeStr, startPos, new string[] {str1, str2, str3, str4, str5, str6}, firstStringMustBePresent);
		}
		internal SortedList getPosStrRevOrdered(string wholeStr, int startPos, string str1)
		{
			return getPosStrRevOrdered(wholeStr, startPos, new string[] {str1});
		}
		internal SortedList getPosStrRevOrdered(string wholeStr, int startPos, string str1, string str2)
		{
			return getPosStrRevOrdered(wholeStr, startPos, new string[] {str1, str2});
		}
		internal SortedList getPosStrRevOrdered(string wholeStr, int startPos, string str1, string str2, string str3)
		{
			return getPosStrRevOrdered(wholeStr, startPos, new string[] {str1, str2, str3});
		}
		internal SortedList getPosStrRevOrdered(string wholeStr, int startPos, string str1, string str2, string str3, string str4)
		{
			return getPosStrRevOrdered(wholeStr, startPos, new string[] {str1, str2, str3, str4});
		}





		/// <summary>
		/// Each search string is paired with the text that must not sit right next to it; a null
		/// avoid string means no such check.
		/// </summary>
		internal SortedList getPosStrOrderedUptoAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1, int orderedUpToIndex)
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			return getPosStrOrderedUptoAvoid(wholeStr, startPos, new twoStrings[] {twoStr1}, orderedUpToIndex);
		}
		internal SortedList getPosStrOrderedUptoAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1, string searchStr2, string avoidStr2, int orderedUpToIndex)
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			twoStrings twoStr2 = new twoStrings(searchStr2, avoidStr2);
			return getPosStrOrderedUptoAvoid(wholeStr, startPos, new twoStrings[] {twoStr1, twoStr2}, orderedUpToIndex);
		}
		internal SortedList getPosStrOrderedUptoAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1, string searchStr2, string avoidStr2, string searchStr3, string avoidStr3, int orderedUpToIndex) 
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			twoStrings twoStr2 = new twoStrings(searchStr2, avoidStr2);
			twoStrings twoStr3 = new twoStrings(searchStr3, avoidStr3);
			return getPosStrOrderedUptoAvoid(wholeStr, startPos, new twoStrings[] {twoStr1, twoStr2, twoStr3}, orderedUpToIndex);
		}


		internal SortedList getPosStrOrderedAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1)
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			return getPosStrOrderedAvoid(wholeStr, startPos, new twoStrings[] {twoStr1});
		}
		internal SortedList getPosStrOrderedAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1, string searchStr2, string avoidStr2)
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			twoStrings twoStr2 = new twoStrings(searchStr2, avoidStr2);
			return getPosStrOrderedAvoid(wholeStr, startPos, new twoStrings[] {twoStr1, twoStr2});
		}
		internal SortedList getPosStrOrderedAvoid(string wholeStr, int startPos, string searchStr1, string avoidStr1, string searchStr2, string avoidStr2, string searchStr3, string avoidStr3) 
		{
			twoStrings twoStr1 = new twoStrings(searchStr1, avoidStr1);
			twoStrings twoStr2 = new twoStrings(searchStr2, avoidStr2);
			twoStrings twoStr3 = new twoStrings(searchStr3, avoidStr3);
			return getPosStrOrderedAvoid(wholeStr, startPos, new twoStrings[] {twoStr1, twoStr2, twoStr3});
		}



		/// <summary>
		/// Finds searchStr from startPos but passes over a match when avoidStr appears in the
		/// avoidStr.Length characters just before it, or in the same number starting one past the
		/// match's start. wholeStr is not lowercased here, so callers pass it already lowercased.
		/// With a null or empty wholeStr or searchStr it returns its initial 0.
		/// </summary>
		internal int getSearchStrPosAvoid(string wholeStr, twoStrings twoStr, int startPos)
		{
			string tempStr = null;
			string tempStr2 = null;
			int posOfSearchStr = 0;

			 
				if (wholeStr != null && wholeStr != string.Empty && twoStr.searchStr != null && twoStr.searchStr != string.Empty)
				{
					string searchStrLower = twoStr.searchStr.ToLower();
					// Only the avoid string is lowercased below; searchStr is lowercased just
					// above.
					string avoidStrLower = twoStr.avoidStr;
					bool searchStrFoundNotAvoidStr = false;
					if (avoidStrLower != null && avoidStrLower != string.Empty)
					{
						avoidStrLower = avoidStrLower.ToLower();
					}
					posOfSearchStr = wholeStr.IndexOf(searchStrLower, startPos);
					if (posOfSearchStr >= 0 && avoidStrLower != null && avoidStrLower.Length > 0)
					{
						while (!searchStrFoundNotAvoidStr && posOfSearchStr >= 0)
						{
							// Near the start of the text the range before the match starts below
							// 0, so getMidStr returns null and the match cannot be passed over on
							// that side.
							tempStr = getMidStr(wholeStr, posOfSearchStr - avoidStrLower.Length, posOfSearchStr);
							tempStr2 = getMidStr(wholeStr, posOfSearchStr + 1, posOfSearchStr + avoidStrLower.Length + 1); 
							// For example "a>>b" with ">" to find and ">" to avoid: the match at 1
							// has ">" after it and the one at 2 has ">" before it, so both are
							// passed over and the result is -1.
							if (tempStr == avoidStrLower || tempStr2 == avoidStrLower)
							{
								posOfSearchStr = wholeStr.IndexOf(searchStrLower, posOfSearchStr + 1);
							}
							else
							{
								searchStrFoundNotAvoidStr = true;
							}
						}
					}
				}
				return posOfSearchStr;
		}
		 

		/// <summary>
		/// Searches each pair in turn; for the first orderedUptoIndex strings the next search
		/// starts right after the previous match, while later strings all start from the last place
		/// reached. Keys are match positions and values are the search strings. Two strings found
		/// at the same place make SortedList.Add throw an ArgumentException.
		/// </summary>
		internal SortedList getPosStrOrderedUptoAvoid(string wholeStr, int startPos, twoStrings[] strs, int orderedUptoIndex)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			// startPos may equal Length, which string.IndexOf allows; anything beyond it is
			// excluded here before any search runs.
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					foundPos = getSearchStrPosAvoid(wholeStr, strs[i], startPos);
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i].searchStr);
					
						if (i < orderedUptoIndex)
						{
							startPos = foundPos + strs[i].searchStr.Length;
						}
					}
				}
			}
			return positions;
		}
		/// <summary>
		/// Like the UpTo version with every string ordered: each search starts just after the
		/// previous match. A string that is not found leaves startPos where it was, so the next
		/// string is searched from the same place.
		/// </summary>
		internal SortedList getPosStrOrderedAvoid(string wholeStr, int startPos, twoStrings[] strs)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					foundPos = getSearchStrPosAvoid(wholeStr, strs[i], startPos);
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i].searchStr);
						startPos = foundPos + strs[i].searchStr.Length;
					}
				}
			}
			return positions;
		}


		/// <summary>
		/// Returns the first index of searchStr at or after startPos, ignoring case, or -1 when
		/// either string is null or empty. startPos must not exceed wholeStr's length, or IndexOf
		/// throws, which is why the list builders check it before calling.
		/// </summary>
		internal int getSearchStrPos(string wholeStr, string searchStr, int startPos)
		{
			int posOfSearchStr = -1;
			if (wholeStr != null && wholeStr != string.Empty && searchStr != null && searchStr != string.Empty)
			{
				wholeStr = wholeStr.ToLower();
				searchStr = searchStr.ToLower();
				posOfSearchStr = wholeStr.IndexOf(searchStr, startPos);
			}
			return posOfSearchStr;
		}


		/// <summary>
		/// For example the search used by getTagName, with strings "&lt;", "&gt;" and " " and
		/// orderedUpToIndex 1, on "&lt;input type=x&gt;": "&lt;" is found at 0 and moves the start
		/// to 1, then "&gt;" at 13 and " " at 6 are both searched from 1, giving keys 0, 6 and 13.
		/// </summary>
		internal SortedList getPosStrOrderedUpTo(string wholeStr, int startPos, string[] strs, int orderedUpToIndex)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					foundPos = getSearchStrPos(wholeStr, strs[i], startPos);
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i]);
					
						if (i < orderedUpToIndex)
						{
							startPos = foundPos + strs[i].Length;
						}
					}
				}
			}
			return positions;
		}


		/// <summary>
		/// Searches the strings one after another, each starting just after the previous match, so
		/// the keys rise in the order the strings were given. When the first string is missing and
		/// firstStringMustBePresent is false, later strings are still searched from the original
		/// startPos.
		/// </summary>
		internal SortedList getPosStrOrdered(string wholeStr, int startPos, string[] strs, bool firstStringMustBePresent)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					foundPos = getSearchStrPos(wholeStr, strs[i], startPos);
					if (i==0)
					{
						if (firstStringMustBePresent && foundPos<0)
						{
							// An empty list makes every getMidStr caller return null, which is how
							// a missing start string is reported.
							return positions;
						}
					}
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i]);
						if (foundPos >= 0)
						{
							startPos = foundPos + strs[i].Length;
						}
					}
				}
			}
			return positions;
		}
		/// <summary>
		/// Searches every string from the same startPos, independently of the others, so the list
		/// orders them by where they first occur. Null entries are never found and are left out.
		/// </summary>
		internal SortedList getPosStr(string wholeStr, int startPos, string[] strs)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					if (strs[i] != null)
					{
						// The lowered string is written back into the caller's array, so after the
						// call its entries are lowercase; instrAll relies on this when it compares
						// them with the values in the list.
						strs[i] = strs[i].ToLower();
					}
					foundPos = getSearchStrPos(wholeStr, strs[i], startPos);
					
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i]);
					}
				}
			}
			return positions;
		}



		/// <summary>
		/// Unlike the other builders, the values stored here are the twoStrings pairs themselves,
		/// not the search text.
		/// </summary>
		internal SortedList getPosStrAvoid(string wholeStr, int startPos, twoStrings[] strs)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					foundPos = getSearchStrPosAvoid(wholeStr, strs[i], startPos);
					if (foundPos >= 0)
					{
						positions.Add(foundPos, strs[i]);
					}
				}
			}
			return positions;
		}




		/// <summary>
		/// Finds the last occurrence of the first string at or before startPos, then searches each
		/// later string forward, each after the previous match. When the first string is missing
		/// the list is empty.
		/// </summary>
		internal SortedList getPosStrRevOrdered(string wholeStr, int startPos, string[] strs)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();


				foundPos = wholeStr.LastIndexOf(strs[0].ToLower(), startPos);
				if (foundPos >= 0)
				{
					positions.Add(foundPos, strs[0]);

					startPos = foundPos + strs[0].Length;

					for (int i=1; i<strs.Length; i++)
					{
						foundPos = getSearchStrPos(wholeStr, strs[i], startPos);
						if (foundPos >= 0)
						{
							positions.Add(foundPos, strs[i]);

							startPos = foundPos + strs[i].Length;
						}
					}
				}
			}
			return positions;
		}
		/// <summary>
		/// Each string is matched independently at its last occurrence at or before startPos; null
		/// or empty strings are skipped. The largest key is then the string that occurs last.
		/// </summary>
		internal SortedList getPosStrRev(string wholeStr, int startPos, string[] strs)
		{
			int foundPos = 0;
			SortedList positions = new SortedList();
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && startPos <= wholeStr.Length)
			{
				wholeStr = wholeStr.ToLower();

				for (int i=0; i<strs.Length; i++)
				{
					if (strs[i] != null && strs[i] != string.Empty)
					{
						foundPos = wholeStr.LastIndexOf(strs[i].ToLower(), startPos);
						
						if (foundPos >= 0)
						{
							positions.Add(foundPos, strs[i]);
						}
					}
				}
			}
			return positions;
		}

		// goes throug the wholeString from startPos and collects all the numbers together
		//	that are found continguous to each other
		internal string getFirstStrNumInString(string wholeStr, int startPos)
		{
			char[] theChars;
			string num = null;
			bool firstNumberFound = false;
			
			if (wholeStr != null && wholeStr != string.Empty)
			{
					// Only the text from startPos on is examined; digits before it are ignored.
					theChars = wholeStr.ToCharArray(startPos, wholeStr.Length - startPos);
					for (int i=0; i<theChars.Length && !firstNumberFound; i++)
					{
						// For example ("ab12c34", 0) collects "1" and "2", then stops at "c"
						// because num is no longer null, returning "12". Text with no digits
						// returns null.
						if (char.IsDigit(theChars[i]))
						{
							num += theChars[i];
						}
						else
						{
							if (num != null)
							{
								firstNumberFound = true;
							}
						}
						
					}
			}
			return num;
		}

		// goes through the wholeString from the position where startSearching... begins to the end,
		// and collects all the numbers together that it finds contiguous to each other
		//
		// NB the search is case insensitive
		//
		internal string getFirstStrNumInString(string wholeStr, string startSearchingAfterThisString)
		{
			string num = null;
			
			if (wholeStr != null && wholeStr != string.Empty && startSearchingAfterThisString != null)
			{
				int startPos = wholeStr.ToLower().IndexOf(startSearchingAfterThisString);
				if (startPos >= 0)
				{
					startPos += startSearchingAfterThisString.Length;
				}
				else
				{
					startPos = 0;
				}
				num = getFirstStrNumInString(wholeStr, startPos);
			}
			return num;
		}



		// as above except returns int
		internal int getFirstNumberInString(string wholeStr, int startPos)
		{
			// Convert.ToInt32 turns a null string into 0, so text without digits gives 0; a run of
			// digits too long for an int throws an OverflowException.
			return Convert.ToInt32(getFirstStrNumInString(wholeStr, startPos));
		}

		// as above except returns starts searching after searchStringStart
		internal int getFirstNumberInString(string wholeStr, string startSearchingAfterThisString)
		{
			return Convert.ToInt32(getFirstStrNumInString(wholeStr, startSearchingAfterThisString));
		}



		internal bool instrAny(string wholeStr, bool caseSensitive, string str1)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3, string str4)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3, str4});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3, string str4, string str5)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3, str4, str5});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3, string str4, string str5, string str6)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3, str4, str5, str6});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3, string str4, string str5, string str6, string str7)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3, str4, str5, str6, str7});
		}
		internal bool instrAny(string wholeStr, bool caseSensitive, string str1, string str2, string str3, string str4, string str5, string str6, string str7, string str8)
		{
			return instrAny(wholeStr, caseSensitive, new string[] {str1, str2, str3, str4, str5, str6, str7, str8});
		}

		/// <summary>
		/// Returns true at the first string that occurs in wholeStr; null or empty entries never
		/// match in either mode. The case-insensitive branch goes through getSearchStrPos, which
		/// also handles a null wholeStr by returning -1.
		/// </summary>
		internal bool instrAny(string wholeStr, bool caseSensitive, string[] strs)
		{
			for (int i=0; i<strs.Length; i++)
			{
				if (caseSensitive && wholeStr != null && strs[i] != null && strs[i] != string.Empty && wholeStr.IndexOf(strs[i]) >= 0)
				{
					return true;
				}
				if (!caseSensitive && getSearchStrPos(wholeStr, strs[i], 0) >= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The overloads without inThisOrder only check that every string occurs, in any order.
		/// </summary>
		internal bool instrAll(string wholeStr, string str1)
		{
			return instrAll(wholeStr, new string[] {str1});
		}
		internal bool instrAll(string wholeStr, string str1, string str2)
		{
			return instrAll(wholeStr, new string[] {str1, str2});
		}
		internal bool instrAll(string wholeStr, string str1, string str2, string str3)
		{
			return instrAll(wholeStr, new string[] {str1, str2, str3});
		}
		internal bool instrAll(string wholeStr, string str1, string str2, string str3, string str4)
		{
			return instrAll(wholeStr, new string[] {str1, str2, str3, str4});
		}

		internal bool instrAll(string wholeStr, bool inThisOrder, string str1)
		{
			return instrAll(wholeStr, inThisOrder, new string[] {str1});
		}
		internal bool instrAll(string wholeStr, bool inThisOrder, string str1, string str2)
		{
			return instrAll(wholeStr, inThisOrder, new string[] {str1, str2});
		}
		internal bool instrAll(string wholeStr, bool inThisOrder, string str1, string str2, string str3)
		{
			return instrAll(wholeStr, inThisOrder, new string[] {str1, str2, str3});
		}
		internal bool instrAll(string wholeStr, bool inThisOrder, string str1, string str2, string str3, string str4)
		{
			return instrAll(wholeStr, inThisOrder, new string[] {str1, str2, str3, str4});
		}

		/// <summary>
		/// True when getPosStr found as many strings as were given. Two strings that begin at the
		/// same place, such as a repeated entry, make SortedList.Add throw inside getPosStr.
		/// </summary>
		internal bool instrAll(string wholeStr, string[] strs)
		{
			SortedList positions = getPosStr(wholeStr, 0, strs);
			if (positions.Count < strs.Length)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// With inThisOrder, the found strings, sorted by where they first occur, must match strs
		/// entry for entry. Both sides are lowercase because getPosStr lowered the array. For
		/// example strs {"b", "a"} in "ab" sorts to "a", "b", so the first comparison fails and the
		/// result is false.
		/// </summary>
		private bool instrAll(string wholeStr, bool inThisOrder, string[] strs)
		{
			SortedList positions = getPosStr(wholeStr, 0, strs);
			IList valueList = positions.GetValueList();
			if (positions.Count < strs.Length)
			{
				return false;
			}
			else
			{
				if (inThisOrder)
				{
					for (int i=0; i<strs.Length; i++)
					{
						if (strs[i] != (string)valueList[i])
						{
							return false;
						}
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Cuts the text between the two smallest keys of a position list, using the lengths of the
		/// stored values to include or leave out each end string. For example
		/// "&lt;b&gt;hi&lt;/b&gt;" with {0: "&lt;b&gt;", 5: "&lt;/b&gt;"} and both flags false
		/// moves pos1 to 3 and returns "hi". Fewer than two positions, or a null or empty wholeStr,
		/// gives null.
		/// </summary>
		internal string getMidStr(string wholeStr, SortedList posStr, bool includeStartStr, bool includeEndStr)
		{
			string returnStr = null;
			if (posStr.Count >= 2 && wholeStr != null && wholeStr != string.Empty)
			{
				int pos1 = Convert.ToInt32(posStr.GetKey(0));
				int pos2 = Convert.ToInt32(posStr.GetKey(1));
				if (pos1 >= 0 && pos2 >= 0)
				{
					if (!includeStartStr)
					{
						// The value must be the searched text itself for this length to be right;
						// the string-based list builders store exactly that.
						pos1 += posStr.GetByIndex(0).ToString().Length;
					}
					if (includeEndStr)
					{
						pos2 += posStr.GetByIndex(1).ToString().Length;
					}
					returnStr = getMidStr(wholeStr, pos1, pos2);
				}
			}
			return returnStr;
		}

		/// <summary>
		/// With orderedUptoIndex 1, startString is found first and both end strings are then
		/// searched after it, so the text ends at whichever end string comes sooner.
		/// </summary>
		internal string getMidStrOrderedUpTo(string wholeStr, int startPos, string startString, string endString1, string endStr2, bool includeStartStr, bool includeEndStr, int orderedUptoIndex)
		{
			SortedList positions = getPosStrOrderedUpTo(wholeStr, startPos, startString, endString1, endStr2, orderedUptoIndex);
			return getMidStr(wholeStr, positions, includeStartStr, includeEndStr);
		}
		internal string getMidStrOrdered(string wholeStr, int startPos, string startString, string endString, bool includeStartStr, bool includeEndStr, bool firstStringMustBePresent)
		{
			SortedList positions = getPosStrOrdered(wholeStr, startPos, startString, endString, firstStringMustBePresent);
			return getMidStr(wholeStr, positions, includeStartStr, includeEndStr);
		}
		internal string getMidStrOrderedAvoid(string wholeStr, int startPos, string startString, string endString, string startAvoidStr, string endAvoidStr, bool includeStartStr, bool includeEndStr)
		{
			
			SortedList positions = getPosStrOrderedAvoid(wholeStr, startPos, startString, startAvoidStr, endString, endAvoidStr);
			return getMidStr(wholeStr, positions, includeStartStr, includeEndStr);
		}
		/// <summary>
		/// endString2 is searched only after endString1 is found, so it ends the text only when
		/// endString1 is missing.
		/// </summary>
		internal string getMidStrOrdered(string wholeStr, int startPos, string startString, string endString1, string endString2, bool includeStartStr, bool includeEndStr, bool firstStringMustBePresent)
		{
			SortedList positions = getPosStrOrdered(wholeStr, startPos, startString, endString1, endString2, firstStringMustBePresent);
			return getMidStr(wholeStr, positions, includeStartStr, includeEndStr);
		}

		

		/// <summary>
		/// Returns the characters from startPos up to but not including endPos. For example
		/// ("hello", 1, 3) returns "el". An empty range or one outside the string returns null
		/// rather than throwing.
		/// </summary>
		private string getMidStr(string wholeStr, int startPos, int endPos)
		{
		
			// the end length is given by endPos - startPos

			string returnStr = null;
			if (wholeStr != null && wholeStr != string.Empty && startPos >= 0 && endPos > startPos && startPos < wholeStr.Length && endPos <= wholeStr.Length)
			{

				
				int endLength = endPos - startPos;
				returnStr = wholeStr.Substring(startPos, endLength);
			}
			return returnStr;
		}

		/// <summary>
		/// Takes the text from the first startString to the last endString, so nested or repeated
		/// pairs are spanned as a whole. For example "[a][b]" with "[" and "]" and both flags false
		/// gives firstPos 1 and lastPos 5, returning "a][b". When the end does not come after the
		/// start, or either string is missing, the result is null.
		/// </summary>
		internal string getMidStrNormRev(string wholeStr, string startString, string endString, bool includeStartStr, bool includeEndStr, bool caseSensitive)
		{
			string returnStr = null;
			if (wholeStr != null && wholeStr.Length > 0 && startString != null && endString != null && startString.Length > 0 && endString.Length > 0)
			{
				int firstPos = 0;
				int lastPos = 0;
				if (caseSensitive)
				{
					firstPos = wholeStr.IndexOf(startString);
					lastPos = wholeStr.LastIndexOf(endString);
				}
				else
				{
					string temp = wholeStr.ToLower();

					firstPos = temp.IndexOf(startString.ToLower());
					lastPos = temp.LastIndexOf(endString.ToLower());
				}

				if (!includeStartStr && firstPos >= 0)
				{
					firstPos+= startString.Length;
				}

				if (includeEndStr && lastPos >= 0)
				{
					lastPos+= endString.Length;
				}

				if (firstPos < lastPos && firstPos >= 0)
				{
					returnStr = wholeStr.Substring(firstPos, lastPos - firstPos);
				}
			}
			return returnStr;
		}

		// iterates through the string[] arry to gind the longest string
		// then measures its width
		private int getMaxStrWidth(string[] strArray, Graphics dc, Font font)
		{
			string str = "";

			if (strArray != null && strArray.Length > 0)
			{
				foreach (string currStr in strArray)
				{
					if (currStr != null && currStr.Length > str.Length)
					{
						str = currStr;
					}
				}
			}

			return (int)dc.MeasureString(str, font).Width;
		}

		/// <summary>
		/// Draws textString in black onto a new bitmap, sized so that no single word has to break
		/// and every character fits. Sizes below 1 are raised to 1, because a Bitmap needs positive
		/// dimensions. The first bitmap is only a surface to measure on; the result is a second
		/// bitmap sized from those measurements.
		/// </summary>
		internal Bitmap getTextAsBitmap(string textString, int boxWidth, int boxHeight, string fontName, 
			int fontSize, StringAlignment horizAlignment, StringAlignment vertAlignment, bool isRtl)
		{
			// first create a rectangle of a known size 
			if (boxWidth < 1)
			{
				boxWidth  = 1;
			}
			if (boxHeight < 1)
			{
				boxHeight = 1;
			}
			Bitmap bmp = new Bitmap(boxWidth, boxHeight);

			Font theFont = new Font(fontName, fontSize);
			PointF textLocation = new PointF(0, 0);

			string delimiters = "!%()-[]? ";
			char[] charArray = delimiters.ToCharArray();

			// find the longest word in the sentence
			// until the start of and end square brackets which mark a text field
			string[] strArray = textString.Split(charArray);

			Graphics dc = Graphics.FromImage(bmp);
			dc.TextRenderingHint = TextRenderingHint.AntiAlias;
			// lets do calcualtions in pixels
			dc.PageUnit = GraphicsUnit.Pixel;

			// The Font is made from a size in points, the default unit, while PageUnit Pixel makes
			// the measured widths pixel counts that can be compared with boxWidth.
			int longestText = getMaxStrWidth(strArray, dc, theFont);

			RectangleF rect = new RectangleF(0, 0, boxWidth, boxHeight);

			// find out what size is used by a single "W"
			// the height of this is the size of the text area
			// need to find out height of W so that we can use it
			// to add to the rect height until the text fits
			float wHeight = dc.MeasureString("W", theFont).Height;

			// now check if the width of the longest word
			// is greater than the control space
			// if it is the width should be readjusted
			if (longestText > rect.Width)
			{
				rect.Width = longestText;
			}


			// Only the height changes in the loop below; the width stays the box width, or the
			// longest word's width when that is larger.
			SizeF sz = new SizeF(rect.Width, rect.Height);
		
			// now we can see if the length of the text is too great
			// for the bounding box
			// in this instance we need to subtract the remaining char from the string
			int charsFitted  = 0;
			int linesFitted = 0;
			StringFormat strFormat = StringFormat.GenericTypographic;
			strFormat.Alignment = horizAlignment;
			strFormat.LineAlignment = vertAlignment;
			// The right-to-left flag is set on the same format used for both measuring and
			// drawing, so the fitted size matches what is drawn.
			if (isRtl)
			{
				strFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			}
			// charsFitted reports how many characters fit in sz; the loop below keeps adding
			// height until that count reaches the full length.
			SizeF szActual = dc.MeasureString(textString, theFont, sz, strFormat, out charsFitted, out linesFitted);
			while (charsFitted < textString.Length)
			{
				// increment it by wheat so that it will eventually fit
				sz.Height += wHeight;
				szActual = dc.MeasureString(textString, theFont, sz, strFormat, out charsFitted, out linesFitted);
				sz.Height = szActual.Height;
			}
			// researve there are no words that are larger in height than H
			// therefore we wont loose anything off the basline since it would be removed
			// from the calulation above
			rect.Height = sz.Height;
			rect.Width = sz.Width;
			// need to make it a little bigger sine it does not fit in properly
			rect.Height += 3.0F;
			// The bitmap is rebuilt at the measured size, and a new Graphics is taken from it
			// because the old one draws only onto the first bitmap.
			bmp = new Bitmap((int)rect.Width, (int)rect.Height);
			dc = Graphics.FromImage(bmp);
			dc.PageUnit = GraphicsUnit.Pixel;
			dc.FillRectangle(new SolidBrush(System.Drawing.Color.Transparent), rect);
			// normally we would use a scrren info to create the gfx object here
			// but in this case we have a bitmap so we can use that instead
			dc.DrawString(textString, theFont, new SolidBrush(System.Drawing.Color.Black), rect, strFormat);
			return bmp;
		}

		/// <summary>
		/// Finds the last startString in the whole text, then the first endString after it, and
		/// returns the text between them. For example "x(a)(b)y" with "(" and ")" uses the "(" at 4
		/// and the ")" at 6, giving "b". When either is missing pos1 and pos2 both stay 0, so
		/// getMidStr returns null.
		/// </summary>
		internal string getMidStrRevOrdered(string wholeStr, string startString, string endString, bool includeStartStr, bool includeEndStr)
		{
			int pos1 = 0;
			int pos2 = 0;
			

			SortedList positions = getPosStrRevOrdered(wholeStr, wholeStr.Length, startString, endString);
			if (positions.Count == 2)
			{
				pos1 = Convert.ToInt32(positions.GetKey(0));
				pos2 = Convert.ToInt32(positions.GetKey(1));
				if (!includeStartStr)
				{
					pos1 += startString.Length;
				}
				if (includeEndStr)
				{
					pos2 += endString.Length;
				}
			}
			return getMidStr(wholeStr, pos1, pos2);
		}



		// takes two or more search strings and returns the search string
		// (essentially the string that is in the middle of all the searchStrings)
		// which comes first
		internal string getFirstString(string wholeStr, string str1, string str2)
		{
			
			SortedList positions = getPosStr(wholeStr, 0, str1, str2);
			string returnStr = null;
			if (positions.Count > 0)
			{
				returnStr = positions.GetByIndex(0).ToString();
			}
			return returnStr;
		}
		internal string getFirstString(string wholeStr, string str1, string str2, string str3)
		{
			string returnStr = null;
			SortedList positions = getPosStr(wholeStr, 0, str1, str2, str3);
			if (positions.Count > 0)
			{
				returnStr = positions.GetByIndex(0).ToString();
			}
			return returnStr;
		}
		internal string getFirstString(string wholeStr, string str1, string str2, string str3, string str4)
		{
			
			SortedList positions = getPosStr(wholeStr, 0, str1, str2, str3, str4);
			string returnStr = null;
			if (positions.Count > 0)
			{
				returnStr = positions.GetByIndex(0).ToString();
			}
			return returnStr;
		}
		internal string getFirstString(string wholeStr, string str1, string str2, string str3, string str4, string str5)
		{
			
			SortedList positions = getPosStr(wholeStr, 0, str1, str2, str3, str4, str5);
			string returnStr = null;
			if (positions.Count > 0)
			{
				returnStr = positions.GetByIndex(0).ToString();
			}
			return returnStr;
		}
		internal string getFirstString(string wholeStr, string str1, string str2, string str3, string str4, string str5, string str6)
		{
			
			SortedList positions = getPosStr(wholeStr, 0, str1, str2, str3, str4, str5, str6);
			string returnStr = null;
			if (positions.Count > 0)
			{
				returnStr = positions.GetByIndex(0).ToString();
			}
			return returnStr;
		}

		/// <summary>
		/// Removes every occurrence of each entry in turn. Each entry must be non-null and
		/// non-empty, because string.Replace throws on a null or empty old value.
		/// </summary>
		internal string deleteAll(string str, string[] deleteStrings)
		{
			if (str != null && str != string.Empty)
			{

                // replace each occurence of deleteStr with null in str
				for (int i=0; i<deleteStrings.Length; i++)
				{	
					str = str.Replace(deleteStrings[i], "");
				}
			}
			return str;
		}

		internal string deleteAll(string str, string str1)
		{
			return deleteAll(str, new string[] {str1});
		}
		internal string deleteAll(string str, string str1, string str2)
		{
			return deleteAll(str, new string[] {str1, str2});
		}
		internal string deleteAll(string str, string str1, string str2, string str3)
		{
			return deleteAll(str, new string[] {str1, str2, str3});
		}
		internal string deleteAll(string str, string str1, string str2, string str3, string str4)
		{
			return deleteAll(str, new string[] {str1, str2, str3, str4});
		}
		internal string deleteAll(string str, string str1, string str2, string str3, string str4, string str5)
		{
			return deleteAll(str, new string[] {str1, str2, str3, str4, str5});
		}

		/// <summary>
		/// Returns the tag text from startString through endString, both included. The end string
		/// is passed over where "&gt;" sits right before it or starts one character into it, so
		/// with endString "&gt;" a doubled "&gt;&gt;" is not taken as the tag's end. For example
		/// "&lt;img src=a&gt;" with "&lt;img" and "&gt;" returns the whole tag.
		/// </summary>
		internal string getHtmlTag(string wholeStr, int startPos, string startString, string endString)
		{
			return getMidStrOrderedAvoid(wholeStr, startPos, startString, endString, null, ">", true, true);
		}
		/// <summary>
		/// The result holds at most one entry; an empty list means startString was not found or no
		/// end followed it.
		/// </summary>
		internal SortedList getHtmlTag_SL(string wholeStr, int startPos, string startString, string endString)
		{
			// Like the overloads below, the tag is keyed by its position; the positions alone
			// hold the search strings as values.
			SortedList positions = getPosStrOrdered(wholeStr, startPos, startString, endString, true);
			SortedList tags = new SortedList();
			string tag = getMidStr(wholeStr, positions, true, true);
			if (tag != null)
			{
				tags.Add(positions.GetKey(0), tag);
			}
			return tags;
		}

		/// <summary>
		/// Reads the value after name= up to the next space; when no space follows, the next "&gt;"
		/// ends it instead. Quotes, backslashes and "=" are then deleted. For example type="radio"
		/// followed by a space gives radio. Null when name= is absent.
		/// </summary>
		internal string getTagPropertyValue(string htmlTag, string nameStr)
		{
			string value = getMidStrOrdered(htmlTag, 0, nameStr+"=", " ", ">", false, false, true);
			return deleteAll(value, "\"", "'", "\\", "=");
		}

		// returns the first html tag found
		internal string getHtmlTag(string wholeStr, int startPos, string startString, string endString, string name1, string value1)
		{
			SortedList tags = getHtmlTag_SL(wholeStr, startPos, startString, endString, name1, value1);
			string tag = null;
			if (tags.Count > 0)
			{
				tag = tags.GetByIndex(0).ToString();
			}
			return tag;
		}
		internal SortedList getHtmlTag_SL(string wholeStr, int startPos, string startString, string endString, string name1, string value1)
		{
			SortedList fields = new SortedList();
			// Finds startString and then the first ">" after it that has no ">" right before or
			// right after it.
			SortedList tempTags = getPosStrOrderedAvoid(wholeStr, startPos, startString, null, ">", ">");
			string thisTag = null;
			for (int i=0; i<tempTags.Count; i++)
			{
				thisTag = getMidStr(wholeStr, tempTags, true, true);
				// string.Compare with true ignores case; a property that is absent gives null,
				// which never compares equal to a non-null value1.
				if (thisTag != null && thisTag != string.Empty && string.Compare(getTagPropertyValue(thisTag, name1), value1, true) == 0)
				{
					fields.Add(tempTags.GetKey(i), thisTag);
				}
			}
			return fields;
		}


		/// <summary>
		/// The attribute counts only with a space before it and a space or "&gt;" after it,
		/// compared ignoring case. For example "&lt;select multiple&gt;" has " multiple&gt;" and is
		/// true, while "&lt;select multiple=\"multiple\"&gt;" has neither form and is false.
		/// </summary>
		internal bool isTagAttributePresent(string htmlTag, string attributeStr)
		{
			SortedList positions = null;
			// it may not always be surrounded by spaces
			// so before we do the instrany() we need to such
			// so we need to do so othe other combinations
			positions = getPosStr(htmlTag, 0, " " + attributeStr + " ", " " + attributeStr + ">");
			if (positions.Count > 0)
			{
				// yes the tag is present
				return true;
			}

			// the string was not found so the tag atribute was not present
			return false;
		}

 		/// <summary>
 		/// attribMustBePresent chooses which tags are kept: true keeps tags with the attribute,
 		/// false keeps tags without it.
 		/// </summary>
 		internal SortedList getHtmlTag_SL(string wholeStr, int startPos, string startString, string endString, string attributeStr, bool attribMustBePresent)
		{
			SortedList fields = new SortedList();
			SortedList tempTags = getPosStrOrderedAvoid(wholeStr, startPos, startString, null, ">", ">");
			string thisTag = null;
			bool tagResult = false;
			// at this point soem of the tags may not have the
			// attribute at all so we need to test for that and drop the tags that dont have what we want
			for (int i=0; i<tempTags.Count; i++)
			{
				thisTag = getMidStr(wholeStr, tempTags, true, true);
				if (thisTag != null && thisTag != string.Empty)
				{
					tagResult = isTagAttributePresent(thisTag, attributeStr);
					if (tagResult == attribMustBePresent)
					{
						fields.Add(tempTags.GetKey(i), thisTag);
					}
				}
			}
			return fields;
		}




		/// <summary>
		/// Sorts the lists in place by their first key, smallest first, comparing each slot with
		/// every later one and swapping when the later key is smaller. For example first keys 30,
		/// 10, 20 become 10, 30, 20 after the first slot and 10, 20, 30 after the second. Lists
		/// with no entries are never moved by a comparison, which is why getNextInputTag removes
		/// them first.
		/// </summary>
		internal ArrayList sortSortedLists(ArrayList sList)
		{
			SortedList temp = new SortedList();
			ArrayList newArray = new ArrayList();
			SortedList tagA = new SortedList();
			SortedList tagB = new SortedList();
			for (int i=0; i< sList.Count; i++)
			{
				tagA = (SortedList)sList[i];
				if (tagA.Count > 0)
				{
					for (int j=i +1; j<sList.Count; j++)
					{
						tagB = (SortedList)sList[j];
						if (tagB.Count > 0 && Convert.ToInt32(tagB.GetKey(0)) < Convert.ToInt32(tagA.GetKey(0)))
						{
							temp = tagA;
							tagA = tagB;
							tagB = temp;
							sList[i] = tagA;
							sList[j] = tagB;
						}
					}
				}
			}
			return sList;
		}

		// this gets rid of any lists that do not have anything in them
		internal ArrayList removeBlankElements(ArrayList sortedListList)
		{
			ArrayList returnArrayList = new ArrayList();

			for (int i=0; i<sortedListList.Count; i++)
			{
				SortedList sl = (SortedList)sortedListList[i];
				if (sl.Count > 0)
				{
					returnArrayList.Add(sortedListList[i]);
				}
			}
			return returnArrayList;
		}


		// constructs a StringCollection populated with all the
		// input tags which were found on the larger string
		// used with HTML to get all the fields
		internal StringCollection getAllInputTags(string wholeStr)
		{
			StringCollection newTagCollection = new StringCollection();
			string tag = getNextInputTag(wholeStr, 0);
			int pos = 0;
			while (tag != null && tag != string.Empty)
			{
				newTagCollection.Add(tag);
				// IndexOf is case-sensitive here, which works because the tag text was cut from
				// wholeStr itself.
				pos = wholeStr.IndexOf(tag, pos);
				pos +=tag.Length;
				tag = getNextInputTag(wholeStr, pos);
			}
			return newTagCollection;

		}

		// returns the next input tag in htmlstr after the position denoted by startPos
		// dealing with things like case and finding the beginining and end are hidden here
		// it makes iterating through a string to find the input tags easier since
		// the application programming interface is less complicated
		internal string getNextInputTag(string wholeStr, int startPos)
		{
			string tag = null;

			// for different i ps we have start and end strings
			ArrayList alInputTypeStrs = new ArrayList();
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<input", ">", "type", "radio"));
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<input", ">", "type", "checkbox"));
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<input", ">", "type", "text"));
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<textarea", "</textarea>"));
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<select", ">", "multiple", true));
			alInputTypeStrs.Add(getHtmlTag_SL(wholeStr, startPos, "<select", ">", "multiple", false));

			alInputTypeStrs = removeBlankElements(alInputTypeStrs);
			alInputTypeStrs = removeBlankElements(alInputTypeStrs);
			alInputTypeStrs = sortSortedLists(alInputTypeStrs);


			if (alInputTypeStrs.Count > 0)
			{
				// only one input type would have been collected
				SortedList sl = (SortedList)alInputTypeStrs[0];
				if (sl.Count > 0)
				{
					tag = sl.GetByIndex(0).ToString();
				}
			}

			return tag;
		}


		// gets the select inside the wholeString
		// then gets the options from inside the select
		// and collects their labels keyed by their values
		internal SortedList getSelectOptionLabels(string lstr)
		{
			int startPos = 0;
			SortedList values = new SortedList();
			string options, value;

			// get the select
			options = getMidStrOrdered(lstr, 0, "<select", "</select", false, false, true);
			// Options text holding "<<s" or "<<e>>" is not parsed, and the list comes back empty.
			if (options != null && options != string.Empty && options.ToLower().IndexOf("<<s")<0 && options.ToLower().IndexOf("<<e>>")<0)
			{
				// Each option is taken with its start and end tags, so the value and the label can
				// both be read from the same piece.
				string optionLabel = getMidStrOrdered(options, 0, "<option", "</option>", true, true, true);
				while (optionLabel != null && optionLabel != string.Empty)
				{
					// For example <option value="2">Two</option>: "value=" is found at 8, no space
					// follows it and ">" at 17 ends it, giving "2" in quotes; the quotes are
					// removed just below.
					string valueStr = getMidStrOrderedUpTo(optionLabel, 0, "value=", " ", ">",  false, false, 1);
					valueStr = replace(false, valueStr, "\\", null);
					valueStr = replace(false, valueStr, "\"", null);
					valueStr = replace(false, valueStr, "'", null);
						
					if (valueStr != null && valueStr != string.Empty)
					{
						// Searching for ">" from index 2 skips the option tag's opening "<", so
						// the label begins after the end of the start tag; in the example above it
						// is "Two".
						string labelStr = getMidStrOrderedAvoid(optionLabel, 2, ">", "</option>", ">", "<", false, false);
							
						int value2 = Convert.ToInt32(valueStr);


						values.Add(value2, labelStr);
						
					}


					// The next search starts after the first place, ignoring case, where this
					// option's text occurs in options.
					startPos = options.ToLower().IndexOf(optionLabel.ToLower()) + optionLabel.Length;
					optionLabel = getMidStrOrdered(options, startPos, "<option", "</option>", true, true, true);
				
				}
			}
			return values;
		}

		// as above but returns nothing for multi-response select options
		//! and  warns the user if interactive mask tags have been found
		internal SortedList getSelectOptionLabels(string lstr, snapVariable qu, ref bool usesMask)
		{
			int startPos = 0;
			SortedList values = new SortedList();
			string options, value;

			// get the select
			if (qu.isSingleResponse()) // only single response select option are transferred to the new system
			{
				options = getMidStrOrdered(lstr, 0, "<select", "</select", false, false, true);
				if (options != null && options != string.Empty)
				{
					// The mask check ignores case, while the checks below are case-sensitive and
					// need their text at an index above 0.
					if (options.ToLower().IndexOf("<<s")>=0 || options.ToLower().IndexOf("<<e>>")>=0)
					{
						usesMask = true;
					}
					else if ((options.IndexOf("<<c")>0) || ((options.IndexOf("getValue(")>0) && (options.IndexOf("getLabel(")>0)))
					{
						// This flag is set on qu, and in that case no options are read.
						qu.usesCodeRotation = true;
					}
					else
					{
						string optionLabel = getMidStrOrdered(options, 0, "<option", "</option>", true, true, true);
						while (optionLabel != null && optionLabel != string.Empty)
						{
							string valueStr = getMidStrOrderedUpTo(optionLabel, 0, "value=", " ", ">",  false, false, 1);
							valueStr = replace(false, valueStr, "\\", null);
							valueStr = replace(false, valueStr, "\"", null);
							valueStr = replace(false, valueStr, "'", null);
						
							if (valueStr != null && valueStr != string.Empty)
							{
								string labelStr = getMidStrOrderedAvoid(optionLabel, 2, ">", "</option>", ">", "<", false, false);
							
								int value2 = Convert.ToInt32(valueStr);


								values.Add(value2, labelStr);
						
							}


							startPos = options.ToLower().IndexOf(optionLabel.ToLower()) + optionLabel.Length;
							optionLabel = getMidStrOrdered(options, startPos, "<option", "</option>", true, true, true);
				
						}
					}
					
				}
			}
			return values;
		}




		/// <summary>
		/// Returns the tag name, ending at the first space or at "&gt;" when there is no space. For
		/// example "&lt;input type=x&gt;" gives keys 0, 6 and 13, so the text from 1 to 6 is
		/// "input"; "&lt;br&gt;" gives "br".
		/// </summary>
		internal string getTagName(string htmlTag)
		{
			return getMidStrOrderedUpTo(htmlTag, 0, "<", ">", " ", false, false, 1);
			
		}

		
		/// <summary>
		/// Inserts before the first match, found ignoring case; the text is unchanged when there is
		/// no match. For example ("&lt;body&gt;x", "&lt;BODY&gt;", "A") returns "A&lt;body&gt;x".
		/// </summary>
		internal string insertBeforeText(string wholeStr, string beforeText, string insertText)
		{
			int pos = wholeStr.ToLower().IndexOf(beforeText.ToLower());
			if (pos >= 0)
			{
				wholeStr = wholeStr.Insert(pos, insertText);
			}
			return wholeStr;
		}
		/// <summary>
		/// For example ("&lt;head&gt;&lt;/head&gt;", "&lt;HEAD&gt;", "X") returns
		/// "&lt;head&gt;X&lt;/head&gt;"; the match's length is taken from afterText, so the text
		/// goes right after it.
		/// </summary>
		internal string insertAfterText(string wholeStr, string afterText, string insertText)
		{
			int pos = wholeStr.ToLower().IndexOf(afterText.ToLower());
			if (pos >= 0)
			{
				pos += afterText.Length;
				wholeStr = wholeStr.Insert(pos, insertText);
			}
			return wholeStr;
		}


		/// <summary>
		/// True when the length characters from startIndex equal compareStr, ignoring case. For
		/// example ("abcd", "BC", 1, 2) is true. A range that runs past the end returns false
		/// rather than throwing.
		/// </summary>
		internal bool compareStrings(string wholeStr, string compareStr, int startIndex, int length)
		{

			if (startIndex >= 0 && startIndex + length <= wholeStr.Length)
			{
				// check the string
				if (wholeStr.ToLower().Substring(startIndex, length) == compareStr.ToLower())
				{
					return true;
				}
			}
			return false;
		}




		/// <summary>
		/// Returns the text before the first match, ignoring case: "" when the match is at index 0,
		/// and null when there is no match or either string is null or empty.
		/// </summary>
		internal string getLeftStr(string wholeStr, string str1)
		{
			
			if (wholeStr != null && wholeStr != string.Empty && str1 != null && str1 != string.Empty)
			{
				int pos = wholeStr.ToLower().IndexOf(str1.ToLower());
				if (pos >= 0)
				{
					return wholeStr.Substring(0, pos);
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the text after the last occurrence of str1. It always skips exactly one
		/// character past that position, so str1 is expected to be a single character.
		/// </summary>
		internal string getRightStr(string wholeStr, string str1)
		{
			
			string rightStr = null;
			SortedList positions1 = null;
			if (wholeStr != null)
			{
				positions1 = getPosStrRev(wholeStr, wholeStr.Length, str1);
				if (positions1.Count > 0)
				{
					int pos = Convert.ToInt32(positions1.GetKey(positions1.Count - 1));
					// + 1 below because we do not want to include the char that we were searching for
					if (pos >= 0 && pos <= wholeStr.Length)
					{
						rightStr = wholeStr.Substring(pos+1);
					}
				}
			}
			return rightStr;
		}
		/// <summary>
		/// The largest key is whichever of the two strings occurs last. For example ("a/b\\c", "/",
		/// "\\") finds them at 1 and 3 and returns "c".
		/// </summary>
		internal string getRightStr(string wholeStr, string str1, string str2)
		{
			
			string rightStr = null;
			SortedList positions1 = null;
			if (wholeStr != null)
			{
				positions1 = getPosStrRev(wholeStr, wholeStr.Length, str1, str2);
				if (positions1.Count > 0)
				{
					int pos = Convert.ToInt32(positions1.GetKey(positions1.Count - 1));
					// + 1 below because we do not want to include the char that we were searching for
					if (pos >= 0 && pos <= wholeStr.Length)
					{
						rightStr = wholeStr.Substring(pos+1);
					}
				}
			}
			return rightStr;
		}
		internal string removeStrOrdered(string wholeStr, string str1, string str2)
		{
			SortedList positions = getPosStrOrdered(wholeStr, 0, str1, str2, false);

			if (positions.Count == 2)
			{
				int pos1 = Convert.ToInt32(positions.GetKey(0));
				int pos2 = Convert.ToInt32(positions.GetKey(1));
				
				if (pos1 >= 0 && pos2 > pos1)
				{
					pos2 += str2.Length;
					wholeStr = wholeStr.Remove(pos1, pos2 - pos1);
				}
			}
			return wholeStr;
		}
		
		/// <summary>
		/// For each call, splits the text between functionName( and the next ")" on commas, keeping
		/// spaces. For example "y=f(a,b);f(c)" with "f" gives ["a","b"] from 2 to 7, then ["c"]
		/// from 9 to 12, and stops when no further call is found. The search starts at index 1.
		/// </summary>
		internal ArrayList getFunctionCalls(string lstr, string functionName)
		{
			ArrayList calls = new ArrayList();

            string params1 = null;
			int newPos = 0;
			string splitter = ",";

			SortedList posStr = new SortedList();
			posStr = getPosStrOrdered(lstr, 1, functionName + "(", ")", true);

			params1 = getMidStr(lstr, posStr, false, false);



			while (params1 != null && params1 != string.Empty)
			{
				// split this

				StringCollection sc = new StringCollection();
				char[] chars = splitter.ToCharArray();
				string[] strArray = params1.Split(chars);
				sc.AddRange(strArray);
				calls.Add(sc);
				// The last key is the ")" just found, so the next search begins at the closing
				// parenthesis.
				newPos = Convert.ToInt32(posStr.GetKey(posStr.Count - 1));


				posStr = getPosStrOrdered(lstr, newPos, functionName + "(", ")", true);

				params1 = getMidStr(lstr, posStr, false, false);
			}
			return calls;	
		}

		// confirms that lstr contains leftString << this can be anythin >> rightString
		// e.g."<< cell.12.1 >>"
		// <<r 2>>
		internal bool isLeftLineStringIntString2(string lstr, string leftString, string rightString)
		{
			if (lstr != null && lstr != string.Empty)
			{
				string tempStr = lstr.ToLower();
				
				if (leftString != null && leftString != string.Empty && tempStr.Length >= leftString.Length && tempStr.Substring(0, leftString.Length) == leftString.ToLower())
				{
					int pos =0;
					if (rightString != null && rightString != string.Empty && tempStr.IndexOf(rightString.ToLower()) > 0)
					{
						pos = tempStr.IndexOf(rightString.ToLower());
						if (pos > 0)
						{
							string intString = lstr.Substring(leftString.Length, pos - leftString.Length);
							if (convert.isInt(intString))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		// this checks that the  the lstr is left delimeter int underscore(if any)
		// right delimeter
		// where right and left del are specified as args
		internal bool isLeftLineStringIntString(string lstr, string leftString, string rightString)
		{
			
			bool strIsInvalid = false;
			if (lstr != null && lstr != string.Empty)
			{
				char[] thisLstr = lstr.ToCharArray();
				string currStr = null;
				int countLeftDelSeen = 1;
				bool rightDelSeen = false;
				for (int i=0; (!strIsInvalid && !rightDelSeen && i<thisLstr.Length); i++)
				{
					char ch = thisLstr[i];
					if (convert.isInt(ch) || ch.ToString() == "_")
					{
						if (countLeftDelSeen == 1)
						{
							if (leftString != null && leftString != string.Empty && string.Compare(currStr, leftString, true) != 0 || leftString != currStr)
							{
						
								strIsInvalid = true;
							}
							countLeftDelSeen += 1;
							currStr = ch.ToString();
						}
						else if (countLeftDelSeen == 2)
						{
							currStr += ch;
						}
					}
					else if (countLeftDelSeen == 1)
					{
						currStr += ch;
					}
					else if (countLeftDelSeen == 2)
					{
						if (currStr != null && (!convert.isInt(currStr.Replace("_", (string)null)) && currStr != "_"))
						{
							strIsInvalid = true;
						}
						
						currStr = ch.ToString();
						countLeftDelSeen +=1;
					}

					else if (countLeftDelSeen == 3)
					{
						if (currStr != null && rightString != null)
						{
							if (currStr.ToLower() == rightString.ToLower())
							{
								rightDelSeen = true;
							}
						}
						currStr +=ch;
					}
						

				}
				// we get to point where the right delimiter has been reached
				// but we still might have an invalid lstr
				if (!rightDelSeen)
				{
					
					if (countLeftDelSeen == 2)
					{
						//  right delim expectd
						if (rightString != null)
						{
							strIsInvalid = true;
						}
					}
					else
					{
						if (countLeftDelSeen == 1 || countLeftDelSeen == 3)
						{
							strIsInvalid = true;
						}
					}
				}

			}
				return !strIsInvalid;
		}
		


		/// <summary>
		/// True when the text starts with leftString and ends with rightString, both compared
		/// ignoring case, and the non-empty middle passes convert.isInt. For example
		/// "&lt;&lt;r12&gt;&gt;" with "&lt;&lt;r" and "&gt;&gt;" gives rightPos 5, above 3, and
		/// tests "12". trimAll removes surrounding white space first.
		/// </summary>
		internal bool isLineStringIntString(string lstr, string leftString, string rightString, bool trimAll)
		{
			if (lstr != null && lstr != string.Empty && leftString != null && rightString != null)
			{
				if (trimAll)
				{
					lstr = lstr.Trim();
				}

				int leftLen = leftString.Length;
				int rightLen = rightString.Length;
				if (lstr.Length >= leftLen)
				{
					if (lstr.Length >= rightLen)
					{
						if (lstr.Substring(0, leftLen).ToLower() == leftString.ToLower())
						{
							int rightPos = lstr.Length - rightLen;
							if (rightPos > leftLen)
							{
								if (lstr.Substring(rightPos).ToLower() == rightString.ToLower())
								{
									string intString = lstr.Substring(leftLen, rightPos - leftLen);
									if (convert.isInt(intString))
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Two nulls match. Otherwise lstr is trimmed and lowercased but thisString is only
		/// lowercased, so thisString must be given without surrounding white space. An empty lstr
		/// never matches.
		/// </summary>
		internal bool isLineThisString(string lstr, string thisString)
		{
			if ((lstr == null && thisString == null) || (lstr != null && lstr != string.Empty && thisString != null && lstr.ToLower().Trim() == thisString.ToLower()))
			{
				return true;
			}
			else
			{
				return false;
			}


		}



		/// <summary>
		/// Each character of delimiter is a separator on its own. For example split("a,b;c", ",;")
		/// returns a, b and c.
		/// </summary>
		internal string[] split(string wholeStr, string delimiter)
		{
			// need to make char from the string delimiter
			char[] chars = delimiter.ToCharArray();

			string[] splitArr = wholeStr.Split(chars);
			return splitArr;
		}

		/// <summary>
		/// Without allowBlanks the empty pieces are dropped. For example ("a,,b", ",", false) gives
		/// a and b, and with true it gives a, "" and b.
		/// </summary>
		internal StringCollection split2(string wholeStr, string delimiter, bool allowBlanks)
		{
			// need to make char from the string delimiter
			string[] splitArr = split(wholeStr, delimiter);
			StringCollection strColl = new StringCollection();
			int len;
			foreach (string currStr in splitArr)
			{
				len = 0;
				if (currStr != null)
				{
					len = currStr.Length;
				}
				if (allowBlanks || (!allowBlanks && len > 0))
				{
					strColl.Add(currStr);
				}
			}
			
			return strColl;
		}

		internal string encodeHtml(string stringToEncode)
		{
			return HttpUtility.HtmlEncode(stringToEncode);
		}

		/// <summary>
		/// Encodes as encodeHtml, but keeps the msf image placeholder (global.msfImagePlaceholder) as it is.
		/// </summary>
		internal string encodeHtmlAvoidMsfTags(string stringToEncode)
		{
			if (stringToEncode == null)
				return null;
			string[] parts = stringToEncode.Split(new string[] { global.msfImagePlaceholder }, StringSplitOptions.None);
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = encodeHtml(parts[i]);
			}
			return string.Join(global.msfImagePlaceholder, parts);
		}

		/// <summary>
		/// The value of name= in an html tag: a quoted value runs to its closing quote, spaces included
		/// (coords="1, 2, 3"); an unquoted one as in getTagPropertyValue.
		/// </summary>
		internal string getTagPropertyValue2(string htmlTag, string nameStr)
		{
			if (htmlTag == null)
				return null;
			int pos = htmlTag.IndexOf(nameStr + "=", StringComparison.OrdinalIgnoreCase);
			if (pos < 0)
				return null;
			pos += nameStr.Length + 1;
			if (pos < htmlTag.Length && (htmlTag[pos] == '"' || htmlTag[pos] == '\''))
			{
				int end = htmlTag.IndexOf(htmlTag[pos], pos + 1);
				return end < 0 ? htmlTag.Substring(pos + 1) : htmlTag.Substring(pos + 1, end - pos - 1);
			}
			return getTagPropertyValue(htmlTag, nameStr);
		}

		/// <summary>
		/// The fields of one csv line; commas inside double quotes do not split. With removeQuotes
		/// the quotes round a field go and doubled quotes inside it become one.
		/// </summary>
		internal StringCollection getCsvFields(string line, bool removeQuotes)
		{
			StringCollection fields = new StringCollection();
			if (line == null)
				return fields;
			System.Text.StringBuilder field = new System.Text.StringBuilder();
			bool inQuotes = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '"')
				{
					if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
					{
						field.Append(removeQuotes ? "\"" : "\"\"");
						i++;
						continue;
					}
					inQuotes = !inQuotes;
					if (!removeQuotes)
						field.Append(c);
				}
				else if (c == ',' && !inQuotes)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else
				{
					field.Append(c);
				}
			}
			fields.Add(field.ToString());
			return fields;
		}

		/// <summary>
		/// The string without any white space.
		/// </summary>
		internal string removeWhiteSpace(string str)
		{
			if (str == null)
				return null;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in str)
			{
				// char.IsWhiteSpace also covers tabs and line breaks.
				if (!char.IsWhiteSpace(c))
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// decodeHtml runs first so that &amp;quot; has become a plain quote before escapeQuotes
		/// puts a backslash before it. For example a &amp;quot;b&amp;quot; &lt;c&gt; ends as a
		/// \"b\" &amp;lt;c&amp;gt;.
		/// </summary>
		internal string escapeHTML2(string htmlStr)
		{
			if (htmlStr != null && htmlStr != string.Empty)
			{

				htmlStr = decodeHtml(htmlStr, false);
				htmlStr = escapeQuotes(htmlStr);

			}
			return htmlStr;
		}


		/// <summary>
		/// Angle brackets are turned into entities while &amp;quot;, &amp;nbsp; and &amp;amp; are
		/// turned back into characters. &amp;amp; is replaced last, so "&amp;amp;lt;" becomes the
		/// text "&amp;lt;" and not "&lt;". With doubleEscapeAmpersands each &amp;amp; becomes
		/// "&amp;&amp;".
		/// </summary>
		internal string decodeHtml(string htmlStr, bool doubleEscapeAmpersands)
		{
			if (htmlStr != null && htmlStr != string.Empty)
			{

				htmlStr = htmlStr.Replace("<", "&lt;");

				htmlStr = htmlStr.Replace(">", "&gt;");

				htmlStr = htmlStr.Replace("&quot;", "\"");

				htmlStr = htmlStr.Replace("&nbsp;", " ");

				if (doubleEscapeAmpersands)

				{

					htmlStr = htmlStr.Replace("&amp;", "&&");

				}

				else

				{

					htmlStr = htmlStr.Replace("&amp;", "&");

				}

			}

			return htmlStr;

		}

		// escapes the double quotes and backslashes by putting a \ before them
		internal string escapeQuotes(string lstr)
		{

			if (lstr != null && lstr != string.Empty)

			{

				// Both positions are tracked so that whichever character comes first is escaped
				// next.
				int quotePos = lstr.IndexOf("\"");

				int backSlashPos = lstr.IndexOf("\\");

				int startPos = 0;

				while (quotePos >= 0 || backSlashPos >= 0)

				{

					if (quotePos >= 0 && ((backSlashPos >= 0 && quotePos < backSlashPos) || backSlashPos < 0))

					{

						lstr = lstr.Substring(0, quotePos) + "\\" + lstr.Substring(quotePos);

						// startPos skips both the inserted backslash and the character after it,
						// so the new backslash is not escaped again. For example a"b\ becomes
						// a\"b\ with startPos 3, then a\"b\\ with startPos 6, and the loop ends.
						startPos = quotePos + 2;

					}

					else if ((backSlashPos >= 0 && ((quotePos >= 0 && backSlashPos < quotePos) || quotePos < 0)))

					{

						lstr = lstr.Substring(0, backSlashPos) + "\\" + lstr.Substring(backSlashPos);

						startPos = backSlashPos + 2;

					}

					// get the next one

					quotePos = lstr.IndexOf("\"", startPos);

					backSlashPos = lstr.IndexOf("\\", startPos);

				}

			}

			return lstr;

		}

		// replaces < and > with their entities
		// and escapes the quotes
		internal string escapeHTML(string htmlStr)
		{
			if (htmlStr != null && htmlStr != string.Empty)
			{

				htmlStr = htmlStr.Replace("<", "&lt;");
				htmlStr = htmlStr.Replace(">", "&gt;");
				htmlStr = escapeQuotes(htmlStr);

			}
			return htmlStr;
		}


		/// <summary>
		/// Strips repeated copies of stringToTrim from both ends, ignoring case. For example
		/// ("--a--", "-") returns "a", and text made only of copies becomes "".
		/// </summary>
		internal string trimString(string wholeStr, string stringToTrim)
		{
			
			if (wholeStr != null && stringToTrim != null && wholeStr.Length > 0 && stringToTrim.Length > 0)
			{
				
				while (wholeStr != null && wholeStr.Length >= stringToTrim.Length && wholeStr.Substring(0, stringToTrim.Length).ToLower() == stringToTrim.ToLower())
				{
					wholeStr = wholeStr.Substring(stringToTrim.Length);
				}
				while (wholeStr != null && wholeStr.Length >= stringToTrim.Length && wholeStr.Substring(wholeStr.Length - stringToTrim.Length).ToLower() == stringToTrim.ToLower())
				{
					wholeStr = wholeStr.Substring(0, wholeStr.Length - stringToTrim.Length);
				}
				
			}
			return wholeStr;
		}


		/// <summary>
		/// Walks the tags named tagName from the start. Each tag is spliced back with its property
		/// value prefixed, and the next search starts after the changed tag so the prefix is not
		/// added twice. For example &lt;img src=a.gif&gt; with "src" and "pics/" becomes &lt;img
		/// src=pics/a.gif&gt;.
		/// </summary>
		internal string insertBeforeAllTagProps(string htmlStr, string tagName, string propName, string insertStr)
		{
			int posOfThisProp = 0;
			string thisTag = getHtmlTag(htmlStr, 0, "<" + tagName, ">");
			string ChangedTag = null;
			while (thisTag != null && thisTag != string.Empty)
			{
				// The tag is located by its exact text from the previous position, because
				// getHtmlTag returns only the text and not where it starts.
				posOfThisProp = htmlStr.IndexOf(thisTag, posOfThisProp);
				int thisTagLen = thisTag.Length;
				ChangedTag = prependToTagProperty(thisTag, propName, insertStr);
				htmlStr = htmlStr.Substring(0, posOfThisProp) + ChangedTag + htmlStr.Substring(posOfThisProp + thisTag.Length);
				if (ChangedTag != null)
				{
					posOfThisProp += ChangedTag.Length;
				}
				thisTag = getHtmlTag(htmlStr, posOfThisProp, "<" + tagName, ">");
			}
			return htmlStr;
		}

		/// <summary>
		/// Takes the property's bare value, then the text from the property name through that
		/// value, and prefixes the value inside it. For quoted src="a.gif" the value is a.gif and
		/// the whole property is src="a.gif, so the result reads src="pics/a.gif". A missing or
		/// empty value leaves the tag unchanged.
		/// </summary>
		internal string prependToTagProperty(string htmlTag, string propertyName, string stringToPrepend)
		{
			string nameVal = getTagPropertyValue(htmlTag, propertyName);
			string theWholeProp = getMidStrOrdered(htmlTag, 0, propertyName, nameVal, true, true, true);

			// An absolute address (file:///..., http://...) is left as it is.
			if (nameVal != null && theWholeProp !=null  && theWholeProp!=string.Empty  && nameVal.Length > 0 && nameVal.IndexOf("://") < 0)
			{
				string changedProp = theWholeProp.Replace(nameVal, stringToPrepend + nameVal);
				// now replace the prop in the HTMLtag
				string changedTag = htmlTag.Replace(theWholeProp, changedProp);
				htmlTag = htmlTag.Replace(htmlTag, changedTag);
			}
			return htmlTag;
		}

		/// <summary>
		/// Removes double quotes wrapping the field, then halves every run of backslashes, rounding
		/// odd runs down. For example four backslashes become two, three become one, and a lone
		/// backslash is removed. The runs are handled from the end of the field backwards, so
		/// positions earlier in the field stay valid.
		/// </summary>
		internal string unescapeCSVfield(string fieldStr)
		{
			int pos = 0;
			int countPrecedingSlashes = 0;
			int replaceSlashesBy = 0;
			int i = 0;
			string replaceBackSlashes = null;
			if (fieldStr != null && fieldStr.Length > 0)
			{
				if (fieldStr.Length > 1)
				{
					// remove double quotes
					if (fieldStr.Substring(0,1) == "\"" && fieldStr.Substring(fieldStr.Length - 1, 1) == "\"")
					{
						fieldStr = fieldStr.Substring(1);
						fieldStr = fieldStr.Substring(0, fieldStr.Length -1);
					}
				}
				if (fieldStr.Length > 1)
				{
					pos = fieldStr.LastIndexOf("\\", fieldStr.Length);
					// replace any consec backslashes with the calculated half off
					while (pos >= 0)
					{
						// pos + 1 is just past the last backslash of the run, so the count covers
						// the whole run that ends at pos.
						countPrecedingSlashes = getNumPreceedingStrs(fieldStr, "\\", pos+1);

						replaceSlashesBy = countPrecedingSlashes;
						if ((replaceSlashesBy % 2) != 0)
						{
							replaceSlashesBy--;
						}
						replaceSlashesBy /=2;
						replaceBackSlashes ="";
						for (i=0; i<replaceSlashesBy; i++)
						{
							replaceBackSlashes += "\\";
						}
						fieldStr = fieldStr.Substring(0, pos + 1 - countPrecedingSlashes) + replaceBackSlashes + fieldStr.Substring(pos+1);
						// Stepping back over the whole run, before the text that has just been
						// shortened, lets the next LastIndexOf start before the run.
						pos -= countPrecedingSlashes;
						if (pos >= 0)
						{
							pos = fieldStr.LastIndexOf("\\", pos);
						}

					}
				}

			}
			return fieldStr;

		}

		/// <summary>
		/// Counts the copies of preceedingStr that come right before startPos, going backwards.
		/// Each step compares one character, so only a single-character preceedingStr can match.
		/// For example ("a\\\\b", "\\", 3), with two backslashes in the text, returns 2.
		/// </summary>
		internal int getNumPreceedingStrs(string lstr, string preceedingStr, int startPos)
		{
			int i = 0;
			int count = 0;
			i = startPos;
			if (i > preceedingStr.Length-1)
			{
				while (lstr.Substring(i - 1, 1) == preceedingStr)
				{
					count++;
					i -= preceedingStr.Length;
					if (i < preceedingStr.Length)
					{
						break;
					}
				}
			}
			return count;
		}

		// gets the position of the next quote that is nto preceeded by a backslash
		// which is supposed to denote an escape charact
		internal int getNextUnescapedQuotePos(string lstr, int pos)
		{
			bool posOfInstrFound = false;
			int i=0;
			int countBackSlashes = 0;
			while (!posOfInstrFound)
			{
				pos = lstr.IndexOf("\"", pos);
				if (pos >= 0)
				{
					countBackSlashes = 0;
					i = pos;
					if (i > 0)
					{
						while (lstr.Substring(i-1, 1) == "\\")
						{
							countBackSlashes++;
							i--;
							if (i < 1)
							{
								break;
							}

						}	
					}
					if (countBackSlashes%2 == 0)
					{
						posOfInstrFound = true;
					}
					else
					{
						pos++;
					}
				}
				else
				{
					posOfInstrFound = true;
				}
			}
			return pos;
		}


		// two strings are deemd the same if the are null or empty and either is empty or null
		internal bool compare(string str1, string str2)
		{
			if (str1 != str2)
			{
				if ((str1 != null && str1.Length == 0 && str2 == null) || (str2 != null && str2.Length == 0 && str1 == null))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		// tries to begin the removal of quotation type chars at the front and back of a string
		// e.g. removewWrappingQuotes("'text here'")
		//  removewWrappingQuotes('"text here"')
		// would both return
		//  "text here"
		//
		//

		internal string removeWrappingQuotes(string lstr)
		{
			if (lstr != null && lstr.Length > 0)
			{

				string leftQuote = lstr.Substring(0, 1);
				string rightQuote = lstr.Substring(lstr.Length - 1, 1);
				if (leftQuote == "\"" || leftQuote == "'")
				{
					lstr = lstr.Remove(0, 1);
				}
				if (rightQuote == "\"" || rightQuote == "'")
				{
					lstr = lstr.Remove(lstr.Length - 1, 1);
				}
			}
			return lstr;
		}

		// assumes that the string is in the format used in the sliderBar
		// namely pasted inside the tags <script> jsString1 </script>
		internal StringCollection getJSfCallParams(string lstr)
		{
			StringCollection SC = new StringCollection();
			if (lstr != null)
			{
				
				int pos1 = lstr.IndexOf("(");
				int pos2 = lstr.LastIndexOf(")");
				if (pos1 > 0 && pos2 > pos1)
				{
					lstr = lstr.Substring(pos1 + 1, pos2 - pos1 - 1);
					string[] params1 = lstr.Split(",".ToCharArray());
					SC.AddRange(params1);
				}
			}
			return SC;
		}

		/// <summary>
		/// Takes the text after the last "}", removes quotes, spaces, ")" and ";", and splits on
		/// commas. For example }, "v1", 'v2'); becomes ,v1,v2, which splits into "", "v1" and "v2".
		/// Null when there is no "}".
		/// </summary>
		internal string[] getAddSurveyPlusVnames(string lstr)
		{
			string sub1 = getRightStr(lstr, "}");
			string[] returnVal = null;

			if (sub1 != null)
			{
				sub1 = sub1.Replace("\"", null);
				sub1 = sub1.Replace("'", null);
				sub1 = sub1.Replace(" ", null);
				sub1 = sub1.Replace(")", null);
				sub1 = sub1.Replace(";", null);

				returnVal = split(sub1, ",");
			}
			return returnVal;

		}

	}
}
