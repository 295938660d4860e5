#!/bin/bash
# Installs the chkpass stand-in (see chkpass.control) into the extension folder of the PostgreSQL
# whose programs are in PG_BIN (default /usr/lib/postgresql/15/bin); does nothing where the server
# has its own chkpass. Needs write access there (root).
set -e
PG_BIN="${PG_BIN:-/usr/lib/postgresql/15/bin}"
dir="$("$PG_BIN/pg_config" --sharedir)/extension"
here="$(cd "$(dirname "$0")" && pwd)"
[ -f "$dir/chkpass.control" ] || cp "$here/chkpass.control" "$here/chkpass--1.0.sql" "$dir/"
