#!/usr/bin/env bash
# Builds every part of the solution into bin/ and runs the tests under Mono.
# Test results are written to bin/TestResults.xml.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build DS3.sln -nologo -v q -clp:ErrorsOnly
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a mono "$runner" bin/DS3.Tests.dll -noshadow -nologo -parallel none -xml bin/TestResults.xml "$@"
