#!/usr/bin/env bash
# Drives the site running on http://127.0.0.1:8080 with curl, one cookie jar a visitor.
cd "$(dirname "$0")/.."
B=http://127.0.0.1:8080 J=$(mktemp -d) pass=0 fail=0
go() { local j=$1 p=$2; shift 2; curl -s -b $J/$j -c $J/$j -o $J/body -w '%{http_code} %{redirect_url}' "$@" "$B$p"; }
has() { grep -q "$1" $J/body; }
t() { if eval "$2"; then pass=$((pass+1)); echo "ok - $1"; else fail=$((fail+1)); echo "FAIL - $1"; fi; }
pages() { for p in / /Home/index1 /Home/about /Home/contacts /Home/practice /Home/sent; do [ "$(go v $p)" = "200 " ] && has '<h1>' || return 1; done; }

t "public pages answer with their heading" pages
t "Web API route registered at start" '[[ $(go v /api/values) == 404* ]] && has "\"Message\""'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
