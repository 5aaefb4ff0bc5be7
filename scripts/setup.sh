#!/bin/bash
# Installs what a new Debian machine needs to build, run and test the project.
set -e
export DEBIAN_FRONTEND=noninteractive
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v isql >/dev/null \
   || [ ! -f /usr/include/sql.h ] || ! command -v import >/dev/null || ! command -v xdg-open >/dev/null || ! command -v openssl >/dev/null; then
    apt-get update -qq
    apt-get install -y -qq mono-complete xvfb xauth imagemagick unixodbc unixodbc-dev make gcc xdg-utils openssl >/dev/null
fi
