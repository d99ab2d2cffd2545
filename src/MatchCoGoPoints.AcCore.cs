using System.Runtime.InteropServices;

namespace BelriRio
{
    public partial class MatchCoGoPoints
    {
        // Result-type codes of AutoCAD's result buffers (adscodes.h): each argument of
        // acedCommandS is led by its type, and RTNONE ends the list.
        private const int RTNONE = 5000;
        private const int RTSTR = 5005;

        /// <summary>
        /// AutoCAD's command-line entry (accore.dll): runs a command with its options, as in
        /// acedCommandS(RTSTR, "_.zoom", RTSTR, "_e", RTNONE).
        /// </summary>
        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "acedCommandS")]
        private static extern int acedCommandS(int rtype1, string command, int rtype2, string option, int rtnone);
    }
}
