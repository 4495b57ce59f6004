#!/usr/bin/env bash
# Installs what is missing (Debian's mono-complete and mariadb-server), starts MariaDB with the
# schema and the sample data (database.sh), builds the solution and runs all tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete
fi
bash database.sh
dotnet build SmartClient.sln
dotnet test tests/SmartClient.Tests --no-build
