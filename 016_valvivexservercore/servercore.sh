#!/bin/bash
# The server core service under Mono: lays the built service out in ROOT/bin/servercore (the service
# roots itself two folders above its exe), points its settings at ROOT, starts the local PostgreSQL
# (scripts/postgres.sh, data in ROOT/data/pgsql, 127.0.0.1:12379 or $PG_PORT) and the service under mono-service.
#
#   016_valvivexservercore/servercore.sh start [ROOT]   (after: dotnet build 016_valvivexservercore)
#   016_valvivexservercore/servercore.sh stop  [ROOT]
#
# ROOT defaults to /var/tmp/valvivex-server. Logs: ROOT/logs.
set -e
cmd="${1:-start}"
ROOT="${2:-/var/tmp/valvivex-server}"
HERE="$(cd "$(dirname "$0")" && pwd)"
BIN="$ROOT/bin/servercore"

case "$cmd" in
start)
    mkdir -p "$BIN" "$ROOT/logs" "$ROOT/data"
    cp -r "$HERE/bin/Debug/." "$BIN/"
    config="$BIN/valvivex.servercore.exe.config"
    sed -i -e "s|key=\"ValvivexServerRootDir\" value=\"[^\"]*\"|key=\"ValvivexServerRootDir\" value=\"$ROOT\"|" \
        -e "s|key=\"PostgresPort\" value=\"[^\"]*\"|key=\"PostgresPort\" value=\"${PG_PORT:-12379}\"|" \
        -e "s|key=\"PostgresBinDir\" value=\"[^\"]*\"|key=\"PostgresBinDir\" value=\"${PG_BIN:-/usr/lib/postgresql/15/bin}\"|" \
        -e "s|key=\"RestarterDisabled\" value=\"[^\"]*\"|key=\"RestarterDisabled\" value=\"1\"|" "$config"
    bash "$HERE/../scripts/postgres.sh" start "$ROOT/data/pgsql"
    cd "$BIN"
    MONO_IOMAP=all mono-service -l:"$ROOT/servercore.lock" -d:"$BIN" valvivex.servercore.exe
    for i in $(seq 20); do [ -s "$ROOT/servercore.lock" ] && break; sleep 0.5; done
    echo "server core on 127.0.0.1:12385 (pid $(cat "$ROOT/servercore.lock" 2>/dev/null)), root $ROOT"
    ;;
stop)
    [ -f "$ROOT/servercore.lock" ] && kill "$(cat "$ROOT/servercore.lock")" || true
    bash "$HERE/../scripts/postgres.sh" stop "$ROOT/data/pgsql"
    ;;
*)
    echo "usage: $0 start|stop [ROOT]" >&2
    exit 2
    ;;
esac
