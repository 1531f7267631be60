-- NetDisk 企业服务器数据库
-- YHXX 用户信息, GXJL 共享记录, YHPZ 用户保存的配置XML, NETDISK_ID_SEQ 新节点/文件ID
DROP TABLE IF EXISTS GXJL, YHPZ, YHXX;
DROP SEQUENCE IF EXISTS NETDISK_ID_SEQ;

CREATE TABLE YHXX (
    YHM    varchar(50) PRIMARY KEY,  -- 用户名
    YHMQC  varchar(100) NOT NULL,    -- 用户全称
    ML_ID  integer NOT NULL,
    XT_ID  integer NOT NULL,
    KJID   varchar(50) NOT NULL      -- 空间ID
);

CREATE TABLE GXJL (
    YHM    varchar(50) NOT NULL REFERENCES YHXX,  -- 文件夹所有者
    ML_ID  integer NOT NULL,
    XT_ID  integer NOT NULL,
    JD_ID  integer NOT NULL,
    GXYHM  varchar(50) NOT NULL REFERENCES YHXX,  -- 共享给的用户
    KJID   varchar(50) NOT NULL,
    PRIMARY KEY (YHM, JD_ID, GXYHM)
);

CREATE TABLE YHPZ (
    YHM  varchar(50) NOT NULL REFERENCES YHXX,
    MC   varchar(100) NOT NULL,  -- 名称，如 NetDiskSource
    XML  text NOT NULL,
    PRIMARY KEY (YHM, MC)
);

CREATE SEQUENCE NETDISK_ID_SEQ START 101;

INSERT INTO YHXX VALUES ('demo', '演示用户', 1, 1, 'KJ01'), ('guest', '来宾用户', 1, 1, 'KJ01');

-- 示例：demo 的资源（我的资源/文档），guest 的“来宾资料”共享给 demo
INSERT INTO YHPZ VALUES
('demo', 'NetDiskSource', '<NetDiskSource><TagEntity><JD_ID>1</JD_ID><SJJD_ID>0</SJJD_ID><JDBT>我的资源</JDBT><ML_ID>1</ML_ID><XT_ID>1</XT_ID><WJ_ID>0</WJ_ID></TagEntity><TagEntity><JD_ID>2</JD_ID><SJJD_ID>1</SJJD_ID><JDBT>文档</JDBT><ML_ID>1</ML_ID><XT_ID>1</XT_ID><WJ_ID>0</WJ_ID></TagEntity></NetDiskSource>'),
('guest', 'NetDiskSource', '<NetDiskSource><TagEntity><JD_ID>3</JD_ID><SJJD_ID>0</SJJD_ID><JDBT>来宾资料</JDBT><ML_ID>1</ML_ID><XT_ID>1</XT_ID><WJ_ID>0</WJ_ID></TagEntity><TagEntity><JD_ID>4</JD_ID><SJJD_ID>3</SJJD_ID><JDBT>照片</JDBT><ML_ID>1</ML_ID><XT_ID>1</XT_ID><WJ_ID>0</WJ_ID></TagEntity></NetDiskSource>');
INSERT INTO GXJL VALUES ('guest', 1, 1, 3, 'demo', 'KJ01');
