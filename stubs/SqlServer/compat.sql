-- Stands in for what the bank's SQL Server has built in and PostgreSQL lacks: the part of the SQL
-- Server replacement that lives in the database. Run it on a fresh database before db/schema.sql.
-- The replacement's rewriter (TSql.cs) quotes the unit of DATEADD/DATEDIFF for the functions here.

-- Text compares without case, as under SQL Server's default collation: db/schema.sql types its
-- text columns citext.
create extension if not exists citext;

-- ISNULL(a, b): b when a is null, in the type both share.
create or replace function isnull(a anycompatible, b anycompatible) returns anycompatible
  language sql immutable as 'select coalesce(a, b)';

-- LEN ignores trailing blanks; CHARINDEX is 1-based, 0 when not found.
create or replace function len(s text) returns integer language sql immutable as 'select length(rtrim(s))';
create or replace function charindex(f text, s text, start integer default 1) returns integer language sql immutable as
  'select case when strpos(substr(s, greatest(start, 1)), f) = 0 then 0 else strpos(substr(s, greatest(start, 1)), f) + greatest(start, 1) - 1 end';

create or replace function getdate() returns timestamp language sql stable as 'select localtimestamp(3)';
create or replace function year(d timestamp) returns integer language sql immutable as 'select extract(year from d)::integer';
create or replace function month(d timestamp) returns integer language sql immutable as 'select extract(month from d)::integer';
create or replace function day(d timestamp) returns integer language sql immutable as 'select extract(day from d)::integer';

-- '+' joins text (null when either side is null, as SQL Server does) into text that compares without
-- case; a leading '+' leaves text as it is.
create or replace function text_plus(a text, b text) returns citext language sql immutable as 'select a || b';
create operator + (leftarg = text, rightarg = text, function = text_plus);
create or replace function text_unary_plus(a text) returns text language sql immutable as 'select a';
create operator + (rightarg = text, function = text_unary_plus);

-- datetime +/- a number adds or takes days.
create or replace function timestamp_plus_days(d timestamp, n numeric) returns timestamp language sql immutable as 'select d + n * interval ''1 day''';
create operator + (leftarg = timestamp, rightarg = numeric, function = timestamp_plus_days);
create or replace function timestamp_minus_days(d timestamp, n numeric) returns timestamp language sql immutable as 'select d - n * interval ''1 day''';
create operator - (leftarg = timestamp, rightarg = numeric, function = timestamp_minus_days);

-- DATEADD(unit, n, d): n whole units (year yy yyyy, quarter qq q, month mm m, week wk ww,
-- hour hh, minute mi n, second ss s; anything else is days: day dd d dy y dw).
create or replace function dateadd(u text, n numeric, d timestamp) returns timestamp language sql immutable as $$
  select d + trunc(n) * case
    when lower(u) in ('year', 'yy', 'yyyy') then interval '1 year'
    when lower(u) in ('quarter', 'qq', 'q') then interval '3 months'
    when lower(u) in ('month', 'mm', 'm') then interval '1 month'
    when lower(u) in ('week', 'wk', 'ww') then interval '7 days'
    when lower(u) in ('hour', 'hh') then interval '1 hour'
    when lower(u) in ('minute', 'mi', 'n') then interval '1 minute'
    when lower(u) in ('second', 'ss', 's') then interval '1 second'
    else interval '1 day' end $$;

-- DATEDIFF(unit, a, b): the number of unit boundaries crossed from a to b (weeks start on Sunday).
create or replace function datediff(u text, a timestamp, b timestamp) returns integer language sql immutable as $$
  select (case
    when lower(u) in ('year', 'yy', 'yyyy') then extract(year from b) - extract(year from a)
    when lower(u) in ('quarter', 'qq', 'q') then (extract(year from b) - extract(year from a)) * 4 + extract(quarter from b) - extract(quarter from a)
    when lower(u) in ('month', 'mm', 'm') then (extract(year from b) - extract(year from a)) * 12 + extract(month from b) - extract(month from a)
    when lower(u) in ('week', 'wk', 'ww') then ((b::date - extract(dow from b)::integer) - (a::date - extract(dow from a)::integer)) / 7
    when lower(u) in ('hour', 'hh') then extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600
    when lower(u) in ('minute', 'mi', 'n') then extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60
    when lower(u) in ('second', 'ss', 's') then extract(epoch from date_trunc('second', b) - date_trunc('second', a))
    else b::date - a::date end)::integer $$;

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
