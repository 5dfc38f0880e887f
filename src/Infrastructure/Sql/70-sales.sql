-- Sales: the allocation (tashim) of customers' payments to their sale contracts.

-- The sale contracts (exports) of a customer, or one contract: each contract's total with VAT, what payments
-- cover (totalpricetashim), what remains (mandehtashim) and payoffdate, the latest due day of the payments
-- covering it. Without allexport only the contracts that still have a remainder.
create or replace function casstpPortionAllExport(fkftreater int default null, fkfcontract int default null, allexport boolean default false)
returns table(gettype text, serial text, totalprice bigint, actiondate text, totalpricetashim bigint, mandehtashim bigint,
              memo text, fkftype int, pkf int, fkftreater int, seller text, payoffdate text, estimate text, storeno text,
              treaterofficial text)
language sql stable as $$
    select 'فاکتور فروش', c.serial::text, l.total, c.contractdate, a.covered, l.total - a.covered, c.memo, 1,
           c.pkfcontract, c.fkftreater, coalesce(sl.fullname, sl.name), a.paidon,
           case when l.estimate then 'برآوردی' else 'قطعی' end, c.storeno, coalesce(t.fullname, t.name)
    from salcontract c
    cross join lateral (select coalesce(sum(d.totalprice + round(d.totalpricevattax)::bigint), 0)::bigint as total,
                               coalesce(bool_or(d.estimate), false) as estimate
                        from salcontractdetail d where d.fkfcontract = c.pkfcontract) l
    cross join lateral (select coalesce(sum(pd.price), 0)::bigint as covered,
                               max(coalesce(nullif(p.payoffdate, ''), p.actiondate)) as paidon
                        from casportiondetail pd join casportion p on p.pkfportion = pd.fkfportion
                        where pd.fkfcontract = c.pkfcontract) a
    left join gentreater t on t.pkftreater = c.fkftreater
    left join gentreater sl on sl.pkftreater = c.fkfseller
    where ($1 is null or c.fkftreater = $1) and ($2 is null or c.pkfcontract = $2) and ($3 or l.total > a.covered)
    order by c.contractdate, c.pkfcontract
$$;

-- The payments (imports) of a customer: each one's amount, what is allocated of it (totalpricetashim) and what
-- is not yet (mandehtashim); a payment without a due day is due the day it was received. Without allimport only
-- the payments not wholly allocated.
create or replace function casstpPortionAllImport(fkftreater int default null, allimport boolean default false)
returns table(gettype text, serial text, totalprice bigint, actiondate text, payoffdate text, totalpricetashim bigint,
              mandehtashim bigint, memo text, fkftype int, pkf int, fkftreater int)
language sql stable as $$
    select case p.fkftype when 1 then 'نقد' when 2 then 'چک' else 'دریافت' end, p.serial, p.totalprice, p.actiondate,
           coalesce(nullif(p.payoffdate, ''), p.actiondate), a.allocated, p.totalprice - a.allocated, p.memo, p.fkftype, p.pkfportion, p.fkftreater
    from casportion p
    cross join lateral (select coalesce(sum(pd.price), 0)::bigint as allocated
                        from casportiondetail pd where pd.fkfportion = p.pkfportion) a
    where ($1 is null or p.fkftreater = $1) and ($2 or p.totalprice > a.allocated)
    order by p.actiondate, p.pkfportion
$$;
