#!/bin/bash
# Builds, loads a fresh database, starts the site, runs the tests and stops what it started.
cd "$(dirname "$0")"
mysqladmin ping >/dev/null 2>&1 || started_db=1
[ -n "$started_db" ] && service mariadb start
mysql -e 'DROP DATABASE IF EXISTS pharmacy'
./start.sh && dotnet test tests --nologo
rc=$?
./stop.sh
[ -n "$started_db" ] && service mariadb stop
exit $rc
