-- The workflow definitions that the goods-request (1) and request-inquiry (2) jobs start, each with its
-- activities in order and each activity's actions (Refer lets the next executor be any active staff).
insert into workflowdefinition (id, name) values
    (1, 'درخواست کالا'),
    (2, 'درخواست استعلام')
on conflict do nothing;

insert into activitydefinition (id, workflowdefinitionid, sequencenumber, code, name) values
    ('00000001-0000-0000-0000-000000000001', 1, 1, 'RegisterRequestGood', 'ثبت درخواست کالا'),
    ('00000001-0000-0000-0000-000000000002', 1, 2, 'SetAmountFinal', 'تعیین مقدار نهایی'),
    ('00000001-0000-0000-0000-000000000003', 1, 3, 'ConfirmRequestGood', 'تایید درخواست کالا'),
    ('00000002-0000-0000-0000-000000000001', 2, 1, 'RegisterRequestInquiry', 'ثبت درخواست استعلام'),
    ('00000002-0000-0000-0000-000000000002', 2, 2, 'PriceInquiry', 'استعلام قیمت از تامین کننده'),
    ('00000002-0000-0000-0000-000000000003', 2, 3, 'CreateProforma', 'صدور پیش فاکتور'),
    ('00000002-0000-0000-0000-000000000004', 2, 4, 'ConfirmRequestInquiry', 'تایید درخواست استعلام')
on conflict do nothing;

insert into activityaction (id, activitydefinitionid, name, showallactivepersonels) values
    (1, '00000001-0000-0000-0000-000000000001', 'Confirm', false),
    (2, '00000001-0000-0000-0000-000000000001', 'Refer', true),
    (3, '00000001-0000-0000-0000-000000000002', 'Confirm', false),
    (4, '00000001-0000-0000-0000-000000000002', 'Refer', true),
    (5, '00000001-0000-0000-0000-000000000003', 'Confirm', false),
    (6, '00000001-0000-0000-0000-000000000003', 'Refer', true),
    (7, '00000002-0000-0000-0000-000000000001', 'Confirm', false),
    (8, '00000002-0000-0000-0000-000000000001', 'Refer', true),
    (9, '00000002-0000-0000-0000-000000000002', 'Confirm', false),
    (10, '00000002-0000-0000-0000-000000000002', 'Refer', true),
    (11, '00000002-0000-0000-0000-000000000003', 'Confirm', false),
    (12, '00000002-0000-0000-0000-000000000003', 'Refer', true),
    (13, '00000002-0000-0000-0000-000000000004', 'Confirm', false),
    (14, '00000002-0000-0000-0000-000000000004', 'Refer', true)
on conflict do nothing;
