using System;
using System.IO;
using BelriRio.Properties;

namespace BelriRio
{
    /// <summary>
    /// The user settings that the HTML reports print under their title: who the report is for and
    /// who prepared it (by default the user logged on).
    /// </summary>
    public static class C13NReportSettings
    {
        public static string Client { get; set; } = "";

        public static string Preparer { get; set; } = Environment.UserName;

        /// <summary>
        /// Writes the client and the preparer, one line each, into the open report.
        /// </summary>
        public static void WriteUserSetting(StreamWriter writer)
        {
            writer.WriteLine(Resources.str_ReportSetting_Client + ": " + Client + "<br/>");
            writer.WriteLine(Resources.str_ReportSetting_Preparer + ": " + Preparer + "<br/>");
        }
    }
}
