#!/bin/sh
# Builds every part that is in the build (All.slnx) and runs its test assemblies under Mono,
# each in a process of its own (the parts keep process-wide state such as GSys's statics).
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -v q -nologo
export MONO_IOMAP=all
# The machine registry (the install folder key the start sets) in the program folder: no root needed.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$PWD/bin/Debug/registry}"
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi; }
failed=""
for t in $(sed -n 's|.*Path="tests/\([^/]*\)/.*|\1|p' All.slnx); do
  run timeout 600 mono "$RUNNER" "bin/Debug/$t.dll" -noappdomain -parallel none $XUNIT_ARGS || failed="$failed $t"
done
[ -z "$failed" ] || { echo "FAILED:$failed"; exit 1; }
