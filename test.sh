#!/usr/bin/env bash
# Starts the site (start.sh) on a fresh database, with Xvfb for the message boxes and xdotool closing each one,
# runs the tests, then stops all that it started, whatever their result.
cd "$(dirname "$0")"
export DISPLAY=:97 DB=$(mktemp -u --suffix .db)
Xvfb $DISPLAY & xvfb=$!
(while sleep 1; do xdotool key Return; done 2>/dev/null) & closer=$!
./start.sh & site=$!
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/Page && break; sleep 1; done
dotnet test tests; rc=$?
kill $site $xvfb $closer; rm -f $DB
exit $rc
