#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono on a virtual display.
# The check tests start the stand-in whois server of stubs/ on port 43, which needs root.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build BulkDomainWhois.Tests.csproj -nologo -v quiet -clp:ErrorsOnly
cd bin/Debug/net48
log=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe BulkDomainWhois.Tests.dll -noappdomain -parallel none "$@" | tee "$log"
status=${PIPESTATUS[0]}
set -e
read -r total errors failed skipped < <(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log")
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
exit "$status"
