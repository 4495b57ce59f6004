#!/usr/bin/env bash
# MariaDB, standing in for the installations' SQL Server: installs it when missing, starts it on
# 127.0.0.1, creates the database smartclient (user smartclient, password smartclient) and loads
# the schema and the sample data of Mivenix.Mappings/Database. Links the Windows time zone ids
# that the data and the code use to zoneinfo, where Mono looks them up.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mysqld_safe >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server
fi
if ! mysqladmin ping --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for _ in $(seq 60); do mysqladmin ping --silent 2>/dev/null && break; sleep 1; done
fi
mysql -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS smartclient;
CREATE USER IF NOT EXISTS 'smartclient'@'localhost' IDENTIFIED BY 'smartclient';
CREATE USER IF NOT EXISTS 'smartclient'@'127.0.0.1' IDENTIFIED BY 'smartclient';
GRANT ALL ON smartclient.* TO 'smartclient'@'localhost';
GRANT ALL ON smartclient.* TO 'smartclient'@'127.0.0.1';
SQL
mysql -u root smartclient < Mivenix.Mappings/Database/Schema.sql
mysql -u root smartclient < Mivenix.Mappings/Database/SampleData.sql
for zone in "Romance Standard Time=Europe/Paris" "W. Europe Standard Time=Europe/Berlin" "GMT Standard Time=Europe/London"; do
  ln -sfn "/usr/share/zoneinfo/${zone#*=}" "/usr/share/zoneinfo/${zone%%=*}"
done
