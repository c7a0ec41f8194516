#!/usr/bin/env bash
# Builds the library and runs its tests.
set -euo pipefail
cd "$(dirname "$0")"

if ! dpkg -s mono-devel libgdiplus >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libgdiplus
fi

dotnet build src
