#!/bin/bash
# Builds the page and serves it: MariaDB, fastcgi-mono-server4 and nginx on 127.0.0.1:8080.
set -e
cd "$(dirname "$0")"
dotnet build src/PharmacyStore.csproj -nologo -v q
npm install --no-audit --no-fund --silent
mysqladmin ping >/dev/null 2>&1 || service mariadb start
if ! mysql -e 'USE pharmacy' 2>/dev/null; then
  mysql -e "CREATE DATABASE pharmacy; CREATE USER IF NOT EXISTS grn@'127.0.0.1' IDENTIFIED BY 'grn';
            GRANT ALL ON pharmacy.* TO grn@'127.0.0.1';"
  mysql pharmacy < db/schema.sql
fi
./stop.sh
cat > /tmp/grn-nginx.conf <<CONF
pid /tmp/grn-nginx.pid;
error_log /tmp/grn-nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    root $PWD;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
setsid fastcgi-mono-server4 --applications=/:"$PWD" --socket=tcp:127.0.0.1:9000 > /tmp/grn-fastcgi.log 2>&1 < /dev/null &
echo $! > /tmp/grn-fastcgi.pid
nginx -c /tmp/grn-nginx.conf
echo "http://127.0.0.1:8080/src/TemporaryGRN.aspx"
