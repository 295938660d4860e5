#!/bin/sh
# Set-up of the vendor-server stand-in: makes a self-signed certificate for 127.0.0.1 and localhost,
# places it where Mono's HttpListener looks for the certificate of a port
# (${XDG_CONFIG_HOME:-~/.config}/.mono/httplistener/<port>.cer and <port>.pvk), and adds it to Mono's
# trusted roots of this user (Mono's stores), so the clients' own check (no SSL policy error)
# accepts the server.
# Usage: sh setup-cert.sh [port]   (12343 by default; run it as the user that runs server and clients)
set -e
port="${1:-12343}"
dir="${XDG_CONFIG_HOME:-$HOME/.config}/.mono/httplistener"
mkdir -p "$dir"
work="$(mktemp -d)"
trap 'rm -rf "$work"' EXIT
# Mono pads the key's numbers to full length and then loads no key whose private exponent or CRT
# value starts with a 00 byte (SetPrivateKey throws): a new key while one is shorter (hex digits).
while openssl genrsa -traditional -out "$work/key.pem" 2048 2>/dev/null &&
  openssl asn1parse -in "$work/key.pem" | grep -Eq 'INTEGER +:(.{256})*.{7,255}$'; do :; done
openssl req -x509 -key "$work/key.pem" -sha256 -days 3650 \
  -subj "/CN=127.0.0.1/O=Vendor server stand-in/OU=port $port" \
  -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" \
  -addext "basicConstraints=critical,CA:TRUE" \
  -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
  -addext "extendedKeyUsage=serverAuth" \
  -out "$work/cert.pem" 2>/dev/null
openssl x509 -in "$work/cert.pem" -outform DER -out "$dir/$port.cer"
openssl rsa -in "$work/key.pem" -outform PVK -pvk-none -out "$dir/$port.pvk" 2>/dev/null
# Trusted roots of this user: the legacy store through certmgr, and the BTLS store (a hashed
# folder, as cert-sync writes it; cert-sync itself would drop every other root the user trusts).
openssl x509 -in "$work/cert.pem" -outform DER -out "$work/cert.cer"
certmgr -add -c Trust "$work/cert.cer" >/dev/null
trust="${XDG_CONFIG_HOME:-$HOME/.config}/.mono/new-certs/Trust"
mkdir -p "$trust"
hash="$(openssl x509 -in "$work/cert.pem" -noout -hash)"
for old in "$trust/$hash".*; do
  [ -f "$old" ] && openssl x509 -in "$old" -noout -subject | grep -Eq "Vendor server stand-in, OU ?= ?port $port$" && rm -f "$old"
done
n=0
while [ -e "$trust/$hash.$n" ]; do n=$((n + 1)); done
cp "$work/cert.pem" "$trust/$hash.$n"
echo "certificate for port $port in $dir (SHA-1 $(openssl x509 -in "$work/cert.pem" -noout -fingerprint -sha1 | cut -d= -f2 | tr -d :))"
