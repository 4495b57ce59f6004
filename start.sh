#!/usr/bin/env bash
# Starts it all: MariaDB with the schema and the sample data (database.sh), the gateway stand-in on
# port 18650 with its data in gateway-data/, then the console program with the sample installations
# ini and all clients. The console runs one SendingTimeout and stops (the named mutex it waits on
# has no owner here); then what the stand-in received is shown.
set -euo pipefail
cd "$(dirname "$0")"
bash database.sh
dotnet build SmartClient.sln -v q -nologo
if ! pgrep -f GatewayServer.exe >/dev/null; then
  (mono stubs/GatewayServer/bin/Debug/net48/GatewayServer.exe 18650 gateway-data >gateway-data.out 2>&1 &)
  sleep 2
fi
cd VelroVik.Dorranix.SmartClientConsole/bin/Debug/net48
mono VelroVik.Dorranix.SmartClientConsole.exe Installations.ini ALL || true
cd - >/dev/null
echo "== gateway-data/received.log"
cat gateway-data/received.log
