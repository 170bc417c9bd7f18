#!/bin/bash
# Builds and starts the stand-in server (stubs/QuoteServer, in the background, on Hong Kong time) and the client under
# Mono (in Xvfb when there is no display); the server is stopped when the client exits.
cd "$(dirname "$0")" || exit 1
dotnet build Zalrilia.slnx -nologo -v q || exit 1
export MONO_IOMAP=all
cd bin/Debug || exit 1
TZ=Asia/Hong_Kong mono QuoteServer.exe > QuoteServer.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
if [ -z "$DISPLAY" ]; then
   xvfb-run -a mono Zalrilia.Apis.exe "$@"
else
   mono Zalrilia.Apis.exe "$@"
fi
