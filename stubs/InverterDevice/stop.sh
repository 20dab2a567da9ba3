#!/usr/bin/env bash
# Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
#
# Stops what start.sh started (by the process ids it wrote), removes the serial port link and,
# when start.sh made it, the network namespace.
#   stop.sh [--state DIR]     (default /tmp/ds3-inverter-device)
set -uo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
state=/tmp/ds3-inverter-device
[ "${1:-}" = "--state" ] && state="$2"
[ -d "$state" ] || exit 0
for name in gateway device socat; do
  if [ -f "$state/$name.pid" ]; then
    pid="$(cat "$state/$name.pid")"
    # Only a process that still is the one start.sh started (a stale pid may be another's now).
    if tr '\0' ' ' <"/proc/$pid/cmdline" 2>/dev/null | grep -qE 'InverterDevice|socat'; then
      kill "$pid" 2>/dev/null && for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    fi
    rm -f "$state/$name.pid"
  fi
done
if [ -f "$state/port" ]; then
  port="$(cat "$state/port")"
  [ -L "$port" ] && rm -f "$port"
  rm -f "$state/port"
fi
if [ -f "$state/netns" ]; then
  read -r ns net <"$state/netns"
  DS3_NETNS="$ns" DS3_NETNS_NET="$net" bash "$here/netns.sh" down
  rm -f "$state/netns"
fi
rm -f "$state/device-pty"
exit 0
