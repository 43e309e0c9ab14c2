/*
 * Holds program-wide settings with built-in defaults and overrides them from the application
 * configuration's appSettings section. Set appPath, through the constructor or the field, before
 * calling load. Load derives the error log, images and templates paths from it at the end, after
 * every override has been read. A key that is absent leaves its default untouched.
 */
using System;

namespace ZalleLia
{
internal class appSettings
{
    public appSettings()
    {
    }
    public appSettings(string appPath)
    {
        this.appPath = appPath;
    }
    internal bool debug_mode;
    internal string appPath;
    internal string error_log_filePath;
    internal string programName = "Map Control Editor";
    internal string programVersionStr;
    internal string settings_file_extension = ".isf";
    internal string appPathTag = "[APP_PATH]";
    internal string imagesDirTag = @"Styles\ImageMaps\Images";
    internal string imagesDirectory;
    internal string templatesDefaultDir = @"Styles\ImageMaps\Templates";
    internal string loadTemplatesDefaultDir;
    internal string sliderBarSubDir ;
    internal string snapOnlineLoginTag = "<!--SnapOnline Login Page-->";
    internal string snapOnlinePreviewTag = "<!--SnapOnline Preview Page-->";
    internal string mainFormTitle;
    internal string transparent_gif_name = "transparent_1x1.gif";
    internal int undoHistoryLength = 100;
    internal string snapHelpFileName = "snap10.chm";
    internal string standaloneHelpFileName = "MapControlEditor.chm";

    /// <summary>
    /// Always returns true when it finishes. A DEBUG_MODE value that is not a boolean string makes
    /// Convert.ToBoolean throw FormatException out of this method instead.
    /// </summary>
    internal bool load()
    {
        System.Collections.Specialized.NameValueCollection appSet = System.Configuration.ConfigurationManager.AppSettings;

        if (appSet["DEBUG_MODE"] != null)
        {
            debug_mode = Convert.ToBoolean(appSet["DEBUG_MODE"]);
        }
        if (appSet["SNAP_HELP_FILENAME"] != null)
        {
            snapHelpFileName =appSet["SNAP_HELP_FILENAME"];
        }
        if (appSet["STANDALONE_HELP_FILENAME"] != null)
        {
            standaloneHelpFileName = appSet["STANDALONE_HELP_FILENAME"];
        }
        // The log folder is appPath, then sliderBarSubDir, each followed by a backslash. The file
        // name comes from ERROR_LOG_FILENAME or falls back to error_log.txt.
        error_log_filePath = appPath + @"\" + sliderBarSubDir + @"\";
        if (appSet["ERROR_LOG_FILENAME"] != null)
        {
            error_log_filePath=error_log_filePath + appSet["ERROR_LOG_FILENAME"];
        }
        else
        {
            error_log_filePath=error_log_filePath + "error_log.txt";
        }
        if (appSet["SETTINGS_FILE_EXTENSION"] != null)
        {
            settings_file_extension = appSet["SETTINGS_FILE_EXTENSION"];
        }

        if (appSet["PROGRAM_NAME"] != null)
            programName =appSet["PROGRAM_NAME"];

        if (appSet["APPLICATION_PATH_TAG"] != null)
        {
            appPathTag = appSet["APPLICATION_PATH_TAG"];
        }

        if (appSet["IMAGES_DIR_TAG"] != null)
        {
            imagesDirTag =appSet["IMAGES_DIR_TAG"];
        }
        if (appSet["TRANSPARENT_PIXEL_FNAME"] != null)
        {
            transparent_gif_name =appSet["TRANSPARENT_PIXEL_FNAME"];
        }
        if (appSet["UNDO_HISTORY_LENGTH"] != null)
        {
            undoHistoryLength = convert.stringToInt(appSet["UNDO_HISTORY_LENGTH"]);
        }
        programVersionStr = "V" + global.version.ToString();
        // These are plain concatenations with no separator added, so appPath needs a trailing
        // backslash: an appPath of C:\App\ gives C:\App\Styles\ImageMaps\Images. They run after
        // IMAGES_DIR_TAG is read, so an override of the tag takes effect, while
        // templatesDefaultDir has no config key.
        imagesDirectory = appPath +imagesDirTag;
        loadTemplatesDefaultDir = appPath +templatesDefaultDir;
        return true;


    }

}
}
