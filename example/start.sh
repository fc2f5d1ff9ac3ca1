#!/usr/bin/env bash
# Starts the licence-server stand-in on this machine, runs the example against it, and stops it.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${1:-5180}
dotnet build stubs/LicenseServer -v q -nologo
dotnet build example -v q -nologo
dotnet stubs/LicenseServer/bin/Debug/net10.0/LicenseServer.dll 127.0.0.1 "$port" &
server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll "http://127.0.0.1:$port/" "${2:-$(mktemp -d)}"
