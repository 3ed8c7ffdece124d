#!/bin/bash
# Builds everything into bin/ and runs all tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build BRADERA.sln -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48"
# The tests run in a copy of bin/, with the runner beside them, so that Application.StartupPath is
# that copy (where the client finds Option\ etc.) and bin/ keeps what the build made.
rm -rf TestResults/bin && mkdir -p TestResults && cp -r bin TestResults/bin
cd TestResults/bin
cp "$RUNNER"/xunit.console.exe "$RUNNER"/xunit.console.exe.config "$RUNNER"/xunit.runner.*.dll .
set +e
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe BRADERA.Tests.dll -noshadow -parallel none "$@" | tee ../../TestResults.log
rc=${PIPESTATUS[0]}
# The plain summary line: N passed, N failed.
python3 - <<'PY'
import re
t = open('../../TestResults.log', encoding='utf-8', errors='replace').read()
m = re.findall(r'Total: (\d+), Errors: (\d+), Failed: (\d+), Skipped: (\d+)', t)
if m:
    total, err, failed, skipped = map(int, m[-1])
    print(f"tests: {total - err - failed - skipped} passed, {err + failed} failed, {skipped} skipped")
PY
exit $rc
