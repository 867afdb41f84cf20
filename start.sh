#!/usr/bin/env bash
# Builds and starts the game through the start program in stubs/Start, which plays Android's part.
# Where no DISPLAY is set it runs under Xvfb; where there is no sound device, OpenAL's null output serves.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Start/Start.csproj -v quiet -nologo
[ -e /dev/snd ] || export ALSOFT_DRIVERS=null
if [ -n "${DISPLAY:-}" ]; then
  exec dotnet stubs/Start/bin/Debug/net10.0/Start.dll
else
  exec xvfb-run -a -s "-screen 0 1024x552x24" dotnet stubs/Start/bin/Debug/net10.0/Start.dll
fi
