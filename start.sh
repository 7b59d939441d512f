#!/usr/bin/env bash
# Runs BelriTra on this machine: Debian's fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
#   ./start.sh            serves http://127.0.0.1:$PORT/ (PORT 8080, FCGI_PORT 9000 by default) until Ctrl-C
#   ./start.sh stop       stops the site started with the same PORT
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
webroot=$here/BelriTra.Web
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
run=${RUN_DIR:-/tmp/belritra-$PORT}

stop() {
    [ -f "$run/fastcgi.pid" ] && kill -KILL "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
    [ -f "$run/nginx.pid" ] && kill -QUIT "$(cat "$run/nginx.pid")" 2>/dev/null || true
    rm -f "$run/fastcgi.pid"
}

if [ "${1:-}" = stop ]; then
    stop
    exit 0
fi

[ -f "$webroot/bin/BelriTra.Web.dll" ] || dotnet build "$webroot/BelriTra.Web.csproj"

mkdir -p "$run"
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_max_body_size 10m;
    client_body_temp_path $run/client_body;
    fastcgi_temp_path $run/fastcgi_temp;
    proxy_temp_path $run/proxy_temp;
    uwsgi_temp_path $run/uwsgi_temp;
    scgi_temp_path $run/scgi_temp;
    server {
        listen 127.0.0.1:$PORT;
        root $webroot;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

# the system's time zones, and the Windows names the code asks for (CSharpController.TimeZoneList)
mkdir -p "$run/zoneinfo"
ln -sfn /usr/share/zoneinfo/* "$run/zoneinfo/"
ln -sfn /usr/share/zoneinfo/America/New_York "$run/zoneinfo/Eastern Standard Time"

trap 'stop; exit 0' INT TERM
TZDIR=$run/zoneinfo MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$webroot"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf" -p "$run" &
echo "BelriTra: http://127.0.0.1:$PORT/ (Ctrl-C or '$0 stop' to stop)"
wait
