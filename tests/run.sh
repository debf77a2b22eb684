#!/usr/bin/env bash
# The README's test command: makes sure PostgreSQL runs on this machine with a login for the
# tests, then builds the solution and runs its tests.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v pg_ctlcluster >/dev/null 2>&1 || [ -z "$(ls /usr/lib/postgresql 2>/dev/null)" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
PGVER=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_lsclusters -h | grep -q online; then
  pg_lsclusters -h | grep -q "^$PGVER main" || pg_createcluster "$PGVER" main >/dev/null
  pg_ctlcluster "$PGVER" main start
fi
for i in $(seq 1 30); do
  su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break
  sleep 1
done
su postgres -c "psql -qAtc \"select 1 from pg_roles where rolname='loan'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create role loan login superuser password 'loan'\""

export LOAN_PG="${LOAN_PG:-Host=localhost;Username=loan;Password=loan;Database=postgres}"
dotnet test Loan.sln -nologo
