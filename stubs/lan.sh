#!/bin/bash
# Stand-in LAN: two network namespaces joined by a veth pair, the PC (ipcam-pc, 192.168.77.10)
# and the cameras (ipcam-cam, 192.168.77.21, running CameraStub). Runs COMMAND in ipcam-pc,
# in the current folder, then removes it all and exits with COMMAND's status. Needs root.
# Usage: stubs/lan.sh COMMAND [ARGS...]
here=$(cd "$(dirname "$0")" && pwd)
stub=$here/CameraStub/bin/Debug/net48/CameraStub.exe
[ -f "$stub" ] || dotnet build "$here/CameraStub" -v q >&2 || exit 1

cleanup() {
    [ -n "$stub_pid" ] && kill "$stub_pid" 2>/dev/null && wait "$stub_pid" 2>/dev/null
    ip netns del ipcam-pc 2>/dev/null
    ip netns del ipcam-cam 2>/dev/null
    rm -rf /etc/netns/ipcam-pc
}
cleanup
trap cleanup EXIT
set -e
ip netns add ipcam-pc
ip netns add ipcam-cam
ip link add veth-pc netns ipcam-pc type veth peer name veth-cam netns ipcam-cam
ip -n ipcam-pc addr add 192.168.77.10/24 dev veth-pc
ip -n ipcam-cam addr add 192.168.77.21/24 dev veth-cam
for ns in ipcam-pc ipcam-cam; do
    ip -n $ns link set lo up
done
ip -n ipcam-pc link set veth-pc up
ip -n ipcam-cam link set veth-cam up
ip -n ipcam-pc route add default via 192.168.77.1
mkdir -p /etc/netns/ipcam-pc
echo "nameserver 192.168.77.1" > /etc/netns/ipcam-pc/resolv.conf

ip netns exec ipcam-cam mono "$stub" &
stub_pid=$!
for i in $(seq 100); do
    [ "$(ip netns exec ipcam-cam ss -Hlun | grep -cE ':(12222|8600|10000|41030) ')" = 4 ] && break
    sleep 0.1
done
set +e
ip netns exec ipcam-pc "$@"
