-- Zebra7 のデータベース（現在の版）。psql -f で新しいデータベースに流す。
-- 管理者：ユーザＩＤ admin、パスワード zebra7（レベル３の利用者：user3 / user3）

create table info_table (table_no integer primary key, name_j text, name_e text, use boolean, is_master boolean,
  level_2_r boolean not null default true, level_2_w boolean not null default true,
  level_3_r boolean not null default true, level_3_w boolean not null default true,
  level_4_r boolean not null default true, level_4_w boolean not null default false,
  level_5_r boolean not null default true, level_5_w boolean not null default false);
create table info_field (table_no integer, field_no integer, name_e text, name_j text, data_type text,
  is_keyfield boolean, data_size integer, sansyou_table text, ime_on boolean, width integer, height integer,
  orderby integer, primary key (table_no, field_no));
create table meisyou_master (table_no integer, field_no integer, item_no integer, item_name text,
  primary key (table_no, field_no, item_no));
create table haizoku_master (haizoku_no integer primary key, haizoku_name text, parent_haizoku_no integer);
create table keisanshiki (field_no integer primary key, data_type text, koumokumei text, shiki text, doit boolean);
create table kijyunbi (user_id text primary key, kijyunbi date);
create table kensaku_kekka (user_id text, kensaku_no integer, kojin_cd text);
create table klist_items (user_id text, pos integer, table_no integer, field_no integer, primary key (user_id, pos));
create table user_main (user_id text primary key, passwd text, level integer, shimei text);
create table curr_user (user_id text, login_computer text, login_time timestamp);
create table user_log (nichiji timestamp, user_id text, tanmatsu text, koui text);

create table kmaster (kojin_cd text primary key, sei text, mei text, ksei text, kmei text, rsei text, rmei text,
  sex integer, birthday date, ageyy integer, agemm integer, joindate date, keizokuyy integer, keizokumm integer,
  quitdate date, quitreason text, syain_kubun integer, join_kubun integer, mail text, image_face oid, my_number text);

