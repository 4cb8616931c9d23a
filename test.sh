#!/usr/bin/env bash
# Builds everything and runs all the tests under Xvfb; the User32 stand-in is found through LD_LIBRARY_PATH.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libUser32.so stubs/User32.c
export LD_LIBRARY_PATH="$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
dotnet build examples/PageText/PageText.csproj
xvfb-run -a -s "-screen 0 800x600x24" dotnet test tests/Tests.csproj
