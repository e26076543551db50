using System;
using System.Data;
using System.Data.SqlClient;
using CallCenterApi.DAL;
using Xunit;

namespace CallCenterApi.Tests
{
  public class AreaTests
  {
    readonly T_Sys_Area dal = new T_Sys_Area();

    public AreaTests()
    {
      StandIn.Connect();
    }

    Model.T_Sys_Area NewArea(string user, int sort = 1)
    {
      return new Model.T_Sys_Area { F_AreaName = "华北区", F_Sort = sort, F_PrentId = 0, F_CreateDate = new DateTime(2026, 5, 6, 7, 8, 9), F_State = 1, F_CreateUser = user };
    }

    [Fact]
    public void Smoke()
    {
      int id = dal.Add(NewArea("张工"));
      Assert.True(id > 0);
      Assert.True(dal.Exists(id));
      var m = dal.GetModel(id);
      Assert.Equal("华北区", m.F_AreaName);
      Assert.Equal("张工", m.F_CreateUser);
      Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 9), m.F_CreateDate);
      Assert.Equal(1, dal.GetList(1, "F_AreaId=" + id, "F_AreaId").Tables[0].Rows.Count);
      Assert.Equal(1, dal.GetListByPage("F_AreaId=" + id, "", 1, 5).Tables[0].Rows.Count);
      Assert.True(dal.GetRecordCount("") > 0);
      Assert.True(dal.Delete(id));
      Assert.False(dal.Exists(id));
    }
  }
}
