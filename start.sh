#!/usr/bin/env bash
# Serves the site on http://127.0.0.1:8080 until stopped: nginx in front of Mono's FastCGI server.
set -e
cd "$(dirname "$0")"
[ -f src/App_Data/legal.db ] || sqlite3 src/App_Data/legal.db < src/App_Data/legal.sql
mkdir -p run
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 & fcgi=$!
nginx -p "$PWD" -c nginx.conf & ngx=$!
trap 'kill $fcgi $ngx 2>/dev/null' EXIT
trap exit INT TERM
wait
