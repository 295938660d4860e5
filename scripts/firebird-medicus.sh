until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
!until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
7until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
5until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
,until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
`until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
kuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
`until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
7until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
[until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
]until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
5until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
{until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
?until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
[until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
]until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
}until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
{until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
5until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
}until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
xuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
8until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
6until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
6until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
4until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
xuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
,until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
kuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
kuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
7until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
xuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Kuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
kuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
#until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
!until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
7until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
<until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
|until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
\until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
|until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
\until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
|until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
vuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
=until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
(until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
+until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
)until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
[until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
5until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
]until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
{until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
>until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
&until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
xuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
}until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
{until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
2until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
7until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
:until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Nuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Wuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
'until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
guntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
zuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
1until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
6until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
3until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
8until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
4until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
8until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
auntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
0until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
5until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
_until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
yuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
tuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
runtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
/until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
muntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
uuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
.until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
;until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
}until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
|until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
suntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
luntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
funtil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
quntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
-until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
buntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
euntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
cuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
huntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
ountil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
 until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
$until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Puntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Iuntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
Duntil ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
"until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1

until ss -ltn | grep -q "127.0.0.1:$PORT "; do
  i=$((i+1)); [ $i -gt 100 ] && { echo "Firebird did not start" >&2; exit 1; }; sleep 0.1
