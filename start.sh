#!/bin/sh
# Builds the program, makes the two databases from dati/*.sql when absent, and starts it under Mono.
set -e
cd "$(dirname "$0")"
dotnet build src/TorbeVia.csproj -nologo -v:q
for db in simboli quadrounione; do
  if [ ! -f "dati/$db.sdf" ]; then
    sqlite3 "dati/$db.sdf" < "dati/$db.sql"
  fi
done
export MONO_IOMAP=all
# no X input methods: the map view's wait window opens windows on a second thread
export MONO_WINFORMS_XIM_STYLE=disabled
exec mono src/bin/Debug/net48/TorbeVia.exe "$@"
