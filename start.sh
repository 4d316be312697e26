#!/bin/sh
# Builds the program and starts it under Mono (inside xvfb-run when no display is set).
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -v q -nologo
export MONO_IOMAP=all
# The machine registry (the install folder key the start sets) in the program folder: no root needed.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$PWD/bin/Debug/registry}"
if [ -n "$DISPLAY" ]; then exec mono bin/Debug/Apl.exe "$@"; else exec xvfb-run -a mono bin/Debug/Apl.exe "$@"; fi
