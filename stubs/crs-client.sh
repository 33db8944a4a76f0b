#!/usr/bin/env bash
# Stand-in for the clinical system's desktop client: a native process named CRS_Client (a copy of
# /bin/sleep under that name, which is what CallaVik.GetCurrentPatientId looks for), doing nothing.
# The client's CRS_Client.ini is written by hand (see README).
# Usage: bash stubs/crs-client.sh start|stop
set -euo pipefail
folder=${TMPDIR:-/tmp}/crs-client-stand-in
case "${1:-}" in
  start)
    mkdir -p "$folder"
    cp /bin/sleep "$folder/CRS_Client"
    pgrep -x CRS_Client >/dev/null || { nohup "$folder/CRS_Client" infinity >/dev/null 2>&1 & }
    for _ in $(seq 50); do pgrep -x CRS_Client >/dev/null && break; sleep 0.1; done
    ;;
  stop)
    pkill -x CRS_Client || true
    for _ in $(seq 50); do pgrep -x CRS_Client >/dev/null || break; sleep 0.1; done
    ;;
  *)
    echo "Usage: bash stubs/crs-client.sh start|stop" >&2
    exit 2
    ;;
esac
