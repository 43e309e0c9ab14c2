/*
 * Opens a compiled help file at a chosen topic over a parent form. It picks the standalone or the
 * other configured help file by mode, and warns the user when that file is missing.
 */
using System.Windows.Forms;

namespace ZalleLia
{
    public static class HelpOpener
    {
        /// <summary>
        /// Each value is handed to the help viewer as a topic id, written as its integer text.
        /// </summary>
        public enum eHelpIds
        {
            IDH_MAP_SURVEYMAIN = 21088,
            IDH_MAP_ANALYSISMAIN = 22545,

            //Legend dialog form
            IDH_MAP_LEGEND_COLOURS = 22549,
            IDH_MAP_LEGEND_LOCATION = 22551,
            IDH_MAP_LEGEND_BACKDROP = 22553,
            IDH_MAP_LEGEND_FONT = 22555,
            IDH_MAP_LEGEND_LABELS = 22557,

            //code dialog form
            IDH_MAP_CODES = 22603,

            //options form
            IDH_MAP_OPTIONS = 21942,

            //Rotate form
            IDH_MAP_ROTATE = 21977

        }

        public static void ShowHelp( Form parent, eHelpIds topicId )
        {
            string helpFullPath = global.appSett.appPath + "\\";

            if( global.isStandAloneMode )
            {
                helpFullPath = helpFullPath + global.appSett.standaloneHelpFileName;
            }
            else
            {
                helpFullPath = helpFullPath + global.appSett.snapHelpFileName;
            }

            fileUtils fl = new fileUtils();
            if( fl.checkFileExists( helpFullPath ) == true )
            {
                // The enum's integer value is sent as text, so IDH_MAP_ROTATE opens topic "21977"
                // in the chosen file.
                System.Windows.Forms.Help.ShowHelp( parent, helpFullPath, HelpNavigator.TopicId, ( ( int )topicId ).ToString() );
            }
            else
            {
                global.msgBox_Excl( "Cannot find help file:\n" + helpFullPath );
            }
        }
    }
}
