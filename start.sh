#!/bin/bash
# Builds and starts the client under Mono (in Xvfb when there is no display).
cd "$(dirname "$0")" || exit 1
dotnet build Zalrilia.slnx -nologo -v q || exit 1
export MONO_IOMAP=all
cd bin/Debug || exit 1
if [ -z "$DISPLAY" ]; then
   exec xvfb-run -a mono Zalrilia.Apis.exe "$@"
fi
exec mono Zalrilia.Apis.exe "$@"
