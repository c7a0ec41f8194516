#!/usr/bin/env bash
# Sets up MariaDB on this machine, builds the library and runs its tests.
set -euo pipefail
cd "$(dirname "$0")"

if ! dpkg -s mono-devel libgdiplus mariadb-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libgdiplus mariadb-server
fi

if ! mariadb-admin ping >/dev/null 2>&1; then
    /etc/init.d/mariadb start
fi

# The database is made anew, so that it has the schema's current columns; the tests make their own rows.
mariadb <<'SQL'
DROP DATABASE IF EXISTS navigation_groups;
CREATE DATABASE navigation_groups;
CREATE USER IF NOT EXISTS 'navigation_groups'@'localhost' IDENTIFIED BY 'navigation_groups';
GRANT ALL ON navigation_groups.* TO 'navigation_groups'@'localhost';
SQL
mariadb navigation_groups < src/RCWebViewDBLibrary.Models/NavigationGroups.sql

dotnet test tests/NavigationGroups.Tests
