#!/usr/bin/env bash
# Builds the site, creates its database from src/App_Data/schema.sql when missing, and serves
# src/ on http://127.0.0.1:$PORT (8080 by default) through nginx and fastcgi-mono-server4
# (which listens on 127.0.0.1:$FASTCGI_PORT, PORT+1 by default) until stopped.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1))}
site=$(pwd)/src
dotnet build src -nologo -v q
[ -f src/App_Data/EvreTix.db ] || sqlite3 src/App_Data/EvreTix.db < src/App_Data/schema.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $site;
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
fastcgi=$!
nginx -p "$run" -c "$run/nginx.conf" -e stderr &
web=$!
trap 'kill $fastcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "serving $site on http://127.0.0.1:$PORT/"
wait -n
