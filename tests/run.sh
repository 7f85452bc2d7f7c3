#!/bin/bash
# Builds the program and its tests, runs every test under Mono and Xvfb, and prints
# "N passed, N failed" from the runner's own totals. Exits non-zero on any failure.
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q || exit 1
out=tests/bin/Debug/net48
export MONO_IOMAP=all
# a runner still going after 25 minutes prints its threads (SIGQUIT) and is ended a minute later
xvfb-run -a timeout -s QUIT -k 60 1500 mono "$out/xunit.console.exe" "$out/Tests.dll" -noshadow -noappdomain -parallel none 2>&1 | tee "$out/test-output.txt"
rc=$?
line=$(grep -E "Tests +Total:" "$out/test-output.txt" | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -z "$line" ] && { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
