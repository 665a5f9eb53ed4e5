#!/usr/bin/env bash
# Stops what scripts/start.sh started, by the pids it wrote.
root=$(cd "$(dirname "$0")/.." && pwd)
scratch=${QL_SCRATCH:-$root/.scratch}
for f in nginx fastcgi mariadb; do
  if [ -f "$scratch/$f.pid" ]; then
    pid=$(cat "$scratch/$f.pid")
    kill "$pid" 2>/dev/null && for i in $(seq 1 40); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
    rm -f "$scratch/$f.pid"
  fi
done
