#!/usr/bin/env bash
# Installs what is missing (Debian's mono-complete, xvfb, mariadb-server), starts MariaDB on this
# machine, creates the login that the App.config files name and the MES stand-in's database
# (stubs/MES.sql). Sourced by test.sh and example.sh.
set -euo pipefail
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
[ -x /usr/sbin/mariadbd ] || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq "${need[@]}" >/dev/null
fi
$SUDO mariadb-admin ping >/dev/null 2>&1 || $SUDO service mariadb start >/dev/null
for i in $(seq 1 30); do $SUDO mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
$SUDO mariadb <<'SQL'
CREATE USER IF NOT EXISTS 'formsystem'@'localhost' IDENTIFIED BY 'formsystem';
CREATE USER IF NOT EXISTS 'formsystem'@'127.0.0.1' IDENTIFIED BY 'formsystem';
GRANT ALL PRIVILEGES ON *.* TO 'formsystem'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'formsystem'@'127.0.0.1';
SQL
# The MES stand-in: its interface tables in a database of their own.
$SUDO mariadb -e "CREATE DATABASE IF NOT EXISTS formsystem_mes CHARACTER SET utf8mb4"
$SUDO mariadb formsystem_mes < "$(dirname "${BASH_SOURCE[0]}")/../stubs/MES.sql"
export MONO_IOMAP=all
