-- 临时库：待导入主库的文章（Admin/Article/ArticleInterface.ashx）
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
