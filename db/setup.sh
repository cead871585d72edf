#!/usr/bin/env bash
# Starts the machine's PostgreSQL 15, makes the kingshop role and database when missing and loads
# db/kingshop.sql into it. Run as root from the repository root: bash db/setup.sh
set -euo pipefail
cd "$(dirname "$0")"
pg_ctlcluster 15 main start 2>/dev/null || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtAc \"$1\""; }
[ -n "$(psql_admin "select 1 from pg_roles where rolname = 'kingshop'")" ] ||
  psql_admin "create role kingshop login password 'kingshop' createdb"
[ -n "$(psql_admin "select 1 from pg_database where datname = 'kingshop'")" ] ||
  psql_admin "create database kingshop owner kingshop"
PGPASSWORD=kingshop psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U kingshop -d kingshop -f kingshop.sql
