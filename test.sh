#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests on a clean checkout and runs all tests,
# installing the Debian packages that are missing.
set -euo pipefail
cd "$(dirname "$0")"
. stubs/setup.sh
dotnet build tests/FTRestore.Tests.csproj -c Release -nologo -v q
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export HOME="$(mktemp -d)"
xvfb-run -a env LD_PRELOAD="$PWD/stubs/radio/bin/ptyshim.so" \
  mono "$runner" tests/bin/Release/net48/FTRestore.Tests.dll -parallel none -noshadow
