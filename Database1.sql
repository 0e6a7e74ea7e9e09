-- The database's schema (SQLite, standing in for the LocalDB Database1); ./start makes src/App_Data/Database1.sqlite from it.
CREATE TABLE T1 (UserName nvarchar PRIMARY KEY NOT NULL, Password nvarchar);
CREATE TABLE T2 (IMIE nvarchar PRIMARY KEY NOT NULL, CNAME nvarchar, CMOBILE nvarchar, UserName nvarchar REFERENCES T1);
CREATE TABLE T3 (Id integer PRIMARY KEY AUTOINCREMENT, LONG float NOT NULL, LAT float NOT NULL, DATE datetime, CIMIE nvarchar REFERENCES T2);
