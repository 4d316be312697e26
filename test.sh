#!/bin/sh
# Builds every part that is in the build (All.slnx) and runs all test assemblies under Mono.
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -v q -nologo
export MONO_IOMAP=all
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi; }
run mono "$RUNNER" bin/Debug/*.Tests.dll -noshadow
