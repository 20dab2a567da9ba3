#!/usr/bin/env bash
# Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
#
# Starts the device stand-in: builds the preload library and the stand-in when missing, makes a
# socat pseudo-terminal pair whose one end is linked as a serial port that Mono's
# SerialPort.GetPortNames() lists, and starts the stand-in on the other end and as an Ethernet
# gateway on TCP. Prints the serial port name on standard output.
#
#   start.sh [--port /dev/ttyUSB7] [--tcp 127.0.0.1:5550] [--no-tcp] [--locator | --no-locator]
#            [--state DIR] [-- DEVICE ARGUMENTS...]
#
#   --port     the serial port name the program sees (default /dev/ttyUSB7)
#   --tcp      the gateway end point for the "DNS Ethernet" interface (default 127.0.0.1:5550)
#   --locator  also start a gateway in the network namespace of netns.sh, which answers the
#              locator of the "Ethernet" interface and TCP at 10.254.77.2:5550
#   --state    where pid files and logs go (default /tmp/ds3-inverter-device); stop.sh takes it too
#   after --    the stand-in's own arguments (--device ..., --sensor ..., --log ..., --verbose);
#              default: two inverters at the addresses 1 and 3 (the variant lock of 3 open) and
#              an irradiation sensor at module address 1
#
# The program must run with LD_PRELOAD=<repo>/bin/libptymodem.so to open the port (see README.md).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
port=/dev/ttyUSB7 tcp=127.0.0.1:5550 locator=0 state=/tmp/ds3-inverter-device
while [ $# -gt 0 ]; do
  case "$1" in
    --port) port="$2"; shift 2 ;;
    --tcp) tcp="$2"; shift 2 ;;
    --no-tcp) tcp=""; shift ;;
    --locator) locator=1; shift ;;
    --no-locator) locator=0; shift ;;
    --state) state="$2"; shift 2 ;;
    --) shift; break ;;
    *) echo "start.sh: unknown option $1" >&2; exit 2 ;;
  esac
done
devices=("$@")
if [ ${#devices[@]} -eq 0 ]; then
  devices=(--device "1:2:113:EOE46010287:1.2.17,definition=Solivia11kG4TR/1_2_17_Settings.xml"
           --device "3:2:111:EOE46010288:1.2.9,definition=Solivia11kG4TR/Settings.xml,SetupScControl_LockVariant=0"
           --sensor 1)
fi

# A stand-in started before with the same state folder is stopped first.
bash "$here/stop.sh" --state "$state" >/dev/null 2>&1 || true
mkdir -p "$state"

# The preload library (built when missing or older than its source) and the stand-in.
bash "$here/build-preload.sh" >/dev/null
exe="$root/bin/InverterDevice.exe"
if [ ! -f "$exe" ]; then
  dotnet build "$here/InverterDevice.csproj" -nologo -v q -clp:ErrorsOnly >&2
fi

wait_for() { # file, seconds
  local i
  for ((i = 0; i < $2 * 10; i++)); do [ -e "$1" ] && return 0; sleep 0.1; done
  return 1
}
wait_ready() { # log, seconds, pid
  local i
  for ((i = 0; i < $2 * 10; i++)); do
    grep -q "InverterDevice: ready" "$1" 2>/dev/null && return 0
    kill -0 "$3" 2>/dev/null || break
    sleep 0.1
  done
  cat "$1" >&2
  return 1
}

# The pseudo-terminal pair: the program's end is linked as $port, the stand-in's end beside the
# state. socat keeps running while either end is closed and opened again.
device_end="$state/device-pty"
rm -f "$port" "$device_end"
socat "pty,raw,echo=0,link=$port" "pty,raw,echo=0,link=$device_end" >"$state/socat.log" 2>&1 &
echo $! >"$state/socat.pid"
echo "$port" >"$state/port"
wait_for "$port" 10 && wait_for "$device_end" 10 || { echo "start.sh: socat made no pseudo-terminals" >&2; cat "$state/socat.log" >&2; exit 1; }

args=(--serial "$device_end")
[ -n "$tcp" ] && args+=(--tcp "$tcp")
mono "$exe" "${args[@]}" "${devices[@]}" >"$state/device.log" 2>&1 &
pid=$!
echo $pid >"$state/device.pid"
wait_ready "$state/device.log" 30 $pid || { echo "start.sh: the stand-in did not start" >&2; exit 1; }

if [ $locator = 1 ]; then
  # The namespace is removed by stop.sh only when this start made it.
  ip netns list 2>/dev/null | grep -qw "${DS3_NETNS:-ds3gw}" \
    || echo "${DS3_NETNS:-ds3gw} ${DS3_NETNS_NET:-10.254.77}" >"$state/netns"
  gateway_ip="$(bash "$here/netns.sh" up)"
  bash "$here/netns.sh" exec mono "$exe" --udp-locator "$gateway_ip" --tcp "$gateway_ip:5550" "${devices[@]}" \
    >"$state/gateway.log" 2>&1 &
  pid=$!
  echo $pid >"$state/gateway.pid"
  wait_ready "$state/gateway.log" 30 $pid || { echo "start.sh: the gateway stand-in did not start" >&2; exit 1; }
  echo "start.sh: gateway locator at $gateway_ip (set EthernetBroadcastAddress to it)" >&2
fi

echo "start.sh: stand-in running (log $state/device.log); the program needs LD_PRELOAD=$root/bin/libptymodem.so" >&2
echo "$port"
