/*
 * Holds the application's configuration. Each field starts with a built-in default. load()
 * overwrites the defaults key by key from the appSettings section of the .NET configuration file,
 * then turns the relative names into full paths under appPath and the SliderBar subdirectory.
 * Callers construct it with the application path, call load() once, and then read the internal
 * fields directly. File extensions, HTML and MSF block tags are copied as strings and version
 * numbers are converted to int. Path fields are complete only after load() returns.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
//appsettings reference or add a config file
internal class appSettings
{
    /// <summary>
    /// This default is kept when DEBUG_MODE is absent or when the configuration has no settings.
    /// </summary>
    internal bool debug_mode = true;
    /// <summary>
    /// Holds a bare file name until load() prefixes it with appPath and the subdirectory; a
    /// configured ERROR_LOG_FILENAME replaces the name, not the prefix.
    /// </summary>
    internal string error_log_filePath = "error_log.txt";
    internal String appPath;
    internal string snapHelpFileName = "snap10.chm";
    internal string standaloneHelpFileName = "SliderControlEditor.chm";
    internal string programName = "Slider Control";
    internal int web_version = 9;
    internal int msf_version = 5;
    internal string web_file_extension = ".htm";
    internal string msf_file_extension = ".msf";
    internal string settings_file_extension = ".sbs";
    internal String style_file_extension = ".sld";
    internal string style_settings_file_extension = ".sbss";
    internal string zip_file_extension = ".zip";

    //tags for slider code in html
    internal string insertStartTag = "<!--SLIDER_CODE_START-->";
    internal string insertEndTag = "<!--SLIDER_CODE_END-->";

    internal string sliderHtmlCommentStart = "<!--SLIDERCOMMENT";
    internal string sliderHtmlCommentEnd = "SLIDERCOMMENT-->";

    //name of javascript file in the SliderBar directory that will contain the functions
    internal string jsFilePath = "js_functions_sbar.txt";
    internal string msf_blockTag_SURVEYPLUS_START = "SURVEYPLUS_START";
    internal string msf_blockTag_SURVEYPLUS_END = "SURVEYPLUS_END";
    internal string msf_blockTag_JAVASCRIPT_START = "JAVA_START";
    internal string msf_blockTag_JAVASCRIPT_END = "JAVA_END";
    internal string web_Cgrid_comment_block_start = "CGRID_COMMENT_BLOCK_START";
    internal string web_Cgrid_comment_block_end = "CGRID_COMMENT_BLOCK_END";
    internal string msf_Cgrid_comment_line = "_CGRID_";


    internal string frameless_snapInit_start = "/***SNAP INIT START***/";
    internal string frameless_snapInit_end = "/***SNAP INIT END***/";
    /// <summary>
    /// A relative fragment with a backslash at each end; load() prepends a backslash and
    /// sliderBarSubDir, which gives \SliderBar\templates\ with the defaults.
    /// </summary>
    internal string stylesDirectory = "\\templates\\";
    /// <summary>
    /// load() sets this to the user's Personal (My Documents) folder, whether or not any settings
    /// exist.
    /// </summary>
    internal string stylesDirectorySavedTo;
    internal string imagesDirectory = "\\images\\";
    /// <summary>
    /// These three folder paths stay null until load() builds them from appPath and
    /// imagesDirectory.
    /// </summary>
    internal string barFolderPath;
    internal string buttonFolderPath;
    internal string ticksFolderPath;
    internal string extract_path = null;


    internal string onlineHelpUrl = "http://www.help-site.example/help/index.htm#";

    //replace app path with this for frameless
    internal string appPathTag = "[APP_PATH]";

    internal string imagesDirTag = "[IMAGES_DIR]";

    //login page containing tag of where we need to write the javascript
    internal string snapOnlineLoginTag = "<!--SnapOnline Login Page-->";
    internal string snapOnlinePreviewTag = "<!--SnapOnline Preview Page-->";

    /// <summary>
    /// The middle segment of every path load() builds; SLIDERBAR_SUBDIRECTORY is read before any
    /// path is composed.
    /// </summary>
    internal string sliderBarSubDir = "SliderBar";

    internal string sol_image_list_start_tag = "/***SLIDER_BAR_IMAGES:";
    internal string sol_image_list_end_tag = "|***/";

    internal int colourise_greyscale_max = 12;

    
    /// <summary>
    /// Leaves appPath null; string concatenation treats null as empty, so the paths load() builds
    /// then start with a backslash instead of a drive or folder.
    /// </summary>
    public appSettings()
        { }
    public appSettings(String appPath)
    {
        this.appPath = appPath;
    }


    /// <summary>
    /// Returns true whenever it completes. A DEBUG_MODE that is not True or False, or a non-numeric
    /// WEB_VERSION, MSF_VERSION or COLOURISE_GREYSCALE_MAX, makes Convert throw FormatException out
    /// of this method. Run it once per instance: the default branches prepend to the field's
    /// current value, so a second call nests the prefix again, e.g.
    /// appPath\SliderBar\appPath\SliderBar\error_log.txt.
    /// </summary>
    internal bool load()
    {
        stylesDirectorySavedTo = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        NameValueCollection settingsCollection = ConfigurationManager.AppSettings;
        // With an empty appSettings section no key is looked up, and the else branch only composes
        // the paths from the defaults.
        if (settingsCollection.Count > 0)
        {
            // This must be read first, because the error log, JavaScript, images and styles paths
            // below all embed sliderBarSubDir.
            if (settingsCollection["SLIDERBAR_SUBDIRECTORY"] != null)
            {
                sliderBarSubDir = settingsCollection["SLIDERBAR_SUBDIRECTORY"];
            }

            if (settingsCollection["DEBUG_MODE"] != null)
            {
                // Convert.ToBoolean accepts True or False in any letter case, ignoring surrounding
                // white space.
                debug_mode = Convert.ToBoolean(settingsCollection["DEBUG_MODE"]);
            }

            if (settingsCollection["ERROR_LOG_FILENAME"] != null)
            {
                // Example: appPath C:\App, sliderBarSubDir SliderBar and ERROR_LOG_FILENAME
                // log.txt give C:\App\SliderBar\log.txt.
                error_log_filePath = (appPath + "\\" + 
                    sliderBarSubDir + "\\" + 
                    settingsCollection["ERROR_LOG_FILENAME"]);
            }
            else
            {
                error_log_filePath = (appPath + "\\" + 
                    sliderBarSubDir + "\\" + 
                    error_log_filePath);
            }



            if (settingsCollection["PROGRAM_NAME"] != null)
            {
                programName = settingsCollection["PROGRAM_NAME"];
            }

            if (settingsCollection["SNAP_HELP_FILENAME"] != null)
            {
                snapHelpFileName = settingsCollection["SNAP_HELP_FILENAME"];
            }

            if (settingsCollection["STANDALONE_HELP_FILENAME"] != null)
            {
                standaloneHelpFileName = settingsCollection["STANDALONE_HELP_FILENAME"];
            }
                
            if (settingsCollection["WEB_VERSION"] != null)
            {
                web_version = Convert.ToInt32(settingsCollection["WEB_VERSION"]);
            }

            if (settingsCollection["MSF_VERSION"] != null)
            {
                msf_version = Convert.ToInt32(settingsCollection["MSF_VERSION"]);
            }

            if (settingsCollection["WEB_FILE_EXTENSION"] != null)
            {
                web_file_extension = settingsCollection["WEB_FILE_EXTENSION"];
            }

            if (settingsCollection["MSF_FILE_EXTENSION"] != null)
            {
                msf_file_extension = settingsCollection["MSF_FILE_EXTENSION"];
            }

            if (settingsCollection["SETTINGS_FILE_EXTENSION"] != null)
            {
                settings_file_extension = settingsCollection["SETTINGS_FILE_EXTENSION"];
            }

            if (settingsCollection["STYLE_SETTINGS_FILE_EXTENSION"] != null)
            {
                style_settings_file_extension = settingsCollection["STYLE_SETTINGS_FILE_EXTENSION"];
            }            
                    
            if (settingsCollection["ZIP_FILE_EXTENSION"] != null)
            {
                zip_file_extension = settingsCollection["ZIP_FILE_EXTENSION"];
            }

            if (settingsCollection["STYLE_FILE_EXTENSION"] != null)
            {
                style_file_extension = settingsCollection["STYLE_FILE_EXTENSION"];
            }

            if (settingsCollection["JAVASCRIPT_FILENAME"] != null)
            {
                // Resolved the same way as the error log; the default name gives
                // appPath\SliderBar\js_functions_sbar.txt.
                jsFilePath = (appPath + "\\" + 
                    sliderBarSubDir + "\\" +
                    settingsCollection["JAVASCRIPT_FILENAME"]);
            }
            else
            {
                jsFilePath = (appPath + "\\" + 
                    sliderBarSubDir + "\\" +
                    jsFilePath);
            }

            if (settingsCollection["MSF_BLOCKTAG__SURVEYPLUS_START"] != null)
            {
                msf_blockTag_SURVEYPLUS_START = settingsCollection["MSF_BLOCKTAG__SURVEYPLUS_START"];
            }
            if (settingsCollection["MSF_BLOCKTAG__SURVEYPLUS_END"] != null)
            {
                msf_blockTag_SURVEYPLUS_END = settingsCollection["MSF_BLOCKTAG__SURVEYPLUS_END"];
            }
            if (settingsCollection["MSF_BLOCKTAG__JAVASCRIPT_START"] != null)
            {
                msf_blockTag_JAVASCRIPT_START = settingsCollection["MSF_BLOCKTAG__JAVASCRIPT_START"];
            }
            if (settingsCollection["MSF_BLOCKTAG__JAVASCRIPT_END"] != null)
            {
                msf_blockTag_JAVASCRIPT_END = settingsCollection["MSF_BLOCKTAG__JAVASCRIPT_END"];
            }
            if (settingsCollection["WEB_CGRID_COMMENT_BLOCK_START"] != null)
            {
                web_Cgrid_comment_block_start = settingsCollection["WEB_CGRID_COMMENT_BLOCK_START"];
            }
            if (settingsCollection["WEB_CGRID_COMMENT_BLOCK_END"] != null)
            {
                web_Cgrid_comment_block_end = settingsCollection["WEB_CGRID_COMMENT_BLOCK_END"];
            }
            if (settingsCollection["MSF_CGRID_COMMENT_LINE"] != null)
            {
                msf_Cgrid_comment_line = settingsCollection["MSF_CGRID_COMMENT_LINE"];
            }
            

            if (settingsCollection["FRAMELESS_SNAPINIT_START"] != null)
            {
                frameless_snapInit_start = settingsCollection["FRAMELESS_SNAPINIT_START"];
            }
            if (settingsCollection["FRAMELESS_SNAPINIT_END"] != null)
            {
                frameless_snapInit_end = settingsCollection["FRAMELESS_SNAPINIT_END"];
            }
            if (settingsCollection["IMAGES_SUBDIRECTORY"] != null)
            {
                // The configured value is appended straight after sliderBarSubDir with no
                // separator, so it needs its own leading and trailing backslash; an
                // IMAGES_SUBDIRECTORY of \img\ gives \SliderBar\img\.
                imagesDirectory = "\\"+
                    sliderBarSubDir +
                    settingsCollection["IMAGES_SUBDIRECTORY"];
            }
            else
            {
                imagesDirectory = "\\"+
                    sliderBarSubDir +
                    imagesDirectory;
            }
            if (settingsCollection["STYLES_SUBDIRECTORY"] != null)
            {
                // Same rule as for IMAGES_SUBDIRECTORY: no separator is inserted before or after
                // the configured value.
                stylesDirectory = "\\"+
                    sliderBarSubDir +
                    settingsCollection["STYLES_SUBDIRECTORY"];
                    
            }
            else
            {
                stylesDirectory = "\\"+
                    sliderBarSubDir +
                    stylesDirectory;
            }

            if (settingsCollection["APPLICATION_PATH_TAG"] != null)
            {
                appPathTag = settingsCollection["APPLICATION_PATH_TAG"];
            }

            if (settingsCollection["IMAGES_DIR_TAG"] != null)
            {
                imagesDirTag = settingsCollection["IMAGES_DIR_TAG"];
            }

            if (settingsCollection["SOL_IMAGE_LIST_START"] != null)
            {
                sol_image_list_start_tag = settingsCollection["SOL_IMAGE_LIST_START"];
            }

            if (settingsCollection["SOL_IMAGE_LIST_END"] != null)
            {
                sol_image_list_end_tag = settingsCollection["SOL_IMAGE_LIST_END"];
            }

            if (settingsCollection["COLOURISE_GREYSCALE_MAX"] != null)
            {
                colourise_greyscale_max = Convert.ToInt32(settingsCollection["COLOURISE_GREYSCALE_MAX"]);
            }


        }
        else //Set default values
        {
            // Applies the same composition as the per-key else branches above, for when the
            // configuration has no settings at all.
            error_log_filePath = appPath + "\\" + sliderBarSubDir + "\\" + error_log_filePath;
            jsFilePath = appPath +"\\" + sliderBarSubDir + "\\" + jsFilePath;

            imagesDirectory = "\\" + sliderBarSubDir + imagesDirectory;
            stylesDirectory = "\\" + sliderBarSubDir + stylesDirectory;
        }

        // By default imagesDirectory ends with a backslash, so appPath C:\App yields
        // C:\App\SliderBar\images\Bars. If the configured images folder has no trailing backslash,
        // its last segment runs straight into Bars.
        barFolderPath = appPath + imagesDirectory + "Bars";
        buttonFolderPath = appPath + imagesDirectory + "Sliders";
        ticksFolderPath = appPath + imagesDirectory + "Scale_markers";

        return true;

    }

}
