#!/usr/bin/env bash
# Installs what is missing, builds everything and runs all the tests.
set -euo pipefail
cd "$(dirname "$0")"
bash scripts/setup.sh
dotnet test CallaVik.slnx
