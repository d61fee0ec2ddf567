-- 商城数据库（PostgreSQL），由启动脚本每次重新载入
create table login(username varchar(50) primary key, password varchar(50), "user" varchar(50), sex varchar(10), job varchar(50), phone varchar(20), dress varchar(200), usertype varchar(10));
create table telsort(telsortid int primary key, telsortname varchar(50));
create table teltable(telname varchar(100), telsortid int references telsort, telprice float, telid int generated always as identity primary key);
create table gouwuche(telid int, telquantity int, username varchar(50));
create table pinglun(pinglunid int generated always as identity primary key, neirong varchar(200), username varchar(50));
insert into telsort values(1,'诺基亚'),(2,'摩托罗拉'),(3,'三星'),(4,'索尼爱立信');
insert into login values('admin','admin','管理员','男','管理员','','','admin');
insert into pinglun(neirong,username) values('手机很好用，发货也快！','guest'),('希望多上些新款。','guest');