create table kaddr (kojin_cd text, eda integer, kaisi_bi date, zip text, addr1 text, addr2 text, tel text, user_order integer default 0, primary key (kojin_cd, eda));
create table khaizoku (kojin_cd text, eda integer, hatsureibi date, haizoku1 integer, haizoku2 integer, haizoku3 integer, jirei text, user_order integer default 0, primary key (kojin_cd, eda));
create table kyakusyoku (kojin_cd text, eda integer, hatsureibi date, yakusyoku integer, bikou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kshikaku (kojin_cd text, eda integer, syutokubi date, shikaku integer, bikou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kkazoku (kojin_cd text, eda integer, sei text, mei text, ksei text, zokugara integer, birthday date, deathday date, ageyy integer, agemm integer, fuyou boolean, user_order integer default 0, deathyy integer, deathmm integer, my_number text, primary key (kojin_cd, eda));
create table kmenkyo (kojin_cd text, eda integer, syutokubi date, menkyo integer, bangou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kgakureki (kojin_cd text, eda integer, sotsugyoubi date, gakkou text, gakka text, user_order integer default 0, primary key (kojin_cd, eda));
create table kkenshin (kojin_cd text, eda integer, jisshibi date, shinchou numeric, taijyu numeric, eyel numeric, eyer numeric, user_order integer default 0, primary key (kojin_cd, eda));
create table kbangou (kojin_cd text, eda integer, bangou_syu integer, bangou text, kaisi_bi date, user_order integer default 0, primary key (kojin_cd, eda));
create table kshinkoku (kojin_cd text, eda integer, shinkokubi date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kkouka (kojin_cd text, eda integer, kouka_bi date, hyouka integer, user_order integer default 0, primary key (kojin_cd, eda));
create table kmoney (kojin_cd text, eda integer, kaisi_bi date, kihonkyu numeric, teate numeric, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree1 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree2 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree3 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree4 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree5 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree6 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree7 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kfree8 (kojin_cd text, eda integer, hiduke date, naiyou text, user_order integer default 0, primary key (kojin_cd, eda));
create table kcalc (kojin_cd text, eda integer, calc1 text, calc2 text, calc3 text, calc4 text, calc5 text, user_order integer default 0, primary key (kojin_cd, eda));

insert into info_table (table_no, name_j, name_e, use, is_master) values
  (1, '個人マスタ', 'kmaster', true, true),
  (2, '住所', 'kaddr', true, false),
  (3, '配属', 'khaizoku', true, false),
  (4, '役職', 'kyakusyoku', true, false),
  (5, '資格', 'kshikaku', true, false),
  (6, '家族', 'kkazoku', true, false),
  (7, '免許', 'kmenkyo', true, false),
  (8, '学歴', 'kgakureki', true, false),
  (9, '健康診断', 'kkenshin', true, false),
  (10, '番号', 'kbangou', true, false),
  (11, '申告', 'kshinkoku', true, false),
  (12, '考課', 'kkouka', true, false),
  (13, '給与', 'kmoney', true, false),
  (14, 'フリー1', 'kfree1', true, false),
  (15, 'フリー2', 'kfree2', true, false),
  (16, 'フリー3', 'kfree3', true, false),
  (17, 'フリー4', 'kfree4', true, false),
  (18, 'フリー5', 'kfree5', true, false),
  (19, 'フリー6', 'kfree6', true, false),
  (20, 'フリー7', 'kfree7', true, false),
  (21, 'フリー8', 'kfree8', true, false),
  (22, '計算', 'kcalc', true, false);

insert into info_field (table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values
  (1, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 1),
  (1, 2, 'sei', '姓', 'text', false, 0, '', true, 0, 0, 0),
  (1, 3, 'mei', '名', 'text', false, 0, '', true, 0, 0, 0),
  (1, 4, 'ksei', 'カナ姓', 'text', false, 0, '', true, 0, 0, 0),
  (1, 5, 'kmei', 'カナ名', 'text', false, 0, '', true, 0, 0, 0),
  (1, 6, 'rsei', 'ローマ字姓', 'text', false, 0, '', true, 0, 0, 0),
  (1, 7, 'rmei', 'ローマ字名', 'text', false, 0, '', true, 0, 0, 0),
  (1, 8, 'sex', '性別', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (1, 9, 'birthday', '生年月日', 'date', false, 0, '', false, 0, 0, 0),
  (1, 10, 'ageyy', '年齢・年', 'integer', false, 0, '', false, 0, 0, 0),
  (1, 11, 'agemm', '年齢・月', 'integer', false, 0, '', false, 0, 0, 0),
  (1, 12, 'joindate', '入社日', 'date', false, 0, '', false, 0, 0, 0),
  (1, 13, 'keizokuyy', '勤続・年', 'integer', false, 0, '', false, 0, 0, 0),
  (1, 14, 'keizokumm', '勤続・月', 'integer', false, 0, '', false, 0, 0, 0),
  (1, 15, 'quitdate', '退職日', 'date', false, 0, '', false, 0, 0, 0),
  (1, 16, 'quitreason', '退職理由', 'text', false, 0, '', true, 0, 0, 0),
  (1, 17, 'syain_kubun', '社員区分', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (1, 18, 'join_kubun', '入社区分', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (1, 19, 'mail', 'メール', 'text', false, 0, '', true, 0, 0, 0),
  (1, 20, 'image_face', '顔写真', 'oid', false, 0, '', false, 100, 120, 0),
  (1, 21, 'my_number', 'マイナンバー', 'text', false, 0, '', true, 0, 0, 0),
  (2, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (2, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (2, 3, 'kaisi_bi', '開始日', 'date', false, 0, '', false, 0, 0, 1),
  (2, 4, 'zip', '郵便番号', 'text', false, 0, '', true, 0, 0, 0),
  (2, 5, 'addr1', '住所', 'text', false, 0, '', true, 0, 0, 0),
  (2, 6, 'addr2', '方書', 'text', false, 0, '', true, 0, 0, 0),
  (2, 7, 'tel', '電話番号', 'text', false, 0, '', true, 0, 0, 0),
  (2, 12, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (3, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (3, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (3, 3, 'hatsureibi', '発令日', 'date', false, 0, '', false, 0, 0, 1),
  (3, 4, 'haizoku1', '所属1', 'integer', false, 0, 'haizoku_master', false, 0, 0, 0),
  (3, 5, 'haizoku2', '所属2', 'integer', false, 0, 'haizoku_master', false, 0, 0, 0),
  (3, 6, 'haizoku3', '所属3', 'integer', false, 0, 'haizoku_master', false, 0, 0, 0),
  (3, 7, 'jirei', '事例', 'text', false, 0, '', true, 0, 0, 0),
  (3, 9, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (4, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (4, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (4, 3, 'hatsureibi', '発令日', 'date', false, 0, '', false, 0, 0, 1),
  (4, 4, 'yakusyoku', '役職', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (4, 5, 'bikou', '備考', 'text', false, 0, '', true, 0, 0, 0),
  (4, 7, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (5, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (5, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (5, 3, 'syutokubi', '取得日', 'date', false, 0, '', false, 0, 0, 1),
  (5, 4, 'shikaku', '資格', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (5, 5, 'bikou', '備考', 'text', false, 0, '', true, 0, 0, 0),
  (5, 10, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (6, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (6, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (6, 3, 'sei', '姓', 'text', false, 0, '', true, 0, 0, 0),
  (6, 4, 'mei', '名', 'text', false, 0, '', true, 0, 0, 0),
  (6, 5, 'ksei', 'カナ姓', 'text', false, 0, '', true, 0, 0, 0),
  (6, 6, 'zokugara', '続柄', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (6, 7, 'birthday', '生年月日', 'date', false, 0, '', false, 0, 0, 1),
  (6, 8, 'deathday', '死亡日', 'date', false, 0, '', false, 0, 0, 0),
  (6, 9, 'ageyy', '年齢・年', 'integer', false, 0, '', false, 0, 0, 0),
  (6, 10, 'agemm', '年齢・月', 'integer', false, 0, '', false, 0, 0, 0),
  (6, 11, 'fuyou', '扶養', 'boolean', false, 0, '', false, 0, 0, 0),
  (6, 22, 'deathyy', '死後・年', 'integer', false, 0, '', false, 0, 0, 0),
  (6, 23, 'deathmm', '死後・月', 'integer', false, 0, '', false, 0, 0, 0),
  (6, 25, 'my_number', 'マイナンバー', 'text', false, 0, '', true, 0, 0, 0),
  (6, 24, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (7, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (7, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (7, 3, 'syutokubi', '取得日', 'date', false, 0, '', false, 0, 0, 1),
  (7, 4, 'menkyo', '免許', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (7, 5, 'bangou', '免許番号', 'text', false, 0, '', true, 0, 0, 0),
  (7, 9, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (8, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (8, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (8, 3, 'sotsugyoubi', '卒業日', 'date', false, 0, '', false, 0, 0, 1),
  (8, 4, 'gakkou', '学校名', 'text', false, 0, '', true, 0, 0, 0),
  (8, 5, 'gakka', '学部・学科', 'text', false, 0, '', true, 0, 0, 0),
  (8, 12, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (9, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (9, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (9, 3, 'jisshibi', '実施日', 'date', false, 0, '', false, 0, 0, 1),
  (9, 4, 'shinchou', '身長', 'numeric', false, 0, '', false, 0, 0, 0),
  (9, 5, 'taijyu', '体重', 'numeric', false, 0, '', false, 0, 0, 0),
  (9, 8, 'eyel', '視力・左', 'numeric', false, 0, '', false, 0, 0, 0),
  (9, 9, 'eyer', '視力・右', 'numeric', false, 0, '', false, 0, 0, 0),
  (9, 15, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (10, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (10, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (10, 3, 'bangou_syu', '番号の種類', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (10, 4, 'bangou', '番号', 'text', false, 0, '', true, 0, 0, 0),
  (10, 5, 'kaisi_bi', '開始日', 'date', false, 0, '', false, 0, 0, 1),
  (10, 13, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (11, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (11, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (11, 3, 'shinkokubi', '申告日', 'date', false, 0, '', false, 0, 0, 1),
  (11, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (11, 14, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (12, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (12, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (12, 3, 'kouka_bi', '考課日', 'date', false, 0, '', false, 0, 0, 1),
  (12, 4, 'hyouka', '評価', 'integer', false, 0, 'meisyou_master', false, 0, 0, 0),
  (12, 11, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (13, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (13, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (13, 3, 'kaisi_bi', '適用日', 'date', false, 0, '', false, 0, 0, 1),
  (13, 4, 'kihonkyu', '基本給', 'numeric', false, 0, '', false, 0, 0, 0),
  (13, 5, 'teate', '手当', 'numeric', false, 0, '', false, 0, 0, 0),
  (13, 36, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (14, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (14, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (14, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (14, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (14, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (15, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (15, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (15, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (15, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (15, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (16, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (16, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (16, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (16, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (16, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (17, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (17, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (17, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (17, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (17, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (18, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (18, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (18, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (18, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (18, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (19, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (19, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (19, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (19, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (19, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (20, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (20, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (20, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (20, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (20, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (21, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (21, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (21, 3, 'hiduke', '日付', 'date', false, 0, '', false, 0, 0, 1),
  (21, 4, 'naiyou', '内容', 'text', false, 0, '', true, 0, 0, 0),
  (21, 17, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0),
  (22, 1, 'kojin_cd', '個人コード', 'text', true, 0, '', false, 0, 0, 0),
  (22, 2, 'eda', '枝番', 'integer', true, 0, '', false, 0, 0, 0),
  (22, 3, 'calc1', '計算1', 'text', false, 0, '', true, 0, 0, 1),
  (22, 4, 'calc2', '計算2', 'text', false, 0, '', true, 0, 0, 0),
  (22, 5, 'calc3', '計算3', 'text', false, 0, '', true, 0, 0, 0),
  (22, 6, 'calc4', '計算4', 'text', false, 0, '', true, 0, 0, 0),
  (22, 7, 'calc5', '計算5', 'text', false, 0, '', true, 0, 0, 0),
  (22, 63, 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0);

insert into meisyou_master (table_no, field_no, item_no, item_name) values
  (1, 8, 1, '男性'), (1, 8, 2, '女性'),
  (1, 17, 1, '正社員'), (1, 17, 2, '契約社員'), (1, 17, 3, 'パート'),
  (1, 18, 1, '新卒'), (1, 18, 2, '中途'),
  (4, 4, 1, '部長'), (4, 4, 2, '課長'), (4, 4, 3, '係長'),
  (5, 4, 1, '簿記２級'), (5, 4, 2, '基本情報技術者'),
  (6, 6, 1, '配偶者'), (6, 6, 2, '子'), (6, 6, 3, '父'), (6, 6, 4, '母'),
  (7, 4, 1, '普通自動車'), (7, 4, 2, 'フォークリフト'),
  (10, 3, 1, '基礎年金番号'), (10, 3, 2, '雇用保険番号'),
  (12, 4, 1, 'Ｓ'), (12, 4, 2, 'Ａ'), (12, 4, 3, 'Ｂ'), (12, 4, 4, 'Ｃ');

insert into haizoku_master (haizoku_no, haizoku_name, parent_haizoku_no) values
  (1, '本社', 0), (2, '営業部', 1), (3, '総務部', 1), (4, '営業一課', 2), (5, '工場', 0);

insert into keisanshiki (field_no, data_type, koumokumei, shiki, doit) values
  (3, 'text', '計算1', '', true), (4, 'text', '計算2', '', true), (5, 'text', '計算3', '', true),
  (6, 'text', '計算4', '', true), (7, 'text', '計算5', '', true);

insert into user_main (user_id, passwd, level, shimei) values
  ('admin', '9218EC35959EB04CFC6B4C79EE97106B', 1, '管理者'),
  ('user3', '92877AF70A45FD6A2ED7FE81E1236B78', 3, '一般利用者');

insert into kmaster (kojin_cd, sei, mei, ksei, kmei, sex, birthday, joindate, quitdate, syain_kubun, join_kubun) values
  ('0001', '山田', '太郎', 'ヤマダ', 'タロウ', 1, '1980-03-15', '2005-04-01', null, 1, 1),
  ('0002', '鈴木', '花子', 'スズキ', 'ハナコ', 2, '1990-07-20', '2015-04-01', null, 1, 2),
  ('0003', '佐藤', '次郎', 'サトウ', 'ジロウ', 1, '1975-11-05', '2000-04-01', '2020-03-31', 2, 2),
  ('0004', '高橋', '美咲', 'タカハシ', 'ミサキ', 2, '2004-01-10', '2030-04-01', null, 1, 1);

insert into khaizoku (kojin_cd, eda, hatsureibi, haizoku1, haizoku2, haizoku3, jirei) values
  ('0001', 1, '2005-04-01', 1, 3, -1, '入社'),
  ('0001', 2, '2015-04-01', 1, 2, 4, '異動'),
  ('0002', 1, '2015-04-01', 1, 3, -1, '入社');

insert into kyakusyoku (kojin_cd, eda, hatsureibi, yakusyoku, bikou) values
  ('0001', 1, '2018-04-01', 2, '');
