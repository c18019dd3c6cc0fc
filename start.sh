#!/usr/bin/env bash
# Starts the site: Debian's fastcgi-mono-server4 behind Debian's nginx on 127.0.0.1:$PORT.
# SITE: the site's root, its assembly built into bin/ (default: src/ beside this script);
# PORT: nginx's port (8080); FCGI_PORT: the Mono FastCGI server's port (PORT+1).
# Makes the database, the SQLite file dns.mdb, from dns.sql when it is missing.
# Stays in the foreground; ending its process group ends both servers.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
SITE=$(cd "${SITE:-$here/src}" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}

[ -f "$SITE/dns.mdb" ] || sqlite3 "$SITE/dns.mdb" < "$SITE/dns.sql"

run=$(mktemp -d)
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	access_log off;
	charset utf-8;
	client_body_temp_path $run/body;
	fastcgi_temp_path $run/fastcgi;
	proxy_temp_path $run/proxy;
	uwsgi_temp_path $run/uwsgi;
	scgi_temp_path $run/scgi;
	server {
		listen 127.0.0.1:$PORT;
		root $SITE;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
trap 'rm -rf "$run"; kill 0' EXIT
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
echo "Open http://127.0.0.1:$PORT/dayrep.aspx"
wait
