-- Kingshop back office: the tables the promotion screen (促销配置) reads and writes, and sample data
-- to try all that it does. Loading it again starts from the same data.
set client_min_messages = warning;
drop table if exists userright, usercustomer, kscustomer, goods, barcode, goodshandsend, options, operatelog, language cascade;

create table userright (userid varchar(20), module varchar(50), rightname varchar(20), primary key (userid, module, rightname));
create table kscustomer (kscustomer_id varchar(20) primary key, sellerno varchar(50) not null, platform int not null, isstop boolean not null default false);
create table usercustomer (userid varchar(20), kscustomer_id varchar(20) references kscustomer, primary key (userid, kscustomer_id));
create table goods (goodsid varchar(20) primary key, goodsname varchar(100) not null);
create table barcode (barcode varchar(30) primary key, goodsid varchar(20) not null references goods);
create table goodshandsend (
    id serial primary key,
    type varchar(20) not null,
    buybarcode varchar(30),
    paymentamount numeric(12, 2),
    sendquantity numeric(12, 2),
    sendbarcode varchar(30) not null,
    kscustomer_id varchar(20) not null,
    startdate timestamp not null,
    enddate timestamp not null,
    groupname varchar(50),
    grouptotal int,
    groupsentquantity int,
    isgroupsendadd boolean);
create table options (name varchar(50) primary key, value varchar(200));
create table operatelog (id serial primary key, logtype smallint, filename varchar(100), module varchar(50), operation varchar(50),
    content varchar(500), remark varchar(500), userid varchar(20), operatetime timestamp not null);
create table language (module varchar(50), key varchar(50), text varchar(200), primary key (module, key));

insert into userright values ('admin', 'KS_SalesPromotion', 'AddNew'), ('admin', 'KS_SalesPromotion', 'Modify'), ('admin', 'KS_SalesPromotion', 'DeleteRec');
insert into kscustomer values
    ('TB001', '天猫旗舰店', 1, false), ('TB002', '淘宝专营店', 1, false), ('TB003', '淘宝旧店', 1, true), ('JD001', '京东自营店', 2, false);
insert into usercustomer values ('admin', 'TB001'), ('admin', 'TB002'), ('admin', 'TB003'), ('admin', 'JD001');
insert into goods values ('G1001', '保温杯'), ('G1002', '杯套'), ('G2001', '运动水壶'), ('G3001', '环保购物袋'), ('G9001', '试用装');
insert into barcode values
    ('6901001', 'G1001'), ('6901002', 'G1001'), ('6901003', 'G1002'), ('6902001', 'G2001'), ('6903001', 'G3001');
insert into goodshandsend (type, buybarcode, paymentamount, sendquantity, sendbarcode, kscustomer_id, startdate, enddate, groupname, grouptotal, groupsentquantity, isgroupsendadd) values
    ('买就送', '6901001', 0, 1, '6901003', 'TB001', '2026-01-01 00:00', '2026-12-31 23:59', 'A01', 100, 5, false),
    ('买N送N', '6902001', 0, 2, '6903001', 'TB002', '2026-03-01 00:00', '2026-06-30 23:59', '', 0, 0, false),
    ('满就送', null, 199, 1, '6903001', 'TB001', '2026-05-01 00:00', '2026-05-31 23:59', '', 50, 0, true),
    ('全店买就送', null, 0, 1, '6901003', 'TB002', '2026-11-01 00:00', '2026-11-11 23:59', '', 0, 0, false);
insert into options values ('KS2_GoodsLevelSetting', '买就送');
insert into language values ('Common', 'PleaseSelectOneRow', '请选择一行'), ('Common', 'GoodsOrZhuJiMa', '货号');
