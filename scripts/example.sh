#!/usr/bin/env bash
# Installs and starts what the example needs, then builds and runs it.
set -euo pipefail
cd "$(dirname "$0")/.."
source scripts/setup.sh
dotnet build examples/FormSystemExample -v q -nologo > /tmp/formsystem-example-build.log || { cat /tmp/formsystem-example-build.log; exit 1; }
xvfb-run -a mono examples/FormSystemExample/bin/Debug/net48/FormSystemExample.exe
