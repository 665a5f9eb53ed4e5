#!/usr/bin/env bash
# Builds everything, starts MariaDB and the web program (scripts/start.sh), runs the tests, stops what it started.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
export QL_SCRATCH=${QL_SCRATCH:-$root/.scratch}
export MONO_IOMAP=all
trap '"$root/scripts/stop.sh"' EXIT
dotnet build "$root/tests/QuabeLor.Tests/QuabeLor.Tests.csproj" -nologo -v:q -clp:ErrorsOnly
# the remote updates server the site reports to: a test listens on this free port
export QL_REMOTE_UPDATES_URL=${QL_REMOTE_UPDATES_URL:-http://127.0.0.1:$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')/}
QL_NO_BUILD=1 "$root/scripts/start.sh"
export QL_SITE_URL=$(cat "$QL_SCRATCH/site.url") QL_DB_CONN=$(cat "$QL_SCRATCH/db.conn")
dotnet test "$root/tests/QuabeLor.Tests/QuabeLor.Tests.csproj" --no-build -nologo "$@"
