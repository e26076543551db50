// Example: the DAL as a caller uses it, against the database that App.config's ConnectionString names.
using System;
using System.Data;
using CallCenterApi.DAL;

var areas = new T_Sys_Area();
var classes = new T_Sys_Class();
// Add returns the new row's id, which the reads and deletes below use as the key.
int north = areas.Add(new CallCenterApi.Model.T_Sys_Area { F_AreaName = "华北区", F_Sort = 1, F_PrentId = 0, F_CreateDate = DateTime.Now, F_State = 1, F_CreateUser = "admin" });
int south = areas.Add(new CallCenterApi.Model.T_Sys_Area { F_AreaName = "华南区", F_Sort = 2, F_PrentId = 0, F_CreateDate = DateTime.Now, F_State = 1, F_CreateUser = "admin" });
int shift = classes.Add(new CallCenterApi.Model.T_Sys_Class { F_Code = "D1", F_Name = "早班", F_InTime = "08:00", F_OutTime = "16:00", F_Remark = "", F_State = 1, F_CreateUser = "admin", F_CreateTime = DateTime.Now, F_IsDelete = 0, F_DeleteUser = "", F_DeleteTime = DateTime.Now });
Console.WriteLine($"added areas {north} and {south}, class {shift}");

var area = areas.GetModel(north);
var day = classes.GetModel(shift);
Console.WriteLine($"area {area.F_AreaId}: {area.F_AreaName}, sort {area.F_Sort}, by {area.F_CreateUser}");
Console.WriteLine($"class {day.F_Id}: {day.F_Code} {day.F_Name} {day.F_InTime}-{day.F_OutTime}");
// GetListByPage takes a where text, an order column and first and last row numbers counted from 1,
// so this reads rows 1 to 10 of admin's areas by F_Sort, and Row holds each row's position.
foreach (DataRow row in areas.GetListByPage("F_CreateUser='admin'", "F_Sort", 1, 10).Tables[0].Rows)
  Console.WriteLine($"page row {row["Row"]}: area {row["F_AreaId"]} {row["F_AreaName"]}");
Console.WriteLine($"count: {areas.GetRecordCount("")} areas, {classes.GetRecordCount("")} classes");

// DeleteList takes ids joined by commas; a non-number in the list makes it return false and delete
// nothing.
areas.DeleteList(north + "," + south);
classes.Delete(shift);
Console.WriteLine($"after delete: {areas.GetRecordCount("")} areas, {classes.GetRecordCount("")} classes");
