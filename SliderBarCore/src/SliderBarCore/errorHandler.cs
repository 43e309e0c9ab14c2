/*
 * Writes exception details to an error log file. The constructor stores the settings in a static
 * field and makes sure the log file exists. logError appends four lines to the log: a timestamp, a
 * shortened stack trace, the message and a separator line.
 */
using System;

namespace SliderBarCore
{
	/// <summary>
	/// Summary description for errorHandler.
	/// </summary>
	internal class errorHandler
	{

		internal static appSettings appSet;

		internal const string fileHeaderText="Date/Time\tError information";
		internal fileUtil fUtil;
		internal errorHandler(appSettings appSett)
		{
			errorHandler.appSet = appSett;
			fUtil = new fileUtil();
			checkCreateLogFile();
		}
		internal errorHandler()
		{
		}

		internal bool checkCreateLogFile()
		{
			fUtil.checkCreateFile(appSet.error_log_filePath);
			return false;
		}

		internal void logError(System.Exception e)
		{
			fileUtil fUtil = new fileUtil();
			string stackT = e.StackTrace;
			if(stackT!=null)
			{
				stackT=stackT.Trim();
				// Removes two fixed project directory prefixes, one per letter case, so the logged
				// stack frames show shorter relative paths.
				stackT=stackT.Replace("c:\\vb\\projects\\sliderbar\\sliderbar\\", "");
				stackT=stackT.Replace("C:\\vb\\projects\\SliderBar\\SliderBar\\", "");
			}
			string sep="****************************************************************";
			string[] outStrArr = {DateTime.Now.ToString(), stackT, e.Message, sep};
			fUtil.appendToFile(@global.appSett.error_log_filePath, outStrArr);
		}

	}
}
