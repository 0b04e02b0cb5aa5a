#!/usr/bin/env bash
# Builds the whole solution and runs every test assembly under Mono with xunit's net48 console
# runner. Exits non-zero when the build or any test fails.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build LatNavNet.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The programs' tests open WinForms windows: without a display they run in a virtual one.
run=()
if [ -z "${DISPLAY:-}" ] && command -v xvfb-run >/dev/null; then run=(xvfb-run -a -s "-screen 0 1600x1000x24"); fi
"${run[@]}" mono "$runner" tests/DRANEREL.Tests/bin/Debug/DRANEREL.Tests.dll -parallel none -noshadow
