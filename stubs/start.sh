#!/usr/bin/env bash
# Starts the built program here with its stand-ins: the update and ad server stand-in on
# 127.0.0.1:8765 serving the folder updates/ beside the exe (the UpdateServer setting is pointed
# at it), the browser stand-in stubs/bin on PATH, and Xvfb when there is no DISPLAY.
set -eu
stubs="$(cd "$(dirname "$0")" && pwd)"
cd "$stubs/../src/bin/Debug/net48"
mkdir -p updates
python3 "$stubs/update_server.py" updates 8765 & server=$!
trap 'kill $server' EXIT
sed -i 's#"UpdateServer" value="[^"]*"#"UpdateServer" value="http://127.0.0.1:8765/"#' WinFormsApp1.exe.config
export PATH="$stubs/bin:$PATH" MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono WinFormsApp1.exe; else xvfb-run -a -s "-screen 0 1920x1200x24" mono WinFormsApp1.exe; fi
