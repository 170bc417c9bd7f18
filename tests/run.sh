#!/bin/bash
# Builds the solution and runs the tests under Mono (in Xvfb when there is no display);
# ends with the line "N passed, N failed".
cd "$(dirname "$0")/.." || exit 1
dotnet build Zalrilia.slnx -nologo -v q || exit 1
# The runner is copied beside the program so that Application.StartupPath (Config\, Data\) is bin/Debug.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* bin/Debug/ || exit 1
runner=bin/Debug/xunit.console.exe
export MONO_IOMAP=all
xvfb=""
[ -z "$DISPLAY" ] && xvfb="xvfb-run -a"
$xvfb mono "$runner" bin/Debug/Zalrilia.Tests.dll -noappdomain -noshadow 2>&1 | tee /tmp/zalrilia-tests.log
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" /tmp/zalrilia-tests.log | tail -1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
