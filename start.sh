#!/usr/bin/env bash
# 启动站点：./start.sh [端口，默认 8080] [站点目录，默认 004_Share/src]
# 缺少的数据库由 App_Data/*.sql 生成；fastcgi-mono-server4 在 nginx 之后，只监听 127.0.0.1。
set -eu
port=${1:-8080}
site=$(cd "${2:-$(dirname "$0")/004_Share/src}" && pwd)
for sql in "$site"/App_Data/*.sql; do
  db=${sql%.sql}.db
  [ -f "$db" ] || sqlite3 "$db" < "$sql"
done

run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM

export LD_LIBRARY_PATH="$site/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export NUMBER_OF_PROCESSORS=$(nproc)
export PROCESSOR_IDENTIFIER="$(uname -m), $(grep -m1 -E '^(model name|Model)' /proc/cpuinfo | cut -d: -f2- | sed 's/^ *//')"

fastcgi-mono-server4 --applications=/:"$site" --socket=unix:"$run/fcgi.sock" &

user=""
[ "$(id -u)" -eq 0 ] && user="user root;"
cat > "$run/nginx.conf" <<CONF
$user
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    # 同 IIS：App_Data 和 bin 不对外
    location ~* ^/(App_Data|bin)(/|\$) { return 404; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fcgi.sock;
    }
  }
}
CONF
echo "http://127.0.0.1:$port/Admin/Login.aspx"
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
wait -n
