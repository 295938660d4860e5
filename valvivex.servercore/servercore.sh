#!/bin/bash
# The server core service under Mono: lays the built service out in ROOT/bin/servercore (the service
# roots itself two folders above its exe), points its settings at ROOT, starts the local PostgreSQL
# (scripts/postgres.sh, data in ROOT/data/pgsql, 127.0.0.1:12379 or $PG_PORT) and the service under mono-service.
#
#   valvivex.servercore/servercore.sh start [ROOT]   (after: dotnet build valvivex.servercore)
#   valvivex.servercore/servercore.sh stop  [ROOT]
#
# ROOT defaults to /var/tmp/valvivex-server. Logs: ROOT/logs. The vendor's update address is fixed in
# the code: GetUpdates and AisStart reach the update-server stand-in through http_proxy, e.g.
#   http_proxy=http://127.0.0.1:12390/ valvivex.servercore/servercore.sh start
# Needs sqlite3 (the change files).
set -e
cmd="${1:-start}"
ROOT="${2:-/var/tmp/valvivex-server}"
HERE="$(cd "$(dirname "$0")" && pwd)"
BIN="$ROOT/bin/servercore"

case "$cmd" in
start)
    # A lock file left by a service that died names no running service: it goes.
    pid="$(cat "$ROOT/servercore.lock" 2>/dev/null || true)"
    if [ -n "$pid" ] && grep -qs valvivex.servercore.exe "/proc/$pid/cmdline"; then
        echo "server core already runs (pid $pid), root $ROOT"
        exit 0
    fi
    rm -f "$ROOT/servercore.lock"
    # The folders an installation has and the jobs read: core and clickbox data (backups),
    # downloaded packages, client packages and install logs (updates).
    mkdir -p "$BIN" "$ROOT/logs" "$ROOT/temp" "$ROOT/data/core" "$ROOT/data/clickbox/config" \
        "$ROOT/data/updates/available" "$ROOT/data/web/package/client" "$ROOT/data/web/logs/reports"
    cp -r "$HERE/bin/Debug/." "$BIN/"
    config="$BIN/valvivex.servercore.exe.config"
    sed -i -e "s|key=\"ValvivexServerRootDir\" value=\"[^\"]*\"|key=\"ValvivexServerRootDir\" value=\"$ROOT\"|" \
        -e "s|key=\"PostgresPort\" value=\"[^\"]*\"|key=\"PostgresPort\" value=\"${PG_PORT:-12379}\"|" \
        -e "s|key=\"PostgresBinDir\" value=\"[^\"]*\"|key=\"PostgresBinDir\" value=\"${PG_BIN:-/usr/lib/postgresql/15/bin}\"|" \
        -e "s|key=\"RestarterDisabled\" value=\"[^\"]*\"|key=\"RestarterDisabled\" value=\"1\"|" "$config"
    # The installation's record of its installed server product (the setup writes it on Windows):
    # the feedback document and the install check read it.
    code='{8FE2C676-72E8-4024-9066-710FE32112E8}'
    [ -f "$ROOT/deploy.xml" ] || printf '<deploy><product productCode="%s"><s pc="%s" rv="" pv="1.0" ls="%s" id="%s" it="%s"/></product></deploy>\n' \
        "$code" "$code" "$(date +%Y%m%d%H%M%S)" "$(date +%F)" "$(date +%T)" > "$ROOT/deploy.xml"
    # Change files of the modules' schemas (ROOT/bin/<module>-<version>/<module>.pg, SQLite), which
    # the schema updater applies to every AIS database, made from their SQL in changefiles/.
    for sql in "$HERE"/changefiles/*.sql; do
        name="$(basename "$sql" .sql)"
        mkdir -p "$ROOT/bin/$name-1"
        rm -f "$ROOT/bin/$name-1/$name.pg"
        sqlite3 "$ROOT/bin/$name-1/$name.pg" < "$sql"
    done
    bash "$HERE/../stubs/PgChkpass/install.sh"
    bash "$HERE/../scripts/postgres.sh" status "$ROOT/data/pgsql" >/dev/null 2>&1 ||
        bash "$HERE/../scripts/postgres.sh" start "$ROOT/data/pgsql"
    cd "$BIN"
    MONO_IOMAP=all mono-service -l:"$ROOT/servercore.lock" -d:"$BIN" valvivex.servercore.exe
    for i in $(seq 60); do [ -s "$ROOT/servercore.lock" ] && break; sleep 0.5; done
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
