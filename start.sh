#!/bin/bash
# Builds the UID02109A screen, creates its SQLite database when missing and serves it with Debian's
# fastcgi-mono-server4 behind nginx on 127.0.0.1:8080 until stopped (Ctrl-C).
set -e
cd "$(dirname "$0")"
dotnet build src/UserPanel.csproj -v q -nologo
SITE=$PWD/src/BRINENIX/BRINENIX
mkdir -p "$SITE/App_Data"
[ -f "$SITE/App_Data/UID02109A.db" ] || cat stubs/Ixlelin.sql db/UID02109A.sql | sqlite3 "$SITE/App_Data/UID02109A.db"
RUN=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
cat > "$RUN/nginx.conf" <<CONF
daemon off; user root; pid $RUN/nginx.pid; error_log stderr;
events {}
http {
  access_log off;
  client_body_temp_path $RUN; fastcgi_temp_path $RUN; proxy_temp_path $RUN; uwsgi_temp_path $RUN; scgi_temp_path $RUN;
  server {
    listen 127.0.0.1:8080;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $SITE\$fastcgi_script_name;
      fastcgi_pass unix:$RUN/mono.sock;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$RUN/mono.sock" &
echo "Open http://127.0.0.1:8080/UID02109A.aspx?ZZLiveBlock=DEMO"
nginx -c "$RUN/nginx.conf"
