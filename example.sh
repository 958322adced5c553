#!/usr/bin/env bash
# Runs one example: bash example.sh licence|modules
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build examples/Examples.csproj -nologo -v quiet >/dev/null
mono examples/bin/Debug/net48/Examples.exe "$@"
