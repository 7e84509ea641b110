#!/usr/bin/env bash
# Stand-in for a DT32 on a serial line, for trying and testing IC_Configurator without the device.
# Builds the stubs into stubs/bin (the LD_PRELOAD library with ptyfix.c and kernel32.c, and the
# device stand-in); with a PORT, socat links a pseudo-terminal pair (PORT for the
# program, PORT.dev for the device) and the device stand-in answers on PORT.dev at ADDRESS
# (default 1) from dt32.regs; a sensor search finds sensors 21, 22 and 23. With a COMMAND after
# "--" it runs that command with the preload set, then stops both; without one it stops them at
# Enter or at the end of its input.
# Usage: stubs/dt32.sh [PORT [ADDRESS] [-- COMMAND...]]
set -e
cd "$(dirname "$0")"
mkdir -p bin
[ bin/libstubs.so -nt ptyfix.c ] && [ bin/libstubs.so -nt kernel32.c ] ||
    gcc -shared -fPIC -O2 -o bin/libstubs.so ptyfix.c kernel32.c -ldl
[ bin/DT32Device.exe -nt DT32Device.cs ] || mcs -nologo -out:bin/DT32Device.exe DT32Device.cs -r:System.dll
[ -n "$1" ] || exit 0
export LD_PRELOAD=$PWD/bin/libstubs.so
port=$1; addr=1; shift
[ -z "$1" ] || [ "$1" = -- ] || { addr=$1; shift; }
[ "$1" != -- ] || shift
rm -f "$port" "$port.dev"
socat pty,link="$port",rawer pty,link="$port.dev",rawer & socat=$!
trap 'kill $socat $device 2>/dev/null' EXIT
while [ ! -e "$port.dev" ] || [ ! -e "$port" ]; do sleep 0.1; done
mono bin/DT32Device.exe "$port.dev" "$addr" dt32.regs 21 22 23 & device=$!
if [ $# -gt 0 ]; then (cd "$OLDPWD" && "$@"); else read -r _ || true; fi
