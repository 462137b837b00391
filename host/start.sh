#!/usr/bin/env bash
# Serves the site on 127.0.0.1: nginx in front of Debian's fastcgi-mono-server4.
# Usage: host/start.sh [PORT [SITE_DIR]]   (PORT 8080, SITE_DIR web/; FCGI_PORT defaults to PORT+1)
# Stops both servers when it ends.
set -eu
here=$(cd "$(dirname "$0")/.." && pwd)
port=${1:-8080}
fcgi=${FCGI_PORT:-$((port + 1))}
site=$(cd "${2:-$here/web}" && pwd)
[ -f "$site/bin/InformationInquiringSystem.dll" ] || dotnet build "$here/InformationInquiringSystem.csproj"
run=$(mktemp -d)
sed -e "s#@PORT@#$port#g" -e "s#@FCGI@#$fcgi#g" -e "s#@RUN@#$run#g" -e "s#@SITE@#$site#g" \
  "$here/host/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fcgi" > "$run/mono.log" 2>&1 &
mono_pid=$!
nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" &
nginx_pid=$!
trap 'kill $nginx_pid $mono_pid 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "serving $site on http://127.0.0.1:$port/"
wait -n
