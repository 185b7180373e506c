#!/usr/bin/env bash
# Builds the site and starts it at http://127.0.0.1:8080/ until stopped: the SQL Server stand-in (stubs/SqlServer) on
# the port that Web.config names and the database file DB, then fastcgi-mono-server4 behind nginx (host/nginx.conf),
# which stand in for IIS Express. Message boxes open on $DISPLAY.
set -e
cd "$(dirname "$0")"
site=$PWD/src/WebMarketing
DB=${DB:-$site/App_Data/WebMarketing.db}
dotnet build -nologo -v q src/WebMarketing
dotnet build -nologo -v q -o stubs/SqlServer/bin/out stubs/SqlServer
trap 'kill $(jobs -p) 2>/dev/null' EXIT
port=$(grep -o '127.0.0.1,[0-9]*' $site/Web.config | cut -d, -f2)
dotnet stubs/SqlServer/bin/out/SqlServer.dll "$DB" $port $site/App_Data/Schema.sql &
fastcgi-mono-server4 /applications=/:$site /socket=tcp:127.0.0.1:9000 &
nginx -c $PWD/host/nginx.conf &
wait -n
