#!/usr/bin/env bash
# Builds everything (the tests and the example) and runs all tests under Mono and Xvfb; the last line reads "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/ZalriLio.SharedSSMS.Tests.csproj -nologo -v q || exit 1
dotnet build examples/ZalriLio.SharedSSMS.Example -nologo -v q || exit 1
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472" -name xunit.console.exe | head -n 1)
out=$(mktemp)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/ZalriLio.SharedSSMS.Tests.dll -noshadow "$@" 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
summary=$(grep -E '^\s*=== TEST EXECUTION SUMMARY ===' -A 20 "$out" | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | tail -n 1)
rm -f "$out"
total=$(echo "$summary" | sed -E 's/Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$summary" ]; then
	echo "0 passed, 1 failed"
	exit 1
fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
