#!/usr/bin/env bash
# Installs and starts PostgreSQL if needed, sets the password that RemoteDatabaseContext uses,
# then builds every project and runs all tests. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""; [ "$(id -u)" -eq 0 ] || SUDO=sudo

if ! command -v pg_ctlcluster >/dev/null; then
    $SUDO apt-get update
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
pg_isready -q -h localhost -p 5432 || $SUDO service postgresql start
$SUDO su postgres -c "cd / && psql -q -c \"ALTER USER postgres PASSWORD 'YOUR_PASSWORD'\""

dotnet test Presence.sln
