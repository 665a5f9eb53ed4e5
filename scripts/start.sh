#!/usr/bin/env bash
# Starts what the program needs on this machine, on 127.0.0.1 only:
#   MariaDB (own datadir and socket under the scratch folder), the web program
#   (fastcgi-mono-server4 behind nginx). Pids go to $QL_SCRATCH/*.pid; scripts/stop.sh stops them.
# Settings (environment): QL_SCRATCH (.scratch), QL_HTTP_PORT (8090), QL_FCGI_PORT (9090), QL_DB_PORT (3310),
#   QL_UPDATES_URL (LocalUpdatesServerUrl in the site's Web.config), QL_REMOTE_UPDATES_URL (ServerQuabeLorUpdatesUrl),
#   QL_NO_BUILD=1 to skip the build of the solution.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
scratch=${QL_SCRATCH:-$root/.scratch}
http_port=${QL_HTTP_PORT:-8090}
fcgi_port=${QL_FCGI_PORT:-9090}
db_port=${QL_DB_PORT:-3310}
mkdir -p "$scratch"
scratch=$(cd "$scratch" && pwd)
export MONO_IOMAP=all

if [ -z "${QL_NO_BUILD:-}" ]; then
  dotnet build "$root/QuabeLor.sln" -nologo -v:q -clp:ErrorsOnly
fi
# The example application, a plug-in built into 003_QuabeLorPages/bin/Debug/Plugins/ (copied to the site's Plugins/
# below); built even with QL_NO_BUILD, since scripts/test.sh builds only the tests' projects.
dotnet build "$root/examples/QuabeLor.Example/QuabeLor.Example.csproj" -nologo -v:q -clp:ErrorsOnly

# MariaDB
db="$scratch/db"
if [ ! -f "$scratch/mariadb.pid" ] || ! kill -0 "$(cat "$scratch/mariadb.pid")" 2>/dev/null; then
  if [ ! -d "$db/data/mysql" ]; then
    mkdir -p "$db/data"
    mariadb-install-db --user=root --datadir="$db/data" --auth-root-authentication-method=socket >/dev/null
  fi
  mariadbd --user=root --datadir="$db/data" --socket="$db/mysql.sock" --port="$db_port" \
    --bind-address=127.0.0.1 --pid-file="$db/mariadbd.pid" --log-error="$db/error.log" --skip-log-bin &
  echo $! > "$scratch/mariadb.pid"
  for i in $(seq 1 60); do
    mariadb --socket="$db/mysql.sock" -uroot -e "select 1" >/dev/null 2>&1 && break
    sleep 0.5
  done
  mariadb --socket="$db/mysql.sock" -uroot -e "CREATE DATABASE IF NOT EXISTS quabelor CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'quabelor'@'127.0.0.1' IDENTIFIED BY 'quabelor';
    GRANT ALL ON *.* TO 'quabelor'@'127.0.0.1'; FLUSH PRIVILEGES;"
fi
echo "Server=127.0.0.1;Port=$db_port;Database=quabelor;Uid=quabelor;Pwd=quabelor;SslMode=None;AllowPublicKeyRetrieval=true" > "$scratch/db.conn"

# The web program's folder: Global.asax, Web.config, bin/
site="$scratch/site"
rm -rf "$site"; mkdir -p "$site/bin" "$site/Plugins"
cp "$root/003_QuabeLorPages/Global.asax" "$site/"
sed -e "s#http://127.0.0.1:8091/#${QL_UPDATES_URL:-http://127.0.0.1:8091/}#" \
    -e "s#http://127.0.0.1:8092/#${QL_REMOTE_UPDATES_URL:-http://127.0.0.1:8092/}#" \
    -e "s#@DBCONN@#$(cat "$scratch/db.conn")#" \
    "$root/003_QuabeLorPages/Web.config" > "$site/Web.config"
cp -r "$root/003_QuabeLorPages/bin/Debug/." "$site/bin/"
[ -d "$root/003_QuabeLorPages/bin/Debug/Plugins" ] && cp -r "$root/003_QuabeLorPages/bin/Debug/Plugins/." "$site/Plugins/" || true

for f in fastcgi nginx; do
  [ -f "$scratch/$f.pid" ] && kill "$(cat "$scratch/$f.pid")" 2>/dev/null || true
done
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$fcgi_port \
  /logfile="$scratch/fastcgi.log" /loglevels=Standard > "$scratch/fastcgi.out" 2>&1 &
echo $! > "$scratch/fastcgi.pid"

mkdir -p "$scratch/nginx"
cat > "$scratch/nginx/nginx.conf" <<NGX
worker_processes 1;
pid $scratch/nginx/nginx.pid;
error_log $scratch/nginx/error.log;
events { worker_connections 64; }
http {
  access_log $scratch/nginx/access.log;
  client_body_temp_path $scratch/nginx/body;
  fastcgi_temp_path $scratch/nginx/fastcgi;
  proxy_temp_path $scratch/nginx/proxy;
  uwsgi_temp_path $scratch/nginx/uwsgi;
  scgi_temp_path $scratch/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$http_port;
    root $site;
    location / {
      fastcgi_pass 127.0.0.1:$fcgi_port;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
NGX
nginx -c "$scratch/nginx/nginx.conf"
sleep 0.5
cp "$scratch/nginx/nginx.pid" "$scratch/nginx.pid"

url="http://127.0.0.1:$http_port/"
for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "${url}Jsonp/Jsonp?callback=ping" || true)
  [ "$code" = "200" ] && break
  sleep 1
done
echo "$url" > "$scratch/site.url"
echo "web program listening on $url (MariaDB on 127.0.0.1:$db_port); stop with scripts/stop.sh"
