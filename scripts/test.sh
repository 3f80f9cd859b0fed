#!/usr/bin/env bash
# Installs and starts what the tests need, then builds and runs them against a new test database.
set -euo pipefail
cd "$(dirname "$0")/.."
source scripts/setup.sh
$SUDO mariadb -e "DROP DATABASE IF EXISTS formsystem_test; DROP DATABASE IF EXISTS formsystem_test_remote"
xvfb-run -a dotnet test FormSystem.sln "$@"
