// Stand-in for AutoCAD's command-line entry acedCommandS (accore.dll): native/accore.c, built as
// libaccore.so beside Acad.exe, takes the plug-in's P/Invoke call and hands the command and its
// options to the host's command line here. Also AutoCAD's progress meter.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD
{
    static class AcCore
    {
        const int RTNORM = 5100;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate int CommandLine(int count, IntPtr tokens);
        static readonly CommandLine entry = Run;

        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void acedStandInSetCommandLine(CommandLine commandLine);

        /// <summary>Makes acedCommandS run its commands on the host's command line.</summary>
        internal static void Register() { acedStandInSetCommandLine(entry); }

        /// <summary>Runs the command with its options as one typed line (a view command such as ZOOM changes nothing).</summary>
        static int Run(int count, IntPtr tokens)
        {
            var words = Enumerable.Range(0, count).Select(i => Marshal.PtrToStringUni(Marshal.ReadIntPtr(tokens, i * IntPtr.Size)));
            Host.Execute(string.Join(" ", words));
            return RTNORM;
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>AutoCAD's status-bar progress meter; the host prints its label when it starts.</summary>
    public class ProgressMeter : DisposableWrapper
    {
        int limit = 100, position;
        public void SetLimit(int max) { limit = max; }
        public void Start(string displayString) { position = 0; HostConsole.WriteLine(displayString + "..."); }
        public void MeterProgress() { if (position < limit) position++; }
        public void Stop() { }
    }
}
