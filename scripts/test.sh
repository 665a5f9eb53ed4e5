#!/usr/bin/env bash
# Builds everything, starts MariaDB and the web program (scripts/start.sh), runs the tests, stops what it started.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
export QL_SCRATCH=${QL_SCRATCH:-$root/.scratch}
export MONO_IOMAP=all
trap '"$root/scripts/stop.sh"' EXIT
dotnet build "$root/tests/QuabeLor.Tests/QuabeLor.Tests.csproj" -nologo -v:q -clp:ErrorsOnly
QL_NO_BUILD=1 "$root/scripts/start.sh"
export QL_SITE_URL=$(cat "$QL_SCRATCH/site.url") QL_DB_CONN=$(cat "$QL_SCRATCH/db.conn")
dotnet test "$root/tests/QuabeLor.Tests/QuabeLor.Tests.csproj" --no-build -nologo "$@"
