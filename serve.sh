#!/bin/bash
# Builds the site, then serves it on http://127.0.0.1:8080/ until stopped.
cd "$(dirname "$0")" && dotnet build src/MvcWriter || exit 1
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:src/MvcWriter /socket=tcp:127.0.0.1:9000 & mono=$!
nginx -c "$PWD/nginx.conf" & web=$!
trap 'kill $mono $web' EXIT
trap 'exit 0' INT TERM
wait
