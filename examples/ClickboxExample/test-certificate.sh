#!/bin/sh
# Makes a test signing certificate for the example's registration wizard: a test CA (added to this
# user's trusted roots in Mono's store, beside the others there) whose name
# the library's filter of qualified certificates accepts ("NCA SubCA"), and a personal certificate
# with its key issued by it (test-signing.pfx, password "test"), put into this user's personal
# store with its key (certmgr) and its CA among the trusted roots (both of Mono's stores).
set -e
out="${1:-.}"
work="$(mktemp -d)"
trap 'rm -rf "$work"' EXIT
openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "/CN=Clickbox example NCA SubCA/O=Test" \
  -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
  -keyout "$work/ca.key" -out "$work/ca.pem" 2>/dev/null
# Mono pads the key's numbers to full length and then loads no key whose private exponent or CRT
# value starts with a 00 byte (its store lists the certificate without it): a new key while one is shorter.
while openssl genrsa -traditional -out "$work/user.key" 2048 2>/dev/null &&
  openssl asn1parse -in "$work/user.key" | grep -Eq 'INTEGER +:(.{256})*.{7,255}$'; do :; done
# In a qualified certificate's order, CN last: the library finds the CN only where another part follows it as shown.
openssl req -utf8 -new -key "$work/user.key" -sha256 -subj "/C=CZ/O=Ordinace Příklad/serialNumber=P123456/CN=MUDr. Jana Testová" \
  -out "$work/user.csr" 2>/dev/null
printf "keyUsage=critical,digitalSignature,nonRepudiation\n" > "$work/ext"
openssl x509 -req -in "$work/user.csr" -CA "$work/ca.pem" -CAkey "$work/ca.key" -CAcreateserial -days 365 -sha256 \
  -extfile "$work/ext" -out "$work/user.pem" 2>/dev/null
openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -in "$work/user.pem" -inkey "$work/user.key" -certfile "$work/ca.pem" -passout pass:test \
  -out "$out/test-signing.pfx"
mono="${XDG_CONFIG_HOME:-$HOME/.config}/.mono"
trust="$mono/new-certs/Trust"
# An earlier run's test CA and certificate go first: Mono finds a CA by its name alone.
for f in "$mono"/certs/My/*.cer "$mono"/certs/Trust/*.cer "$trust"/*.0; do
  [ -f "$f" ] || continue
  form=DER; case "$f" in *.0) form=PEM;; esac
  if openssl x509 -inform $form -in "$f" -noout -subject -issuer 2>/dev/null | grep -q "Clickbox example NCA SubCA"; then rm -f "$f"; fi
done
mkdir -p "$trust"
cp "$work/ca.pem" "$trust/$(openssl x509 -in "$work/ca.pem" -noout -subject_hash).0"
openssl x509 -in "$work/ca.pem" -outform DER -out "$work/ca.cer"
certmgr -add -c Trust "$work/ca.cer" >/dev/null
certmgr -add -c -p test My "$out/test-signing.pfx" >/dev/null
echo "$out/test-signing.pfx in the personal store"
