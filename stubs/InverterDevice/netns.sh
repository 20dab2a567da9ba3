#!/usr/bin/env bash
# Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
#
# The network namespace in which the Ethernet gateway stand-in answers the locator of the
# "Ethernet" interface (the program binds UDP 54321 itself, so the gateway cannot share that
# port on this machine's own addresses). A veth pair joins it to this namespace, with private
# addresses that exist only between the two ends:
#   this machine  ds3gw0  10.254.77.1/30   <->   ds3gw1  10.254.77.2/30  (namespace ds3gw)
# The program's setting EthernetBroadcastAddress points at 10.254.77.2. DS3_NETNS (name, at most
# 14 characters) and DS3_NETNS_NET (the first three parts of the addresses) give another
# namespace, e.g. for a test run beside a stand-in started by hand.
#   netns.sh up | down | exec COMMAND...      (needs root and iproute2)
set -euo pipefail
NS=${DS3_NETNS:-ds3gw}
NET=${DS3_NETNS_NET:-10.254.77}
HOST_IF=${NS}0 PEER_IF=${NS}1
HOST_IP=$NET.1 PEER_IP=$NET.2 PREFIX=30

case "${1:-}" in
  up)
    if ! ip netns list | grep -qw "$NS"; then
      ip netns add "$NS"
    fi
    if ! ip link show "$HOST_IF" >/dev/null 2>&1; then
      ip link add "$HOST_IF" type veth peer name "$PEER_IF"
      ip link set "$PEER_IF" netns "$NS"
      ip addr add "$HOST_IP/$PREFIX" dev "$HOST_IF"
      ip netns exec "$NS" ip addr add "$PEER_IP/$PREFIX" dev "$PEER_IF"
    fi
    ip link set "$HOST_IF" up
    ip netns exec "$NS" ip link set lo up
    ip netns exec "$NS" ip link set "$PEER_IF" up
    echo "$PEER_IP"
    ;;
  down)
    ip link del "$HOST_IF" 2>/dev/null || true
    ip netns del "$NS" 2>/dev/null || true
    ;;
  exec)
    shift
    exec ip netns exec "$NS" "$@"
    ;;
  *)
    echo "usage: $0 up | down | exec COMMAND..." >&2
    exit 2
    ;;
esac
