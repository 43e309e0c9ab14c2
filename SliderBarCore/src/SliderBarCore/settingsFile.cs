using System.Windows.Forms;

namespace SliderBarCore {
	/// <summary>
	/// Summary description for settingsFile.
	/// </summary>
	internal class settingsFile : fileUtil {
		internal settingsFile() {
		}
	}
}
