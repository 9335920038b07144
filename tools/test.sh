#!/usr/bin/env bash
# Builds every part, starts what the tests need (tools/start.sh: MariaDB, the mail server and the
# site) and runs all tests under Mono; ends with a line "N passed, N failed" and fails when the
# build or a test fails.
set -eo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
tools/start.sh
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
set +e
mono "$runner" Tests/bin/TimeManager.Tests.dll -noshadow | tee /tmp/timemanager-tests.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" /tmp/timemanager-tests.log | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
exit "$status"
