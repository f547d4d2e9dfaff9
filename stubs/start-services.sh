#!/usr/bin/env bash
# Starts the stand-ins the library runs against on this machine and loads their SQL:
# MariaDB in Oracle mode as the Oracle server (stubs/*.sql, then db/*.sql), and vsftpd as the FTP
# server of table p4056 (anonymous, read-only, serving SYDARIO_FTP_ROOT), and stubs/sms-gateway as the
# SMS gateway of table SPCSendSMSFirmSetup (keeps each request in SYDARIO_SMS_DIR/received.txt).
# Settings (environment): SYDARIO_DB_HOST, SYDARIO_DB_PORT, SYDARIO_DB_USER, SYDARIO_DB_PASSWORD,
# SYDARIO_DB_DIR (data folder, outside git), SYDARIO_FTP_PORT, SYDARIO_FTP_ROOT, SYDARIO_SMS_PORT,
# SYDARIO_SMS_DIR.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
host=${SYDARIO_DB_HOST:-localhost}
port=${SYDARIO_DB_PORT:-3306}
user=${SYDARIO_DB_USER:-sydario}
password=${SYDARIO_DB_PASSWORD:-sydario}
dir=${SYDARIO_DB_DIR:-/tmp/sydario-mariadb-$port}
sock=$dir/mariadb.sock
ftp_port=${SYDARIO_FTP_PORT:-2121}
ftp_root=${SYDARIO_FTP_ROOT:-/tmp/sydario-ftp-$ftp_port}
sms_port=${SYDARIO_SMS_PORT:-8025}
sms_dir=${SYDARIO_SMS_DIR:-/tmp/sydario-sms-$sms_port}
client=(mariadb --socket="$sock" -uroot)

if ! mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$dir/data/mysql" ]; then
    mkdir -p "$dir/data"
    mariadb-install-db --user="$(id -un)" --datadir="$dir/data" --auth-root-authentication-method=socket >"$dir/install.log" 2>&1
  fi
  mariadbd --user="$(id -un)" --datadir="$dir/data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 \
    --pid-file="$dir/mariadb.pid" --log-error="$dir/error.log" \
    --sql-mode=ORACLE --lower-case-table-names=1 --character-set-server=utf8mb4 &
  for _ in $(seq 60); do mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1 && break; sleep 1; done
fi

"${client[@]}" <<SQL
CREATE DATABASE IF NOT EXISTS \`$user\`;
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
GRANT ALL ON *.* TO '$user'@'localhost';
GRANT ALL ON *.* TO '$user'@'127.0.0.1';
SQL
for f in "$root"/stubs/*.sql "$root"/db/*.sql; do
  [ -e "$f" ] || continue
  "${client[@]}" -D "$user" < "$f"
done
if ! (exec 3<>"/dev/tcp/127.0.0.1/$ftp_port") 2>/dev/null; then
  mkdir -p "$ftp_root" /var/run/vsftpd/empty
  chmod 755 "$ftp_root"
  cat >"$dir/vsftpd.conf" <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=$ftp_port
background=YES
anonymous_enable=YES
no_anon_password=YES
anon_root=$ftp_root
local_enable=NO
write_enable=NO
pasv_enable=YES
pasv_min_port=$((ftp_port + 10000))
pasv_max_port=$((ftp_port + 10010))
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
CONF
  vsftpd "$dir/vsftpd.conf"
fi
if ! (exec 3<>"/dev/tcp/127.0.0.1/$sms_port") 2>/dev/null; then
  mkdir -p "$sms_dir"
  python3 "$root/stubs/sms-gateway/gateway.py" "$sms_port" "$sms_dir" >"$sms_dir/gateway.log" 2>&1 &
  for _ in $(seq 20); do (exec 3<>"/dev/tcp/127.0.0.1/$sms_port") 2>/dev/null && break; sleep 0.5; done
fi
echo "stand-in SMS gateway ready on $host:$sms_port (requests kept in $sms_dir)"
echo "stand-in FTP server ready on $host:$ftp_port serving $ftp_root"
echo "stand-in database ready on $host:$port (user $user)"
