#!/usr/bin/env bash
# bash run.sh start | stop | adduser NAME PASSWORD | test
set -e
cd "$(dirname "$0")"
db=src/App_Data/DrameNo.db

start() {
    dotnet build src/DrameNo.csproj -nologo -v q
    mkdir -p src/App_Data
    setsid fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > src/App_Data/mono.log 2>&1 &
    echo $! > src/App_Data/mono.pid
    nginx -p "$PWD/" -c conf/nginx.conf
    for i in $(seq 120); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/)" = 200 ] && return
        sleep 1
    done
    echo "the site did not start" >&2; return 1
}

stop() {
    nginx -p "$PWD/" -c conf/nginx.conf -s stop 2>/dev/null || true
    [ -f src/App_Data/mono.pid ] && kill "$(cat src/App_Data/mono.pid)" 2>/dev/null || true
    rm -f src/App_Data/mono.pid
    sleep 1
}

adduser() {
    sqlite3 "$db" ".param set :name '$1'" ".param set :hash '$(printf %s "$2" | sha256sum | cut -c1-64)'" \
        "INSERT INTO Users (UserName, Password) VALUES (:name, :hash)"
}

case "$1" in
    start) start ;;
    stop) stop ;;
    adduser) adduser "$2" "$3" ;;
    test)
        stop; rm -rf src/App_Data
        start; stop; start; stop
        adduser test test123; adduser test2 test456
        sqlite3 "$db" < tests/before-v7.sql
        start
        trap stop EXIT
        dotnet test tests ;;
    *) echo "usage: bash run.sh start | stop | adduser NAME PASSWORD | test" >&2; exit 2 ;;
esac
