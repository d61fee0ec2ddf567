#!/bin/bash
# 编译并启动商城：PostgreSQL、SQL Server 桩程序、fastcgi-mono-server4 与 nginx，日志在 logs/ 下
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
mkdir -p logs
dotnet build src -v q -nologo
dotnet build stubs/SqlServer -o stubs/SqlServer/bin -v q -nologo
# 先停掉上次启动的进程
pkill -f 'c logs/nginx.conf' || true
pkill -f 'SqlServer.dll' || true
pkill -f 'fastcgi-mono-server4' || true
sleep 1
read -r ver name _ < <(pg_lsclusters -h | head -1)
pg_ctlcluster "$ver" "$name" start 2>/dev/null || true
su postgres -c "psql -q -c \"alter user postgres password 'postgres'\" -c 'drop database if exists login with (force)' -c 'create database login'"
su postgres -c "psql -q -v ON_ERROR_STOP=1 -d login -f -" < src/login.sql
nohup dotnet stubs/SqlServer/bin/SqlServer.dll > logs/sqlserver.log 2>&1 &
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > logs/fastcgi.log 2>&1 &
sed "s/127.0.0.1:8080/127.0.0.1:$PORT/" nginx.conf > logs/nginx.conf
nginx -p "$PWD/" -c logs/nginx.conf
for i in $(seq 120); do
	curl -sf -o /dev/null "http://127.0.0.1:$PORT/index.aspx" && break
	sleep 1
done
echo "商城已启动：http://127.0.0.1:$PORT/index.aspx"
