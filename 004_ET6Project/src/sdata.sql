-- Schema of ./sdata, the SQLite file beside ET6Project.exe and Update.exe; created with no servers, so the first start opens ConfigWindow.
create table systeminfo(Version text);
insert into systeminfo(Version) values('1.0');
create table ServerList(ID integer primary key autoincrement, Name text, IP text, Port integer);
