#!/usr/bin/env bash
# Builds the site, starts MariaDB, fastcgi-mono-server4 on the web root and nginx on
# http://127.0.0.1:8080/ when they are not running, and waits for the home page.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
dotnet build TimeManager.slnx -nologo -v quiet
tools/services.sh
if ! pgrep -f "fastcgi-mono-server4.exe.*$root/Presentation" >/dev/null; then
  nohup fastcgi-mono-server4 /applications=/:"$root/Presentation" /socket=tcp:127.0.0.1:9000 \
    >/tmp/timemanager-fastcgi.log 2>&1 &
fi
if [ -f /tmp/timemanager-nginx.pid ] && kill -0 "$(cat /tmp/timemanager-nginx.pid)" 2>/dev/null; then
  nginx -p "$root/" -c tools/nginx.conf -s reload
else
  nginx -p "$root/" -c tools/nginx.conf
fi
for i in $(seq 1 120); do
  if curl -sf -o /dev/null http://127.0.0.1:8080/Home.aspx; then
    echo "Time Manager is at http://127.0.0.1:8080/Home.aspx"
    exit 0
  fi
  sleep 1
done
echo "The site did not answer; see /tmp/timemanager-fastcgi.log" >&2
exit 1
