-- The dashboards' procedures (Features/Reports, called through ISqlRunService.GetSPRun).
-- Contacts: a contact's date is that of its first campaign session (the session it was entered with); the
-- *_MiladiDate procedures take Gregorian dates ('2024-05-01'). Proformas and contracts (the sales) carry Persian
-- dates ('1403/05/12'): a month is given as its prefix ('1403/05'), a year as '1403'. A proforma of status 3 is
-- cancelled. Rates are whole percents: of growth against the older period, or of a share.

create or replace function rpt_growth_rate(current_value numeric, old_value numeric) returns int
language sql immutable as $$
    select (case when coalesce(old_value, 0) = 0 then case when coalesce(current_value, 0) > 0 then 100 else 0 end
                 else round((current_value - old_value) * 100 / old_value) end)::int
$$;

create or replace function rpt_contact_dates() returns table(pkfcontact int, fkftreater int, contactdate date)
language sql stable as $$
    select c.pkfcontact, c.fkftreater, min(s.createddate)::date
    from crmcontact c join crmcampaignsession s on s.fkfcontact = c.pkfcontact
    group by c.pkfcontact, c.fkftreater
$$;

-- Each proforma with its amount: its lines' quantity (amount1 or amount2 by calc base) times fee, less discounts.
create or replace function rpt_proforma_amounts() returns table(pkfproforma int, proformadate text, fkfstatus int, amount numeric)
language sql stable as $$
    select p.pkfproforma, p.proformadate, p.fkfstatus,
           coalesce(sum((case when d.calcbase = 1 then d.amount1 else d.amount2 end) * d.fee::numeric
                         * (1 - d.discountpercent / 100) - d.discountp), 0)
    from salproforma p
    left join salproformadetail d on d.fkfproforma = p.pkfproforma and not coalesce(d.isdeleted, false)
    group by p.pkfproforma
$$;

-- Each contract (a sale) with its treater, date and amount (its lines' total price, VAT apart).
create or replace function rpt_sale_amounts() returns table(pkfcontract int, fkftreater int, contractdate text, amount bigint)
language sql stable as $$
    select c.pkfcontract, c.fkftreater, c.contractdate, coalesce(sum(d.totalprice), 0)::bigint
    from salcontract c left join salcontractdetail d on d.fkfcontract = c.pkfcontract
    group by c.pkfcontract
$$;

-- Contacts entered between the dates, and their growth against the older period.
create or replace function rptstpdashboardcontactall_miladidate(month_from text, month_to text, monthold_from text, monthold_to text)
returns table(rate int, total bigint)
language sql stable as $$
    with d as (select contactdate from rpt_contact_dates()),
         now_ as (select count(*) as n from d where contactdate between month_from::date and month_to::date),
         old_ as (select count(*) as n from d where contactdate between monthold_from::date and monthold_to::date)
    select rpt_growth_rate(now_.n, old_.n), now_.n from now_, old_
$$;

-- Of the contacts entered between the dates, those that became treaters (customers), and their share.
create or replace function rptstpdashboardcontactconvert_miladidate(month_from text, month_to text)
returns table(rate int, total bigint)
language sql stable as $$
    select (case when count(*) = 0 then 0 else round(count(fkftreater) * 100.0 / count(*)) end)::int, count(fkftreater)
    from rpt_contact_dates() where contactdate between month_from::date and month_to::date
$$;

-- The contacts entered in each month between the dates (title 'YYYY-MM'), and each month's share of them.
create or replace function rptstpdashboardcontactinmonth_miladidate(month_from text, month_to text)
returns table(title text, rate int, total int)
language sql stable as $$
    with d as (select to_char(contactdate, 'YYYY-MM') as m from rpt_contact_dates()
               where contactdate between month_from::date and month_to::date),
         months as (select to_char(g, 'YYYY-MM') as m
                    from generate_series(date_trunc('month', month_from::date), month_to::date, interval '1 month') g)
    select months.m, (case when (select count(*) from d) = 0 then 0
                           else round(count(d.m) * 100.0 / (select count(*) from d)) end)::int, count(d.m)::int
    from months left join d on d.m = months.m
    group by months.m order by months.m
$$;

-- The month's proformas' amount, and its growth against the older month.
create or replace function rptstpdashboardproformaall(month text, monthold text)
returns table(rate int, total bigint)
language sql stable as $$
    with p as (select proformadate, amount from rpt_proforma_amounts()),
         now_ as (select coalesce(sum(amount), 0) as n from p where proformadate like month || '%'),
         old_ as (select coalesce(sum(amount), 0) as n from p where proformadate like monthold || '%')
    select rpt_growth_rate(now_.n, old_.n), round(now_.n)::bigint from now_, old_
$$;

-- The month's cancelled proformas, and their growth against the older month.
create or replace function rptstpdashboardcancelproforma(month text, monthold text)
returns table(rate int, total bigint)
language sql stable as $$
    with p as (select proformadate from salproforma where fkfstatus = 3),
         now_ as (select count(*) as n from p where proformadate like month || '%'),
         old_ as (select count(*) as n from p where proformadate like monthold || '%')
    select rpt_growth_rate(now_.n, old_.n), now_.n from now_, old_
$$;

-- The month's sales, and their growth against the older month (none when no older month is given).
create or replace function rptstpdashboardsaleinmonth(month text, monthold text)
returns table(rate int, total bigint)
language sql stable as $$
    with s as (select contractdate, amount from rpt_sale_amounts()),
         now_ as (select coalesce(sum(amount), 0) as n from s where contractdate like month || '%'),
         old_ as (select coalesce(sum(amount), 0) as n from s where contractdate like monthold || '%')
    select rpt_growth_rate(now_.n, old_.n), now_.n::bigint from now_, old_
$$;

-- The year's sales in each of its twelve months (month 'YYYY/MM').
create or replace function rptstpdashboardsaleinyear(year text)
returns table(month text, total bigint)
language sql stable as $$
    select m.label, coalesce(sum(s.amount), 0)::bigint
    from (select year || '/' || lpad(g::text, 2, '0') as label from generate_series(1, 12) g) m
    left join rpt_sale_amounts() s on s.contractdate like m.label || '%'
    group by m.label order by m.label
$$;

-- The treaters who bought in the month, and their growth against the older month.
create or replace function rptstpdashboardtreaterall(month text, monthold text)
returns table(rate int, total bigint)
language sql stable as $$
    with s as (select fkftreater, contractdate from rpt_sale_amounts() where fkftreater is not null),
         now_ as (select count(distinct fkftreater) as n from s where contractdate like month || '%'),
         old_ as (select count(distinct fkftreater) as n from s where contractdate like monthold || '%')
    select rpt_growth_rate(now_.n, old_.n), now_.n from now_, old_
$$;

-- Each treater's purchases in the month, largest first, with its percent of the month's sales.
create or replace function rptstpdashboardtreaterdetails(month text)
returns table(title text, amount bigint, rate double precision)
language sql stable as $$
    with s as (select fkftreater, sum(amount) as amount from rpt_sale_amounts()
               where fkftreater is not null and contractdate like month || '%' group by fkftreater)
    select coalesce(t.fullname, t.name, t.treatercode, s.fkftreater::text), s.amount::bigint,
           round(s.amount * 100.0 / nullif(sum(s.amount) over (), 0), 2)::double precision
    from s left join gentreater t on t.pkftreater = s.fkftreater
    order by s.amount desc
$$;
