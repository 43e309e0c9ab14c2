using System;
using System.Collections;

namespace SliderBarCore
{
    /// <summary>
    /// A SortedList made as a copy of another one's entries; a null source gives an empty list.
    /// </summary>
    [Serializable]
    public class sortedList2 : SortedList
    {
        public sortedList2(SortedList source)
        {
            if (source == null) return;
            foreach (DictionaryEntry entry in source)
            {
                this.Add(entry.Key, entry.Value);
            }
        }
    }
}
