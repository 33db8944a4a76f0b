#!/usr/bin/env bash
# Creates stand-ins for the clinical system's four Firebird databases, empty, from the scripts
# beside this file: clinical.fdb, office.fdb, icpc.fdb and mims.fdb in the folder given, on the
# server at localhost:3050 (scripts/setup.sh starts it). Existing files of those names are replaced.
# Usage: bash stubs/db/create-databases.sh <folder>
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
folder=$(cd "$1" && pwd)
chown firebird:firebird "$folder"
password=$(sed -n 's/.*Password = "\(.*\)",.*/\1/p' "$here/../../src/common/DatabaseAccess.cs")
for db in clinical office icpc mims; do
  rm -f "$folder/$db.fdb"
  { echo "create database 'localhost:$folder/$db.fdb' user 'SYSDBA' password '$password';"; cat "$here/$db.sql"; } \
    | isql-fb -q -bail
done
