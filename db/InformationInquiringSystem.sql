-- The SQLite file that stands in for the Jet database web/App_Data/InformationInquiringSystem.mdb:
-- every table and column the pages in src/ use, and a few rows for them to show.
-- Yes/No columns are BIT, dates DATETIME. Passwords are what MySecurity.MD5 returns (the MD5 bytes
-- read as UTF-16), written as its UTF-8 bytes; the plain password of every account here is admin888.

-- Read on every page by Sys.SetSysConfigCookie (first row of each)
CREATE TABLE sys_Setup(id INTEGER PRIMARY KEY AUTOINCREMENT, Setup1 TEXT, Setup2 TEXT, Setup3 TEXT,
  Setup4 TEXT, Setup5 TEXT, Setup6 TEXT, Setup7 TEXT, Setup8 TEXT, Setup9 TEXT, Setup10 TEXT);
INSERT INTO sys_Setup(id) VALUES(1);
CREATE TABLE academy(id INTEGER PRIMARY KEY AUTOINCREMENT, Academy1 TEXT, Academy2 TEXT);
INSERT INTO academy VALUES(1, '', '信息中心');
-- Site settings: each column is a key of the config cookie (Sys.GetSysConfigCookie), so ASCII names only
CREATE TABLE info_school(ZhongXinMingCheng TEXT, UserName TEXT, MemberName TEXT, ID_GLXT TEXT,
  cookiesname TEXT, News TEXT, linktel TEXT, frmface TEXT, frmview TEXT,
  BGLBBH INTEGER, G_InquireCount INTEGER, canshu INTEGER);
INSERT INTO info_school VALUES('信息中心', '管理员', '信息中心', '1', '信息查询系统',
  '欢迎访问本站！', '010-12345678', '180', '*', 1, 100, 1000);

CREATE TABLE Site_Info(id INTEGER PRIMARY KEY AUTOINCREMENT, site_name TEXT, banner TEXT, site_url TEXT,
  bq TEXT, bqs TEXT, emailaddress TEXT, adress TEXT, qq TEXT, notice TEXT, tel TEXT,
  DName TEXT, Telephone TEXT, Email TEXT, ConnAddress TEXT);
INSERT INTO Site_Info VALUES(1, '信息查询系统', '欢迎光临', 'http://127.0.0.1/', '版权所有 http://127.0.0.1/',
  '信息查询', 'info@example.com', '北京市海淀区', '10000', '网站公告', '010-12345678',
  '信息中心', '010-12345678', 'info@example.com', '北京市海淀区');
CREATE TABLE PSN_Admin(id INTEGER PRIMARY KEY AUTOINCREMENT, pi_user TEXT);
INSERT INTO PSN_Admin VALUES(1, '');
CREATE TABLE sys_Log(id INTEGER PRIMARY KEY AUTOINCREMENT, LogType TEXT, LogUser TEXT, LogCmd TEXT,
  LogTarget TEXT, LogSuccess BIT, LogTime DATETIME);
INSERT INTO sys_Log VALUES(1, '系统通知', 'admin', '安装', '建立数据库', 1, '2024-01-01 08:00:00');

-- Administrators: [Admin] of admin.aspx and admin of admin_info_edit (权限/power 1 管理员, 2 编辑员)
CREATE TABLE Admin(QZ_AutoID INTEGER PRIMARY KEY AUTOINCREMENT, 用户名 TEXT, 密码 TEXT, 权限 INTEGER,
  Email TEXT, QQ TEXT, 电话 TEXT, 真实姓名 TEXT, id INTEGER AS (QZ_AutoID),
  name TEXT, pass TEXT, power INTEGER, realname TEXT, tel TEXT);
INSERT INTO Admin(用户名, 密码, 权限, Email, QQ, 电话, 真实姓名, name, pass, power, realname, tel) VALUES
  ('admin', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT), 1, 'admin@example.com',
   '10001', '010-12345678', '张明', 'admin', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT), 1, '张明', '010-12345678'),
  ('editor', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT), 2, 'editor@example.com',
   '10002', '010-12345679', '李华', 'editor', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT), 2, '李华', '010-12345679');
-- changepassword.aspx
CREATE TABLE iis_admin(id INTEGER PRIMARY KEY AUTOINCREMENT, admin TEXT, password TEXT);
INSERT INTO iis_admin VALUES(1, 'admin', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT));
-- login2.aspx
CREATE TABLE 管理员表(id INTEGER PRIMARY KEY AUTOINCREMENT, userID INTEGER, name TEXT, password TEXT,
  author TEXT, groupid INTEGER, lastLogin DATETIME, Group_Type TEXT);
INSERT INTO 管理员表 VALUES(1, 1, 'admin', CAST(X'E4A8B3E298BDEA96A8EE858CE7BABAE8B998E0A1A1EBA6A8' AS TEXT),
  'admin', 1, '2024-01-01 08:00:00', '全局管理');
