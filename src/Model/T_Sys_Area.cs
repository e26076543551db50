/*
 * Plain properties for one area; F_AreaId alone is non-nullable, so unset numbers and the date
 * stay null.
 */
using System;

namespace CallCenterApi.Model
{
  public class T_Sys_Area
  {
    public int F_AreaId { get; set; }
    public string F_AreaName { get; set; }
    public int? F_Sort { get; set; }
    public int? F_PrentId { get; set; }
    public DateTime? F_CreateDate { get; set; }
    public int? F_State { get; set; }
    public string F_CreateUser { get; set; }
  }
}
