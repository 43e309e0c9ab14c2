/*
 * Keeps an ordered list of x/y slider pairs. contains and indexOf match on both sliders with ==,
 * in order, so (a, b) does not match (b, a).
 */
using System;
using System.Collections;

namespace SliderBarCore
{
	public class xyGrid
	{
		internal ArrayList pairs;
		internal int id;
		public xyGrid()
		{
			pairs = new ArrayList();
		}
		/// <summary>
		/// A new pair is appended only when pairs.IndexOf finds no equal one, so repeats depend on
		/// how sliderPair compares.
		/// </summary>
		internal void add(sliderItem xSlider, sliderItem ySlider)
		{
			sliderPair newPair = new sliderPair(xSlider, ySlider);
			int i = pairs.IndexOf(newPair);
			if (i < 0)
			{
				pairs.Add(newPair);
			}
		}
		internal bool contains(sliderItem xSlider, sliderItem ySlider)
		{
			for (int i=0; i<pairs.Count; i++)
			{
				sliderPair pair = (sliderPair) pairs[i];
				if (pair.xSlider == xSlider && pair.ySlider == ySlider)
				{
					return true;
				}
			}
			return false;
		}
		internal int indexOf(sliderItem xSlider, sliderItem ySlider)
		{
			for (int i=0; i<pairs.Count; i++)
			{
				sliderPair pair = (sliderPair) pairs[i];
				if (pair.xSlider == xSlider && pair.ySlider == ySlider)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Does nothing when the pair is not in the list.
		/// </summary>
		internal void remove(sliderItem xSlider, sliderItem ySlider)
		{
			int i = indexOf(xSlider, ySlider);
			if (i >= 0)
			{
				pairs.RemoveAt(i);
			}
		}
	}
}
