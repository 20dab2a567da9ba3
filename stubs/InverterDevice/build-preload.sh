#!/usr/bin/env bash
# Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
#
# Builds the preload library preload/ptymodem.c into <repo>/bin/libptymodem.so (when missing or
# older than its source) and prints its path. Needs gcc.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$(cd "$here/../.." && pwd)/bin/libptymodem.so"
src="$here/preload/ptymodem.c"
if [ ! -f "$out" ] || [ "$src" -nt "$out" ]; then
  mkdir -p "$(dirname "$out")"
  gcc -shared -fPIC -O2 -Wall -o "$out.tmp" "$src" -ldl
  mv "$out.tmp" "$out"
fi
echo "$out"
