/*
 * Saves a copy of basic.dwg, opens it again and checks that LIST prints exactly what it printed
 * before, including the known MARK insert.
 */
using System.IO;
using Xunit;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class DrawingFileTests
    {
        [Fact]
        public void SavedDrawingReadsBackTheSame()
        {
            HostFixture.OpenCopy("basic.dwg");
            string before = HostFixture.Run("LIST");
            Assert.Contains("10B INSERT layer=ROADS name=MARK position=40,40,0 scale=2", before);
            string saved = Path.GetTempFileName();
            HostFixture.Run("SAVE " + saved, "OPEN " + saved);
            Assert.Equal(before, HostFixture.Run("LIST"));
        }
    }
}
