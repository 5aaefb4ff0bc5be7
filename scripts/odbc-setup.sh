#!/bin/bash
# Builds the ODBC text driver stand-in (stubs/odbc-text) and registers it in stubs/odbc-text/etc/odbcinst.ini
# as "Microsoft Text Driver (*.txt; *.csv)". Safe to run again. unixODBC finds it only when ODBCSYSINI
# names that folder at run time: `source scripts/odbc-setup.sh` exports it (tests, start commands), or run
# the script and set the ODBCSYSINI=... it prints. Needs gcc, make, unixodbc, unixodbc-dev (scripts/setup.sh).
ODBC_TEXT_DIR="$(cd "$(dirname "${BASH_SOURCE[0]}")/../stubs/odbc-text" && pwd)"
make -s -C "$ODBC_TEXT_DIR" >&2 || { echo "odbc-setup: driver build failed" >&2; return 1 2>/dev/null || exit 1; }
mkdir -p "$ODBC_TEXT_DIR/etc"
cat > "$ODBC_TEXT_DIR/etc/odbcinst.ini" <<INI
[Microsoft Text Driver (*.txt; *.csv)]
Description=Delimited text files (stand-in, stubs/odbc-text)
Driver=$ODBC_TEXT_DIR/libodbctext.so
INI
touch "$ODBC_TEXT_DIR/etc/odbc.ini"
export ODBCSYSINI="$ODBC_TEXT_DIR/etc"
echo "ODBCSYSINI=$ODBCSYSINI"
