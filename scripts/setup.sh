#!/usr/bin/env bash
# Installs what the build, the tests and the start need when it is missing (Mono, the Firebird
# server), starts Firebird on 127.0.0.1:3050 when it is not running, and gives SYSDBA the password
# that src/common/DatabaseAccess.cs connects with. On a machine where all this is done, it just
# goes on.
set -euo pipefail
cd "$(dirname "$0")/.."

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v isql-fb >/dev/null || missing+=(firebird3.0-server)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
fi

listening() { (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; }
if ! listening; then
  mkdir -p /run/firebird3.0 && chown firebird:firebird /run/firebird3.0
  su firebird -s /bin/sh -c "/usr/sbin/fbguard -daemon -forever"
  for _ in $(seq 100); do listening && break; sleep 0.2; done
fi

password=$(sed -n 's/.*Password = "\(.*\)",.*/\1/p' src/common/DatabaseAccess.cs)
if ! gsec -user SYSDBA -password "$password" -display SYSDBA >/dev/null 2>&1; then
  ISC_PASSWORD=$(sed -n 's/^ISC_PASSWORD="\?\([^"]*\)"\?/\1/p' /etc/firebird/3.0/SYSDBA.password)
  gsec -user SYSDBA -password "$ISC_PASSWORD" -modify SYSDBA -pw "$password"
fi
