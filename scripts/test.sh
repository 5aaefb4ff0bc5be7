#!/bin/bash
# Builds everything and runs the tests (net48 under Mono, windows under Xvfb).
set -e
cd "$(dirname "$0")/.."
source scripts/odbc-setup.sh
export MONO_IOMAP=all
dotnet build BulkSMS.slnx
xvfb-run -a dotnet test tests/Tests.csproj --no-build
