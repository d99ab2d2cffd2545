#!/bin/sh
# Starts AutoCAD's stand-in with the plug-in and an optional drawing file: ./acad.sh [drawing]
# (build first: dotnet build tests/BelriRio.Tests)
here="$(cd "$(dirname "$0")" && pwd)"
export PATH="$here/stubs/bin:$PATH" MONO_IOMAP=all
export ACAD_CONTENT="$here/content" ACAD_PDF_READER="$here/stubs/bin/AcroRd32.exe"
exec mono "$here/src/bin/Debug/net48/Acad.exe" "$here/src/bin/Debug/net48/BelriRio.dll" "$@"
