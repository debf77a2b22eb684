-- Stands in for what the bank's SQL Server has built in and PostgreSQL lacks: the part of the SQL
-- Server replacement that lives in the database. Run it on a fresh database before db/schema.sql.
-- The replacement's rewriter (TSql.cs) quotes the unit of DATEADD/DATEDIFF for the functions here.

-- Text compares without case, as under SQL Server's default collation: db/schema.sql types its
-- text columns citext.
create extension if not exists citext;

-- ISNULL(a, b): b when a is null, in the type both share.
create or replace function isnull(a anycompatible, b anycompatible) returns anycompatible
  language sql immutable as 'select coalesce(a, b)';

create or replace function year(d timestamp) returns integer language sql immutable as 'select extract(year from d)::integer';
create or replace function month(d timestamp) returns integer language sql immutable as 'select extract(month from d)::integer';
create or replace function day(d timestamp) returns integer language sql immutable as 'select extract(day from d)::integer';

-- '+' joins text (null when either side is null, as SQL Server does) into text that compares without
-- case; a leading '+' leaves text as it is.
create or replace function text_plus(a text, b text) returns citext language sql immutable as 'select a || b';
create operator + (leftarg = text, rightarg = text, function = text_plus);
create or replace function text_unary_plus(a text) returns text language sql immutable as 'select a';
create operator + (rightarg = text, function = text_unary_plus);

-- DATEADD(unit, n, d): n whole months (month) or days (dd), the units the module uses.
create or replace function dateadd(u text, n numeric, d timestamp) returns timestamp language sql immutable as $$
  select d + trunc(n) * case
    when lower(u) = 'month' then interval '1 month'
    when lower(u) = 'dd' then interval '1 day' end $$;

-- DATEDIFF(month, a, b): the number of month boundaries crossed from a to b.
create or replace function datediff(u text, a timestamp, b timestamp) returns integer language sql immutable as $$
  select (case
    when lower(u) = 'month' then (extract(year from b) - extract(year from a)) * 12 + extract(month from b) - extract(month from a)
    end)::integer $$;

-- A date compared in order with '' (dt >= ''): SQL Server reads the '' as 1 Jan 1900. The rewriter
-- marks such a '' as text, so these operators take it.
create or replace function text_to_timestamp(t text) returns timestamp language sql immutable as
  $$ select case when t = '' then timestamp '1900-01-01' else t::timestamp end $$;
create or replace function timestamp_ge_text(d timestamp, t text) returns boolean language sql immutable as 'select d >= text_to_timestamp(t)';
create or replace function timestamp_gt_text(d timestamp, t text) returns boolean language sql immutable as 'select d > text_to_timestamp(t)';
create or replace function timestamp_le_text(d timestamp, t text) returns boolean language sql immutable as 'select d <= text_to_timestamp(t)';
create or replace function timestamp_lt_text(d timestamp, t text) returns boolean language sql immutable as 'select d < text_to_timestamp(t)';
create operator >= (leftarg = timestamp, rightarg = text, function = timestamp_ge_text);
create operator > (leftarg = timestamp, rightarg = text, function = timestamp_gt_text);
create operator <= (leftarg = timestamp, rightarg = text, function = timestamp_le_text);
create operator < (leftarg = timestamp, rightarg = text, function = timestamp_lt_text);
