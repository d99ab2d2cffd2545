/* Stand-in for AutoCAD's accore.dll, built as libaccore.so (Mono finds it for DllImport("accore.dll")
   beside the assembly): acedCommandS, the command-line entry that the plug-in declares as a P/Invoke.
   It gathers the RTSTR arguments up to RTNONE and hands them to the host's command line, which the
   host registered at start with acedStandInSetCommandLine (see AcCore.cs). */
#include <stdarg.h>

#define RTNONE 5000
#define RTSTR 5005
#define RTERROR (-5001)
#define MAX_TOKENS 64

typedef int (*command_line)(int count, const void **tokens);
static command_line host;

void acedStandInSetCommandLine(command_line f) { host = f; }

/* The strings are UTF-16 (the declarations use CharSet.Unicode, as on Windows); the host reads them. */
int acedCommandS(int rtype, ...)
{
    const void *tokens[MAX_TOKENS];
    int n = 0;
    va_list ap;
    va_start(ap, rtype);
    while (rtype != RTNONE)
    {
        if (rtype != RTSTR || n == MAX_TOKENS) { va_end(ap); return RTERROR; }
        tokens[n++] = va_arg(ap, const void *);
        rtype = va_arg(ap, int);
    }
    va_end(ap);
    return host ? host(n, tokens) : RTERROR;
}