CREATE TABLE AdminRoleTab(管理员ID INTEGER PRIMARY KEY AUTOINCREMENT, 昵称 TEXT, 登陆密码 TEXT,
  管理员角色 TEXT, 最近登陆 DATETIME);

-- Guestbooks: GuestBook (Gbook.aspx), GbookInformation (GbookAdmin)
CREATE TABLE GuestBook(ID INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT, Author TEXT, Email TEXT, Nr TEXT,
  HeadNo TEXT, IsPublic BIT, IsDel BIT DEFAULT 0, RePost TEXT, RePostAdmin TEXT, HandlerPwd TEXT,
  IP TEXT, DateAndTime DATETIME);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<12)
INSERT INTO GuestBook(Title, Author, Email, Nr, HeadNo, IsPublic, RePost, RePostAdmin, HandlerPwd, IP, DateAndTime)
  SELECT '咨询第' || i || '条', '访客' || i, 'guest@example.com', '请问查询结果什么时候公布？', '1', 1,
    '近期公布，请留意网站公告。', 'admin', '', '127.0.0.1', '2024-03-' || printf('%02d', i) || ' 10:00:00' FROM n;
INSERT INTO GuestBook(Title, Author, Email, Nr, HeadNo, IsPublic, RePost, RePostAdmin, HandlerPwd, IP, DateAndTime) VALUES
  ('待审核留言', '王五', 'wang@example.com', '这条留言尚未公开。', '2', 0, '', '', '', '127.0.0.1', '2024-03-20 09:00:00'),
  ('私人留言', '赵六', 'zhao@example.com', '请电话联系我。', '3', 0, '', '', '', '127.0.0.1', '2024-03-21 09:00:00');
CREATE TABLE GbookInformation(GbookID INTEGER PRIMARY KEY AUTOINCREMENT, GbookUName TEXT, GbookContact TEXT,
  GbookTitle TEXT, GbookTime DATETIME, GbookContent TEXT, GbookSee BIT, GbookAdminBack TEXT, GbookSeeQQ BIT);
INSERT INTO GbookInformation VALUES
  (1, '张三', '13800000001', '查询问题', '2024-03-01 10:00:00', '怎样查询我的信息？', 1, '请点击“信息查询”。', 0),
  (2, '李四', '13800000002', '合作咨询', '2024-03-02 11:00:00', '希望与贵单位合作。', 0, '', 0),
  (3, '王五', '13800000003', '悄悄话', '2024-03-03 12:00:00', '请与我电话联系。', 0, '', 1);

-- Articles: Item_Index/Item_Class (ArticleShow.aspx: CommendStart=1 and Recommend=1), article_Info/article_sort (ArticleManage)
CREATE TABLE Item_Class(id INTEGER PRIMARY KEY AUTOINCREMENT, ClassName TEXT);
INSERT INTO Item_Class VALUES(1, '通知公告'), (2, '政策法规');
CREATE TABLE Item_Index(id INTEGER PRIMARY KEY AUTOINCREMENT, ClassID INTEGER, Title TEXT, ATitle TEXT,
  Author TEXT, Content TEXT, url TEXT, PostTime DATETIME, CommendStart INTEGER, Recommend INTEGER);
INSERT INTO Item_Index VALUES
  (1, 1, '查询系统开通', '信息查询系统正式开通', '信息中心', '<p>本站信息查询系统已经开通，欢迎使用。</p>', '', '2024-01-02 09:00:00', 1, 1),
  (2, 2, '内部文件', '未推荐的文章', '信息中心', '<p>未推荐。</p>', '', '2024-01-03 09:00:00', 0, 0);
CREATE TABLE article_sort(id INTEGER PRIMARY KEY AUTOINCREMENT, aName TEXT);
INSERT INTO article_sort VALUES(1, '新闻动态'), (2, '通知公告');
CREATE TABLE article_Info(id INTEGER PRIMARY KEY AUTOINCREMENT, aTitle TEXT, aAuthor TEXT, aAddTime DATETIME,
  aLink TEXT, aContent TEXT, aIsLock BIT, aCid INTEGER, aShenHe BIT DEFAULT 0);
INSERT INTO article_Info VALUES
  (1, '系统上线', 'admin', '2024-01-02 09:00:00', '', '<p>信息查询系统上线。</p>', 0, 1, 0),
  (2, '锁定的文章', 'admin', '2024-01-03 09:00:00', '', '<p>已锁定。</p>', 1, 1, 1),
  (3, '放假通知', 'editor', '2024-01-04 09:00:00', '', '<p>春节放假安排。</p>', 0, 2, 0);

