#!/bin/bash
# Starts the copter stand-in (copter.py) on a virtual serial port, then the SOLMEVIA Manager from
# its output folder through KeyState.exe (a Ctrl held at the start opens the serial control tab),
# with the pty ioctl library preloaded and stubs/ (avrdude.exe, PicLoader3.exe) on the PATH.
#   usage: stubs/start.sh [VERSION]   61, 62, 63: copter (default 61); 1: OSD board
# PORT (default /dev/ttyUSB0) names the virtual port.
here=$(cd "$(dirname "$0")" && pwd)
out="$here/../PCCMON/bin/Debug/net48"
port=${PORT:-/dev/ttyUSB0}
link="/tmp/solmevia-copter-$$"

socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$link" &
socat_pid=$!
for i in 1 2 3 4 5 6 7 8 9 10; do [ -e "$link" ] && break; sleep 0.2; done
python3 "$here/copter.py" "$link" "${1:-61}" &
copter_pid=$!
trap 'kill $copter_pid $socat_pid 2>/dev/null' EXIT

cd "$out" && PATH="$here:$PATH" LD_PRELOAD="$out/libptyioctl.so" mono KeyState.exe PCCMON.exe
