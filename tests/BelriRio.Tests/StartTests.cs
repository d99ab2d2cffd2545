/*
 * Checks the plugin's start-up in the host: both application objects are loaded, the static
 * references and content path are set, and the help command is registered and listed in MENU
 * output. Running that command makes the PDF reader log a launch at page one of the help file.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD;
using Xunit;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class StartTests
    {
        [Fact]
        public void LoadingThePluginInitialisesBothApplicationsAndRegistersCommandsAndMenu()
        {
            Assert.Contains(Host.Applications, a => a is ApplicationEntryPoint);
            Assert.Contains(Host.Applications, a => a is C13NApplication);
            Assert.NotNull(C13NApplication.AcadXApplication);
            Assert.NotNull(C13NApplication.AeccXDocument);
            Assert.EndsWith("Countrification VBA" + Path.DirectorySeparatorChar, C13NApplication.Preferences.ContentPath.Replace('\\', Path.DirectorySeparatorChar));
            Assert.True(Host.Commands.ContainsKey("CHNOPENHELPDOCUMENT"));
            string menu = HostFixture.Run("MENU");
            Assert.Contains("BelriRio", menu);
            Assert.Contains("1. Open Help Document  [_CHNOPENHELPDOCUMENT]", menu);
        }

        [Fact]
        public void HelpCommandOpensTheHelpPdfAtPageOne()
        {
            HostFixture.Run("CHNOPENHELPDOCUMENT");
            // Polls up to 50 times, 100 ms apart (5 s in all), for the reader's log, since the
            // reader may write it only after the command returns.
            for (int i = 0; i < 50 && !File.Exists(HostFixture.ReaderLog); i++) Thread.Sleep(100);
            // The last line is the most recent launch, so entries left in the log by earlier runs
            // don't matter.
            string line = File.ReadAllLines(HostFixture.ReaderLog).Last();
            Assert.StartsWith("/A page=1 ", line);
            string pdf = line.Substring("/A page=1 ".Length).Replace('\\', '/');
            Assert.EndsWith("Countrification VBA/BelriRio Help.pdf", pdf);
            Assert.True(File.Exists(pdf));
        }
    }
}
