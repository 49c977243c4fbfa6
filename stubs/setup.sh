# Sourced by test.sh and start.sh: installs the Debian packages that are missing, builds the
# pseudo-terminal shim of the radio stand-in and the stand-in installer, and starts the printer.
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
command -v socat >/dev/null || need+=(socat)
command -v python3 >/dev/null || need+=(python3)
command -v gcc >/dev/null || need+=(gcc)
command -v cupsd >/dev/null || need+=(cups)
[ -e /usr/lib/cups/backend/cups-pdf ] || need+=(printer-driver-cups-pdf)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
mkdir -p stubs/radio/bin stubs/update-site/bin
gcc -shared -fPIC -O2 -o stubs/radio/bin/ptyshim.so stubs/radio/ptyshim.c -ldl
mcs -nologo -out:stubs/update-site/bin/FTRestoreSetup.exe stubs/update-site/Setup.cs
stubs/printer/start-printer.sh
