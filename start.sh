#!/usr/bin/env bash
# Starts the program: the toolbox host (a WinForms window under Mono).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build examples/Examples.csproj -nologo -v quiet >/dev/null
exec mono examples/bin/Debug/net48/Examples.exe toolbox "$@"
