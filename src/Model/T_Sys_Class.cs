/*
 * Plain properties for one class record; F_InTime and F_OutTime are text such as "08:00", not
 * times, and only F_Id among the numbers and dates is non-nullable.
 */
using System;

namespace CallCenterApi.Model
{
  public class T_Sys_Class
  {
    public int F_Id { get; set; }
    public string F_Code { get; set; }
    public string F_Name { get; set; }
    public string F_InTime { get; set; }
    public string F_OutTime { get; set; }
    public string F_Remark { get; set; }
    public int? F_State { get; set; }
    public string F_CreateUser { get; set; }
    public DateTime? F_CreateTime { get; set; }
    public int? F_IsDelete { get; set; }
    public string F_DeleteUser { get; set; }
    public DateTime? F_DeleteTime { get; set; }
  }
}
