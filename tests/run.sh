#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono with a virtual display.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Concentration.Tests -nologo -v quiet
# The tests play the game's sounds on ALSA's null device.
export ALSA_CONFIG_PATH="$PWD/stubs/alsa-null.conf"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
xvfb-run -a mono "$runner" tests/Concentration.Tests/bin/Debug/net48/Concentration.Tests.dll --noresult --inprocess
