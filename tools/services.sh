#!/usr/bin/env bash
# Starts what the site and the tests need on this machine when it is not running:
# MariaDB, with the schema of Persistence/TimeManager.sql, and the mail server
# (aiosmtpd on localhost:2525 with STARTTLS) storing what it receives in the maildir
# /var/lib/timemanager/mail. Its certificate for localhost is made once and trusted by Mono.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
state=/var/lib/timemanager
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
mysql < "$root/Persistence/TimeManager.sql"

mkdir -p "$state/mail/tmp" "$state/mail/new" "$state/mail/cur"
if [ ! -f "$state/localhost.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -addext subjectAltName=DNS:localhost -keyout "$state/localhost.key" -out "$state/localhost.crt" 2>/dev/null
fi
if ! cmp -s "$state/localhost.crt" /usr/local/share/ca-certificates/timemanager-localhost.crt; then
  cp "$state/localhost.crt" /usr/local/share/ca-certificates/timemanager-localhost.crt
  update-ca-certificates >/dev/null 2>&1
fi
if ! pgrep -f "aiosmtpd.*localhost:2525" >/dev/null; then
  OPENSSL_CONF="$root/tools/openssl-tls1.cnf" nohup /usr/bin/python3 -m aiosmtpd -n -l localhost:2525 \
    --tlscert "$state/localhost.crt" --tlskey "$state/localhost.key" \
    -c aiosmtpd.handlers.Mailbox "$state/mail" >/tmp/timemanager-mail.log 2>&1 &
  for i in $(seq 1 20); do
    (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && break
    sleep 0.5
  done
fi
