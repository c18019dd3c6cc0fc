create table [domain] ([id] integer primary key autoincrement, [domainname] varchar(50), [username] varchar(50), [password] varchar(50));
create table [mx] ([id] integer primary key autoincrement, [hostname] varchar(50), [jibie] integer, [mailhost] varchar(50), [domain] varchar(50));
create table [hostip] ([id] integer primary key autoincrement, [hostname] varchar(50), [ipadd] varchar(50), [domain] varchar(50));
create table [urlforwarding] ([id] integer primary key autoincrement, [hostname] varchar(50), [zadd] varchar(255), [isy] boolean, [domain] varchar(50));
create table [admin] ([username] varchar(50), [password] varchar(50));
insert into [admin] values ('admin', 'admin');
