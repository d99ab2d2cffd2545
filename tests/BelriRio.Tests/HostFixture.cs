using System;
using System.IO;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace BelriRio.Tests
{
    /// <summary>
    /// Starts the plug-in in the host stand-in once, as acad.sh does: the content folder and a PDF
    /// reader are registered, the plug-in is loaded, and each test opens its own drawing.
    /// </summary>
    public class HostFixture
    {
        public static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        public static readonly string RepoDir = FindRepo();
        public static readonly string ReaderLog = Path.Combine(Path.GetTempPath(), "belririo-reader-" + Guid.NewGuid().ToString("N") + ".log");

        static string FindRepo()
        {
            var d = new DirectoryInfo(DataDir);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "acad.sh"))) d = d.Parent;
            return d.FullName;
        }

        public HostFixture()
        {
            Environment.SetEnvironmentVariable("READER_LOG", ReaderLog);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(RepoDir, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Host.RegisterInstall(Path.Combine(RepoDir, "content"), Path.Combine(DataDir, "reader.exe"));
            Application.DocumentManager.Open(null);
            Host.LoadPlugin(typeof(BelriRio.Menu).Assembly);
        }

        /// <summary>Opens a copy of a test drawing, so the test may change and save it.</summary>
        public static string OpenCopy(string name)
        {
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "-" + name);
            File.Copy(Path.Combine(DataDir, name), copy);
            Application.DocumentManager.Open(copy);
            return copy;
        }

        /// <summary>Opens a copy of a test drawing, its text changed by edit, in a folder of its own; returns the copy's name.</summary>
        public static string OpenEdited(string name, Func<string, string> edit)
        {
            string copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), name);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, edit(File.ReadAllText(Path.Combine(DataDir, name))));
            Application.DocumentManager.Open(copy);
            return copy;
        }

        /// <summary>Runs typed lines (a command and its answers) and returns what the command line printed.</summary>
        public static string Run(params string[] lines)
        {
            var output = new StringWriter();
            var old = HostConsole.Out;
            HostConsole.Out = output;
            try
            {
                HostConsole.ClearQueue();
                foreach (var l in lines) HostConsole.Queue(l);
                while (HostConsole.QueuedCount > 0) Host.Execute(HostConsole.ReadLine());
            }
            finally { HostConsole.Out = old; }
            return output.ToString();
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }
}
