#!/usr/bin/env bash
# Builds and starts Concentration under Mono. On a machine without a sound card, ALSA is pointed
# at the null device in stubs/, since Mono's SoundPlayer loops for ever when there is no device.
set -eu
cd "$(dirname "$0")"
dotnet build src -nologo -v quiet
grep -qs '[0-9]' /proc/asound/cards || export ALSA_CONFIG_PATH="$PWD/stubs/alsa-null.conf"
exec mono src/bin/Debug/net48/Concentration.exe
