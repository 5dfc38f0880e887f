#!/usr/bin/env bash
# Prepares the local PostgreSQL that the program and its tests use: installs PostgreSQL where it is
# missing, starts the cluster, and creates the role and database named in src/appsettings.json.
# Safe to run again.
set -euo pipefail

role=crm
password=crm
database=crm

if ! command -v pg_lsclusters >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if [ -z "$(pg_lsclusters -h)" ]; then
  pg_createcluster 15 main >/dev/null
fi
read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$version" "$cluster" start >/dev/null 2>&1 || true
for _ in $(seq 1 30); do
  su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break
  sleep 1
done

as_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt -c \"$1\""; }
if [ "$(as_postgres "select 1 from pg_roles where rolname='$role'")" != 1 ]; then
  as_postgres "create role $role login createdb password '$password'"
fi
if [ "$(as_postgres "select 1 from pg_database where datname='$database'")" != 1 ]; then
  as_postgres "create database $database owner $role"
fi
echo "PostgreSQL $version/$cluster is up on 127.0.0.1:5432 with role $role and database $database."
