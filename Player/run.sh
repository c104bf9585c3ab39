#!/usr/bin/env bash
# Starts the game against the server stand-in: builds Player and GameServer, runs GameServer on
# 127.0.0.1 (HTTP on $PORT, default 18080; entry and gate on the next two ports), points
# http_proxy at it, runs Player with the given options and stops the server afterwards.
# WWW=DIR serves DIR instead of stubs/GameServer/www.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${PORT:-18080}
dotnet build -nologo -v q Player/Player.csproj >/dev/null
dotnet build -nologo -v q stubs/GameServer/GameServer.csproj >/dev/null
log=$(mktemp)
mono stubs/GameServer/bin/Debug/net48/GameServer.exe --http-port "$port" --entry-port $((port + 1)) --gate-port $((port + 2)) ${WWW:+--www "$WWW"} >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q "GameServer on" "$log" && break; sleep 0.1; done
head -1 "$log"
http_proxy=http://127.0.0.1:$port mono Player/bin/Debug/net48/Player.exe "$@"
