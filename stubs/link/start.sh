#!/bin/bash
# Part of the link to the controller stand-in (stubs/Controller), not of the program.
# Makes a pseudo-terminal pair with socat, the program's end at $PLC_PORT (default /dev/ttyUSB7,
# a name Mono's SerialPort.GetPortNames() lists) and the controller's end at $PLC_END (default
# /tmp/plc-end), and starts the controller stand-in on its end. Builds the LD_PRELOAD library
# (ptyioctl.c) and the stand-in first when they are missing or older than their sources.
#
#   stubs/link/start.sh                   keep the link and the stand-in up until Ctrl-C
#   stubs/link/start.sh COMMAND [ARGS]    run COMMAND (e.g. mono stubs/link/bin/Debug/net48/Host.exe)
#                                         with LD_PRELOAD set, then stop the link; exits with its status
# PLC_VERBOSE=1 makes the stand-in print every frame and its reply on stderr.
set -e
here=$(cd "$(dirname "$0")" && pwd)
stubs=$(dirname "$here")
port=${PLC_PORT:-/dev/ttyUSB7}
end=${PLC_END:-/tmp/plc-end}
lib=$here/libptyioctl.so
ctl=$stubs/Controller/bin/Debug/net48/Controller.exe

if [ ! -f "$lib" ] || [ "$here/ptyioctl.c" -nt "$lib" ]; then
    gcc -shared -fPIC -O2 -o "$lib" "$here/ptyioctl.c" -ldl
fi
if [ ! -f "$ctl" ] || [ -n "$(find "$stubs/Controller" -maxdepth 1 -newer "$ctl" \( -name '*.cs' -o -name '*.csproj' \))" ]; then
    dotnet build -nologo -v q "$stubs/Controller/Controller.csproj" >&2
fi

for p in "$port" "$end"; do
    if [ -L "$p" ] && [ ! -e "$p" ]; then rm -f "$p"; fi    # left by a link that was killed
    if [ -e "$p" ] || [ -L "$p" ]; then echo "start.sh: $p exists (is another link running?)" >&2; exit 1; fi
done
socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$end" &
socat_pid=$!
ctl_pid= cmd_pid=
trap 'set +e; kill $cmd_pid $ctl_pid $socat_pid 2>/dev/null; wait 2>/dev/null' EXIT
trap 'exit 130' INT TERM
for i in $(seq 100); do
    [ -e "$port" ] && [ -e "$end" ] && break
    kill -0 $socat_pid 2>/dev/null || { echo "start.sh: socat failed" >&2; exit 1; }
    sleep 0.05
done
[ -e "$port" ] && [ -e "$end" ] || { echo "start.sh: socat made no $port / $end" >&2; exit 1; }
mono "$ctl" "$end" ${PLC_VERBOSE:+-v} &
ctl_pid=$!
pts=$(readlink -f "$end")
for i in $(seq 100); do    # until the stand-in has its end open
    ls -l /proc/$ctl_pid/fd 2>/dev/null | grep -q " $pts\$" && break
    kill -0 $ctl_pid 2>/dev/null || { echo "start.sh: the controller stand-in failed" >&2; exit 1; }
    sleep 0.05
done
echo "start.sh: controller stand-in on $end, program's port $port" >&2

if [ $# -eq 0 ]; then
    wait $ctl_pid
else
    # In the background (stdin kept) so that a TERM to this script reaches the command too.
    LD_PRELOAD="$lib${LD_PRELOAD:+:$LD_PRELOAD}" PLC_PORT="$port" "$@" <&0 &
    cmd_pid=$!
    trap 'kill $cmd_pid 2>/dev/null' INT TERM
    status=0
    while kill -0 $cmd_pid 2>/dev/null; do wait $cmd_pid || status=$?; done
    exit $status
fi
