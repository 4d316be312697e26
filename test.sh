#!/bin/sh
# Builds every part that is in the build (All.slnx) and runs its test assemblies under Mono.
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -v q -nologo
export MONO_IOMAP=all
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
TESTS=$(sed -n 's|.*Path="tests/\([^/]*\)/.*|bin/Debug/\1.dll|p' All.slnx)
run() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi; }
run mono "$RUNNER" $TESTS -noappdomain -parallel none