-- Channels. SimpleNews (ChannelShow.aspx): 1 a list channel, 2 goes to OutChannel, 3 shows cConnect;
-- 2 and 4..24 are listed in 1 (22 rows: page=2 has two). Channel: the back office's channel list.
CREATE TABLE SimpleNews(CId INTEGER PRIMARY KEY AUTOINCREMENT, cName TEXT, cScreen TEXT, OutChannel TEXT,
  cIsConnect BIT, cConnect TEXT, CHasNextChannel INTEGER, CHasNextChannelID TEXT, cChannel TEXT,
  cIsTop INTEGER, cIsShow INTEGER);
INSERT INTO SimpleNews VALUES
  (1, '新闻中心', '显示频道列表', '', 0, '', 0, '', '', 1, 1),
  (2, '推荐文章', '显示', 'ArticleShow.aspx?id=1', 0, '', 1, '1', '1', 1, 1),
  (3, '办事指南', '显示过渡页', '', 1, '<p>办事指南：请先阅读以下说明。</p>', 1, '1', '', 0, 1);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21)
INSERT INTO SimpleNews(cName, cScreen, OutChannel, cIsConnect, cConnect, CHasNextChannel, CHasNextChannelID, cChannel, cIsTop, cIsShow)
  SELECT '新闻' || i, '显示', 'ArticleShow.aspx?id=1', 0, '', 0, '', '1', 0, 1 FROM n;
CREATE TABLE Channel(ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Link TEXT, Type TEXT, OpenType TEXT,
  IsUsed BIT, [Order] INTEGER, Content TEXT, IsDel BIT DEFAULT 0);
INSERT INTO Channel VALUES
  (1, '新闻中心', 'ChannelShow.aspx?ChannelID=1', 'article', '_self', 1, 2, '<p>新闻中心</p>', 0),
  (2, '信息快递', 'ChannelShow.aspx?ChannelID=3', 'information', '_blank', 0, 1, '<p>信息快递</p>', 0);
CREATE TABLE MenuBar(MenuID INTEGER PRIMARY KEY AUTOINCREMENT, MenuName TEXT, MenuUrl TEXT, MenuM BIT, MenM INTEGER);
INSERT INTO MenuBar VALUES
  (1, '首页', '/Default.aspx', 'True', 0), (2, '新闻中心', '/ChannelShow.aspx?ChannelID=1', 'True', 0),
  (3, '信息查询', '/Inquire.aspx?key=1', 'True', 0), (4, '合作查询', '/InquireQuote.aspx?n=1', 'True', 0),
  (5, '留言板', '/admin/Gbook.aspx', 'True', 0), (6, '隐藏菜单', '/InquireList.aspx', 'False', 0);

-- Inquiries: projects (InquireManage), quote (InquireQuote.aspx?n=1), custom page (Inquire.aspx?key=1)
CREATE TABLE InquireInquireList(InquireID INTEGER PRIMARY KEY AUTOINCREMENT, InquireName TEXT,
  InquireStartTime DATETIME, InquireEndTime DATETIME, InquireTempFile TEXT, InquireInfo TEXT, InquirePrintTmp TEXT);
INSERT INTO InquireInquireList VALUES
  (1, '2024年成绩查询', '2024-01-01', '2024-12-31', '<p>成绩模板</p>', '<p>成绩查询说明</p>', '<p>打印模板</p>'),
  (2, '2024年合作查询', '2024-02-01', '2024-12-31', '<p>合作模板</p>', '<p>合作查询说明</p>', '<p>打印模板</p>');
CREATE TABLE hezuotable(id INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT, allpath TEXT, wonotepath TEXT,
  worutpath TEXT, woprintpath TEXT);
INSERT INTO hezuotable VALUES(1, '合作信息查询', '合作信息', '请输入姓名和电话查询合作等级。',
  '|姓名|（|电话|）的合作等级：|等级评定|', '合作单位：|姓名| 电话：|电话| 等级：|等级评定|');
CREATE TABLE dingzhi(id INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT, gundongtanchu TEXT, neirong TEXT,
  gundongcanshu TEXT, heji TEXT);
INSERT INTO dingzhi VALUES(1, '信息查询', 'ArticleShow.aspx?id=1', '<p>{姓名}（{电话}）：{查询结果}</p>',
  '请输入姓名和电话查询。', '<p>姓名：{姓名} 电话：{电话} 结果：{查询结果}</p>');
-- ArticleShow.aspx: a recommended article with a url, which the page redirects to
INSERT INTO Item_Index VALUES(3, 1, '新闻中心', '', '信息中心', '', 'ChannelShow.aspx?ChannelID=1', '2024-01-04 09:00:00', 1, 1);
-- ArticleShow.aspx: a recommended article whose class (3) has been deleted
INSERT INTO Item_Index VALUES(4, 3, '旧栏目文章', '分类已删除的文章', '信息中心', '<p>分类已删除。</p>', '', '2024-01-05 09:00:00', 1, 1);
