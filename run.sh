#!/bin/bash
# ./run.sh builds the site and serves it on http://127.0.0.1:8080/; ./run.sh test runs the tests against it.
set -e
cd "$(dirname "$0")"
site=$PWD/src/School_Management
dotnet build -v q -nologo "$site"
[ -f "$site/App_Data/School.db" ] || sqlite3 "$site/App_Data/School.db" < "$site/App_Data/schema.sql"
mkdir -p /tmp/school_nginx/tmp
trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:$site/ /socket=tcp:127.0.0.1:9000 &
nginx -c "$PWD/nginx.conf" -p /tmp/school_nginx/ &
[ "$1" = test ] || { wait; exit; }
for i in {1..60}; do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
SCHOOL_DB=$site/App_Data/School.db dotnet test tests
