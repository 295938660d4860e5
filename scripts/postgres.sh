#!/bin/bash
# Local PostgreSQL of the server core: a cluster in a data folder, listening on 127.0.0.1:12379
# (ixberen ValvivexServerConfig.ResolvePostgressPort), superuser "valvivex" with the password
# ixberen ValvivexServerConfig2 holds, md5 logins (as the code's own initdb sets them).
#
#   scripts/postgres.sh start [DATADIR]   create the cluster if the folder is empty, then start it
#   scripts/postgres.sh stop  [DATADIR]
#   scripts/postgres.sh status [DATADIR]
#
# DATADIR defaults to $VALVIVEX_PGDATA or /var/tmp/valvivex-pgdata. PG_BIN (default
# /usr/lib/postgresql/15/bin) and PG_PORT (default 12379) may be set. Run as root, the server
# runs as the "postgres" user (initdb and postgres refuse root).
set -e
cmd="${1:-start}"
DATA="${2:-${VALVIVEX_PGDATA:-/var/tmp/valvivex-pgdata}}"
PG_BIN="${PG_BIN:-/usr/lib/postgresql/15/bin}"
PG_PORT="${PG_PORT:-12379}"
SUPERUSER=valvivex
PASSWORD='<postgres-superuser-password>'

as_owner() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

case "$cmd" in
start)
    mkdir -p "$DATA"
    [ "$(id -u)" = 0 ] && chown postgres: "$DATA"
    chmod 700 "$DATA"
    if [ ! -f "$DATA/PG_VERSION" ]; then
        pwfile="$(mktemp)"
        printf '%s\n' "$PASSWORD" > "$pwfile"
        [ "$(id -u)" = 0 ] && chown postgres: "$pwfile"
        as_owner "$PG_BIN/initdb" -A md5 -D "$DATA" --encoding=UTF8 --locale=C.UTF-8 \
            -U "$SUPERUSER" --pwfile="$pwfile" >/dev/null
        rm -f "$pwfile"
        cat >> "$DATA/postgresql.conf" <<EOF
listen_addresses = '127.0.0.1'
port = $PG_PORT
unix_socket_directories = '$DATA'
EOF
    fi
    as_owner "$PG_BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w start >/dev/null
    echo "PostgreSQL on 127.0.0.1:$PG_PORT, data in $DATA"
    ;;
stop)
    as_owner "$PG_BIN/pg_ctl" -D "$DATA" -m fast -w stop >/dev/null
    echo "PostgreSQL stopped ($DATA)"
    ;;
status)
    as_owner "$PG_BIN/pg_ctl" -D "$DATA" status
    ;;
*)
    echo "usage: $0 start|stop|status [DATADIR]" >&2
    exit 2
    ;;
esac
