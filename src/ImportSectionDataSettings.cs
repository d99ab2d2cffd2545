using BelriRio.Properties;

namespace BelriRio
{
    /// <summary>
    /// The folders the section data import writes to: the point file goes in PointFilePath, the
    /// log in LogFilePath. Both are user settings, set in the "Set up" dialog (ImportSetUpDlg) and
    /// saved with the other settings when the plug-in unloads. Until set, both are the user's
    /// temporary folder. Callers append "\" and a file name, so no path ends with a separator.
    /// </summary>
    public static class ImportSectionDataSettings
    {
        public static string PointFilePath
        {
            get { return OrDefault(Settings.Default.ImportSectionDataPointFilePath); }
            set { Settings.Default.ImportSectionDataPointFilePath = value; }
        }

        public static string LogFilePath
        {
            get { return OrDefault(Settings.Default.ImportSectionDataLogFilePath); }
            set { Settings.Default.ImportSectionDataLogFilePath = value; }
        }

        private static string OrDefault(string path)
        {
            if (string.IsNullOrEmpty(path))
                path = System.IO.Path.GetTempPath();
            return path.TrimEnd('\\', '/');
        }
    }
}
