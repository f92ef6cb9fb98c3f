-- 主库：建表和初始数据（启动时库文件不存在则由本文件生成）
CREATE TABLE Account (
    LoginID TEXT PRIMARY KEY,
    LoginPwd TEXT NOT NULL,
    NickName TEXT,
    TypeID TEXT,
    isLock BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE Article (
    ID TEXT PRIMARY KEY,
    Title TEXT,
    CreateDate TEXT,
    Contents TEXT,
    Author TEXT,
    IsLock TEXT DEFAULT 'n',
    KeyWord TEXT,
    Sort INTEGER DEFAULT 0,
    TypeID TEXT,
    Click INTEGER DEFAULT 0,
    Kind TEXT,
    Introduction TEXT
);
CREATE TABLE Comment (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CID TEXT,
    Name TEXT,
    Contents TEXT,
    AddTime TEXT,
    Title TEXT,
    UrlReferrer TEXT
);
CREATE TABLE SysRule (
    ID TEXT PRIMARY KEY,
    Svalue REAL,
    Rvalue TEXT,
    Rate REAL,
    Kind TEXT,
    Mark TEXT
);
CREATE TABLE SysType (
    TypeID TEXT PRIMARY KEY,
    TypeName TEXT,
    ParentID TEXT NOT NULL DEFAULT '',
    RootID TEXT,
    Depth INTEGER DEFAULT 0,
    Sort INTEGER DEFAULT 0,
    Kind TEXT,
    IsShow TEXT
);
CREATE TABLE Sys_Properties (
    PName TEXT NOT NULL,
    Kind TEXT NOT NULL,
    PValue TEXT,
    PText TEXT,
    Sort INTEGER DEFAULT 0,
    IsLock BOOLEAN NOT NULL DEFAULT 0,
    editor TEXT,
    PRIMARY KEY (PName, Kind)
);
CREATE TABLE TagLink (
    ID TEXT PRIMARY KEY,
    Title TEXT,
    SortID INTEGER DEFAULT 0,
    Url TEXT,
    Target TEXT,
    ParentID TEXT NOT NULL DEFAULT '',
    Kind TEXT,
    IsLock TEXT DEFAULT 'n',
    Style TEXT,
    ImageUrl TEXT
);

-- 管理员 admin，密码 admin123（CFun.Encrypt(密码, "Share")）
INSERT INTO Account VALUES ('admin', 'E1946616B10E87770EFF06660F28CF7A', '管理员', 'SuperAdministrator', 0);

INSERT INTO Sys_Properties VALUES ('WebName', 'sys', '企业网站', '网站名称', 1, 0, 'text');
INSERT INTO Sys_Properties VALUES ('WebKeyword', 'sys', '企业,产品', '网站关键字', 2, 0, 'text');
INSERT INTO Sys_Properties VALUES ('WebDescription', 'sys', '企业网站', '网站描述', 3, 0, 'text');

-- 后台菜单：ParentID 为空的是分组，其余是分组下的页面
INSERT INTO TagLink (ID, Title, SortID, Url, Target, ParentID, Kind, IsLock) VALUES
    ('M1', '内容管理', 1, '', '', '', 'SysFun', 'n'),
    ('M101', '文章', 1, '/Admin/Article/List.aspx?Kind=文章', '', 'M1', 'SysFun', 'n'),
    ('M102', '新闻', 2, '/Admin/Article/List.aspx?Kind=新闻', '', 'M1', 'SysFun', 'n'),
    ('M103', '活动', 3, '/Admin/Article/List.aspx?Kind=活动', '', 'M1', 'SysFun', 'n'),
    ('M104', '文章类别', 4, '/Admin/SysType/List.aspx?Kind=文章类型', '', 'M1', 'SysFun', 'n'),
    ('M2', '网站配置', 2, '', '', '', 'SysFun', 'n'),
    ('M201', '网站设置', 1, '/Admin/SysType/SysProperty.aspx', '', 'M2', 'SysFun', 'n'),
    ('M202', '代理商规则', 2, '/Admin/SysRule/List.aspx?Kind=代理商规则', '', 'M2', 'SysFun', 'n'),
    ('M203', '经销商规则', 3, '/Admin/SysRule/List.aspx?Kind=经销商规则', '', 'M2', 'SysFun', 'n'),
    ('M204', '底部连接', 4, '/Admin/TagLink/List.aspx?Kind=底部连接', '', 'M2', 'SysFun', 'n'),
    ('M205', '顶部导航', 5, '/Admin/TagLink/List.aspx?Kind=顶部导航', '', 'M2', 'SysFun', 'n'),
    ('M3', '系统管理', 3, '', '', '', 'SysFun', 'n'),
    ('M301', '账号管理', 1, '/Admin/Account/List.aspx', '', 'M3', 'SysFun', 'n'),
    ('M302', '后台菜单', 2, '/Admin/Systems/moduleList.aspx?Kind=SysFun', '', 'M3', 'SysFun', 'n'),
    ('M303', '服务器信息', 3, '/Admin/Systems/WebInfo.aspx', '', 'M3', 'SysFun', 'n');
