#!/bin/bash
# Starts a throwaway Firebird 3 server (Debian's firebird3.0-server) rooted in DIR on 127.0.0.1:PORT and
# creates DIR/medicus.fdb with the warehouse plug-in's schema (ERepositoryMedicusPersistor/db/medicus.sql),
# owned by the plug-in's login. Prints the server's pid on its last line; stop it with `kill PID`.
# The plug-in's AIS URL is then 127.0.0.1/PORT:DIR/medicus.fdb (or the same path in capitals).
# Usage: scripts/firebird-medicus.sh DIR [PORT]   (PORT defaults to 3050)
set -e
DIR=$(realpath -m "${1:?usage: firebird-medicus.sh DIR [PORT]}")
PORT=${2:-3050}
HERE=$(dirname "$(realpath "$0")")
LIB=/usr/lib/x86_64-linux-gnu/firebird/3.0
USER_NAME=MEDISR
# The plug-in's login, as Persistor.FB_USERNAME/FB_PASSWORD name it.
USER_PASSWORD='<FB_PASSWORD>'

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; }
if listening; then echo "Port $PORT is taken" >&2; exit 1; fi
mkdir -p "$DIR/root/lock" "$DIR/root/tmp"
for f in firebird.msg intl lib plugins plugins.conf; do ln -sfn "$LIB/$f" "$DIR/root/$f"; done
cp /var/lib/firebird/3.0/system/security3.fdb "$DIR/root/security3.fdb"
cat > "$DIR/root/firebird.conf" <<CONF
RemoteServicePort = $PORT
RemoteBindAddress = 127.0.0.1
SecurityDatabase = $DIR/root/security3.fdb
UdfAccess = None
CONF
# The database answers under its path in capitals too (the plug-in upper-cases the AIS URLs it lists).
echo "$(echo "$DIR/medicus.fdb" | tr a-z A-Z) = $DIR/medicus.fdb" > "$DIR/root/databases.conf"
export FIREBIRD="$DIR/root" FIREBIRD_LOCK="$DIR/root/lock" FIREBIRD_TMP="$DIR/root/tmp"

# The login is made in the security database before the server opens it.
isql-fb -q -user SYSDBA "$DIR/root/security3.fdb" <<SQL
create user $USER_NAME password '$USER_PASSWORD' using plugin Srp;
grant create database to user $USER_NAME;
commit;
SQL

/usr/sbin/firebird > "$DIR/root/server.log" 2>&1 &
PID=$!
i=0
until listening; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
done

{ echo "create database '127.0.0.1/$PORT:$DIR/medicus.fdb' user '$USER_NAME' password '$USER_PASSWORD' page_size 16384 default character set UTF8;"
  cat "$HERE/../ERepositoryMedicusPersistor/db/medicus.sql"; } | isql-fb -q -b
echo "$PID"
