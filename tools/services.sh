#!/usr/bin/env bash
# Starts what the site and the tests need on this machine when it is not running:
# MariaDB, with the schema of 003_Persistence/src/TimeManager.sql.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
mysql < "$root/003_Persistence/src/TimeManager.sql"
