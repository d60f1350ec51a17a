#!/usr/bin/env bash
# Installs what a clean machine lacks (Mono, Xvfb), builds every project and runs all tests under Mono.
# Test projects run one at a time: under Mono every process shares one registry file and writes back the whole key.
# Prints the totals as its last line: "N passed, N failed".
set -u
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth >/dev/null
fi
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build Platform.slnx -nologo -v q 2>&1 | grep -E ' error |Warn|Error|Elapsed' | sort -u
build=${PIPESTATUS[0]}
log=$(mktemp)
xvfb-run -a dotnet test Platform.slnx --no-build -m:1 2>&1 | tee "$log"
test=${PIPESTATUS[0]}
passed=$(grep -oE 'Passed: +[0-9]+,' "$log" | awk '{s+=$2} END{print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+,' "$log" | awk '{s+=$2} END{print s+0}')
rm -f "$log"
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$build" -eq 0 ] && [ "$test" -eq 0 ]
