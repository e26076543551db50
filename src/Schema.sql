-- Tables of the CallCenterApi data-access layer (SQL Server).
CREATE TABLE T_Sys_Area (
  F_AreaId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  F_AreaName nvarchar(100) NULL,
  F_Sort int NULL,
  F_PrentId int NULL,
  F_CreateDate datetime NULL,
  F_State int NULL,
  F_CreateUser varchar(50) NULL
);

CREATE TABLE T_Sys_Class (
  F_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  F_Code varchar(50) NULL,
  F_Name varchar(50) NULL,
  F_InTime varchar(50) NULL,
  F_OutTime varchar(50) NULL,
  F_Remark nvarchar(max) NULL,
  F_State int NULL,
  F_CreateUser varchar(50) NULL,
  F_CreateTime datetime NULL,
  F_IsDelete int NULL,
  F_DeleteUser varchar(50) NULL,
  F_DeleteTime datetime NULL
);
