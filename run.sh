#!/usr/bin/env bash
# Starts the KRA back office pages: builds, makes the runtime folders, starts the SQL Server stand-in,
# fastcgi-mono-server4 for src/ and nginx on 127.0.0.1:$PORT (8080 unless set). Ctrl-C stops them all.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=$((PORT + 1))
SQL_PORT=$(sed -n 's/.*Data Source=127\.0\.0\.1,\([0-9]*\).*/\1/p' src/Web.config)
RUN=$PWD/.run/$PORT
dotnet build KRA.csproj -v q --nologo
dotnet build stubs/SqlServer/SqlServer.csproj -v q --nologo
mkdir -p src/KRA/KRADoc src/KRA/KRALog/KRADoc src/KRA/KRALog/Documents src/Documents "$RUN"
trap 'kill $(jobs -p) 2>/dev/null; exit' INT TERM EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port "$SQL_PORT" --schema db/schema.sql &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/mono.log" 2>&1 &
cat > "$RUN/nginx.conf" <<CONF
daemon off;
user root;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  fastcgi_temp_path $RUN;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN" 2> >(grep -v 'the "user" directive' >&2) &
echo "Open http://127.0.0.1:$PORT/KRA/KraVerification.aspx"
wait
