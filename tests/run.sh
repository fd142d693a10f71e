#!/usr/bin/env bash
# Builds the program, the device stand-in and the tests, starts the printer queue the tests print
# on (stubs/printer.sh), then runs the tests under Mono (under Xvfb when there is no display).
# Prints "N passed, N failed" and fails when a test fails.
set -eu
cd "$(dirname "$0")/.."
bash stubs/printer.sh
dotnet build tests/LorvaTia.Tests -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
bin=tests/LorvaTia.Tests/bin/Debug/net48
# The runner runs from the tests' folder, so that the program's folder (Application.StartupPath)
# is that folder and not the package cache.
cp -u "$packages"/xunit.runner.console/2.9.3/tools/net48/xunit.* "$bin/"
xvfb=""
if [ -z "${DISPLAY:-}" ]; then xvfb="xvfb-run -a"; fi
set +e
MONO_IOMAP=all $xvfb mono "$bin/xunit.console.exe" "$bin/LorvaTia.Tests.dll" -noshadow "$@" | tee "$bin/tests.log"
status=${PIPESTATUS[0]}
set -e
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$bin/tests.log" | tail -1 |
    awk -F'[:,] *' '{ printf "tests: %d passed, %d failed, %d skipped\n", $2 - $4 - $6 - $8, $4 + $6, $8 }'
exit "$status"
