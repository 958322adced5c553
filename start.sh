#!/usr/bin/env bash
# Starts the program: the toolbox host. The host comes with the toolbox plug-in folders (010, 005).
echo "start.sh: the toolbox host is not in the build yet (folders 010 and 005 come later)." >&2
exit 1
