#!/usr/bin/env bash
# Builds the app, starts the replacement lesson service, then the phone's launcher with the app's
# requests sent to the service through http_proxy; the service stops when the launcher ends.
# The device keeps its data (settings, database, downloads) in .device/.
set -e
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build stubs/LessonService -nologo -v q
dotnet build stubs/Launcher -nologo -v q
dotnet stubs/LessonService/bin/Debug/net10.0/LessonService.dll 127.0.0.1 "$port" &
service=$!
trap 'kill $service' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
mkdir -p .device
HOME="$PWD/.device" http_proxy="http://127.0.0.1:$port" dotnet stubs/Launcher/bin/Debug/net10.0/Launcher.dll
