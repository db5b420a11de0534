#!/usr/bin/env bash
# Starts the blog site on http://127.0.0.1:$SITE_PORT (default 8080): first the SQL Server
# stand-in (stubs/SqlServer) on the database file given (default src/App_Data/MyBlog.db, made
# from src/App_Data/schema.sql when missing), then Mono's FastCGI server on src/, then nginx in
# front of it. Runs until stopped; stopping it stops all three. NO_BUILD=1 skips the build.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
db=${1:-src/App_Data/MyBlog.db}
port=${SITE_PORT:-8080}
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' TERM INT

if [ "${NO_BUILD:-}" != 1 ]; then
	dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj
	dotnet build -v q -nologo src/MelraTor.MyBlog.csproj
fi

wait_port() { until (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; do sleep 0.2; done; }

dotnet stubs/SqlServer/bin/SqlServer.dll --port 1433 --db "$db" --schema src/App_Data/schema.sql &
wait_port 1433

MONO_IOMAP=all MONO_MANAGED_WATCHER=disabled fastcgi-mono-server4 /applications=/:"$root/src" /socket=unix:"$run/fcgi.sock" &

cat > "$run/nginx.conf" <<CONF
daemon off;
user root;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	access_log off;
	client_body_temp_path $run;
	fastcgi_temp_path $run;
	client_max_body_size 20m;
	server {
		listen 127.0.0.1:$port;
		root $root/src;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass unix:$run/fcgi.sock;
		}
	}
}
CONF
nginx -c "$run/nginx.conf" &
wait_port "$port"
echo "site on http://127.0.0.1:$port/"
wait -n
