-- 博客数据库（SQL Server）：各表的列与 src/Core 中各 DAO 读写的列一致
create table Blog (
	BlogID int identity(1,1) primary key,
	Username nvarchar(50),
	Password nvarchar(50),
	[Name] nvarchar(50),
	Email nvarchar(50),
	[Subject] nvarchar(50),
	Description nvarchar(100),
	EntryNum int,
	Role int,
	EssayCount int,
	ArticleCount int,
	FeedBackCount int
);

-- Type：e 随笔，a 文章，h 链接，p 相册
create table Category (
	CategoryID int identity(1,1) primary key,
	BlogID int,
	[Name] nvarchar(50),
	Type nvarchar(10),
	Description nvarchar(500)
);

create table Article (
	ArticleID int identity(1,1) primary key,
	[Subject] nvarchar(100),
	Content ntext,
	[Time] nvarchar(50),
	[View] int,
	FeedBack int,
	CategoryID int,
	BlogID int
);

create table Essay (
	EssayID int identity(1,1) primary key,
	[Subject] nvarchar(100),
	Content ntext,
	[Time] nvarchar(50),
	[View] int,
	FeedBack int,
	CategoryID int,
	BlogID int
);

-- Category：e 随笔的留言，a 文章的留言；ContentID 为所留言的随笔或文章
create table FeedBack (
	FeedBackID int identity(1,1) primary key,
	[Subject] nvarchar(100),
	Content ntext,
	[Time] nvarchar(50),
	ContentID int,
	Category nvarchar(10),
	CategoryID int,
	BlogID int,
	Username nvarchar(50),
	Url nvarchar(200)
);

create table Href (
	HrefID int identity(1,1) primary key,
	[Name] nvarchar(50),
	Url nvarchar(200),
	BlogID int,
	CategoryID int
);

create table Picture (
	PictureID int identity(1,1) primary key,
	[Subject] nvarchar(50),
	ImageUrl nvarchar(200),
	BlogID int,
	CategoryID int
);

-- 网站管理员（Role 0），密码 admin，存其散列（BlogDAO.HashPassword）
insert into Blog(Username,Password,[Name],Email,[Subject],Description,EntryNum,Role,EssayCount,ArticleCount,FeedBackCount)
values('admin','tKDNQlYiTkunRtRnvIzU/bT6npSpjaEJ8QmnsyCuq5A=',N'管理员','',N'管理员',N'网站管理员',10,0,0,0,0);
