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
# Each folder of tests (one program or library area) runs in its own process: the programs keep
# static state (the open well, the main window, Mono's WinForms and HTTP machinery) between tests.
status=0
for dir in tests/DRANEREL.Tests/*/; do
  name=$(basename "$dir")
  case "$name" in bin|obj) continue ;; esac
  "${run[@]}" mono "$runner" tests/DRANEREL.Tests/bin/Debug/DRANEREL.Tests.dll -parallel none -noshadow -namespace "DRANEREL.Tests.$name" || status=1
done
exit $status
