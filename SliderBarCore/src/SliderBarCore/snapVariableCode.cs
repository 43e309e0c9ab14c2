/*
 * Holds one answer option of a question: its value, label, flags, image path and an optional
 * analysis figure. clone copies each field into a new object; strings cannot change, so nothing
 * the two objects share can be altered through either one.
 */
using System;

namespace SliderBarCore
{
	/// <summary>
	/// snapVariableCode represents each of the question option codes
	/// </summary>
	[Serializable]
	public class snapVariableCode
	{
		public string codeValue, codeLabel;
		public bool isAssigned;
		public bool dataViewIsChecked;
		public string areaImagePath;
		public double? analysisData;

		public snapVariableCode()
		{
		}
		public snapVariableCode clone()
		{
			snapVariableCode code2 = new snapVariableCode();
			code2.analysisData = analysisData;
			code2.areaImagePath = areaImagePath;
			code2.codeLabel = codeLabel;
			code2.codeValue = codeValue;
			code2.dataViewIsChecked = dataViewIsChecked;
			code2.isAssigned = isAssigned;
			return code2;
		}
	}
}
