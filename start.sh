#!/usr/bin/env bash
# Starts the stand-ins (radio, update site, printer) and then the program.
#   ./start.sh [MODEL]    model of the radio stand-in: FT-991 (default), FTDX3000, FTDX1200, FTDX5000, FT-891
set -euo pipefail
cd "$(dirname "$0")"
. stubs/setup.sh
dotnet build src/FTRestore.csproj -nologo -v q
model="${1:-FT-991}"
run="$(mktemp -d)"
trap 'kill $(jobs -p) 2>/dev/null' EXIT
socat pty,raw,echo=0,link="$run/radio" pty,raw,echo=0,link="$run/port" &
for i in $(seq 50); do [ -e "$run/port" ] && break; sleep 0.1; done
python3 stubs/radio/radio.py "$run/radio" "$model" > "$run/radio.log" &
python3 -m http.server --bind 127.0.0.1 8731 --directory stubs/update-site > "$run/update-site.log" 2>&1 &
echo "Radio stand-in ($model): type $run/port as the port in File > New or Open; it logs to $run/radio.log"
echo "Update site stand-in: http://127.0.0.1:8731/version.txt, from stubs/update-site/version.txt"
echo "Printer stand-in: PDF (cups-pdf); printed pages land in $HOME/PDF/"
LD_PRELOAD="$PWD/stubs/radio/bin/ptyshim.so" mono src/bin/Debug/net48/FTRestore.exe
