#!/usr/bin/env bash
# Builds every part of the solution into bin/ and runs the tests under Mono.
# Test results are written to bin/TestResults.xml.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build DS3.sln -nologo -v q -clp:ErrorsOnly
# The runner is copied beside the program, so that ApplicationManagement, which loads the modules
# found beside the running executable, finds them as in the client.
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.{console.exe,console.exe.config,runner.*.dll} bin/
export MONO_IOMAP=all
# The tests store configurations and registrations in the user data folder: give them their own.
export HOME="$(mktemp -d)"; unset XDG_CONFIG_HOME XDG_DATA_HOME
# The device stand-in's preload library lets the tests open its pseudo-terminal as a serial port.
export LD_PRELOAD="$(bash stubs/InverterDevice/build-preload.sh)"
xvfb-run -a mono bin/xunit.console.exe bin/DS3.Tests.dll -noshadow -noappdomain -nologo -parallel none -xml bin/TestResults.xml "$@"
