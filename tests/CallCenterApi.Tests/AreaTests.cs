/*
 * xUnit tests of the area DAL, run through DbHelperSQL against the server that StandIn starts once
 * for the test run. The constructor calls StandIn.Connect before each test. All tests share one
 * database whose rows persist, so each test tags its rows with its own F_CreateUser and filters on
 * it rather than expecting an empty table. Ids pulls F_AreaId from the first table so that orders
 * can be compared.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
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

    static Model.T_Sys_Area NewArea(string user, int sort)
    {
      // Whole seconds, so datetime's rounding to 1/300 second gives the same value back.
      return new Model.T_Sys_Area { F_AreaName = "华北区", F_Sort = sort, F_PrentId = 0, F_CreateDate = new DateTime(2026, 5, 6, 7, 8, 9), F_State = 1, F_CreateUser = user };
    }

    static int[] Ids(DataSet set)
    {
      return set.Tables[0].Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["F_AreaId"])).ToArray();
    }

    [Fact]
    public void Add_Exists_GetModel_RoundTripTheRow()
    {
      int id = dal.Add(NewArea("张工", 3));

      Assert.True(id > 0);
      Assert.True(dal.Exists(id));
      Assert.False(dal.Exists(id + 1000));
      Assert.Null(dal.GetModel(id + 1000));
      var model = dal.GetModel(id);
      Assert.Equal(id, model.F_AreaId);
      Assert.Equal("华北区", model.F_AreaName);
      Assert.Equal(3, model.F_Sort);
      Assert.Equal(0, model.F_PrentId);
      Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 9), model.F_CreateDate);
      Assert.Equal(1, model.F_State);
      Assert.Equal("张工", model.F_CreateUser);
    }

    [Fact]
    public void Update_ChangesOnlyThatRow()
    {
      int id = dal.Add(NewArea("update", 1));
      int other = dal.Add(NewArea("update", 1));
      var model = NewArea("update", 9);
      model.F_AreaId = id;
      model.F_AreaName = "华南区";
      model.F_CreateDate = new DateTime(2025, 12, 31, 23, 59, 59);

      Assert.True(dal.Update(model));
      var stored = dal.GetModel(id);
      Assert.Equal("华南区", stored.F_AreaName);
      Assert.Equal(9, stored.F_Sort);
      Assert.Equal(new DateTime(2025, 12, 31, 23, 59, 59), stored.F_CreateDate);
      Assert.Equal("华北区", dal.GetModel(other).F_AreaName);
      model.F_AreaId = id + 1000;
      Assert.False(dal.Update(model));
    }

    [Fact]
    public void GetList_Count_AndPage_FilterOrderAndLimit()
    {
      int a = dal.Add(NewArea("list", 2));
      int b = dal.Add(NewArea("list", 3));
      int c = dal.Add(NewArea("list", 1));
      const string where = "F_CreateUser='list'";

      Assert.Equal(new[] { a, b, c }, Ids(dal.GetList(where)).OrderBy(id => id));
      // A count of 2 keeps the first two rows of the given order: sorts 3 and 2 give b, then a.
      Assert.Equal(new[] { b, a }, Ids(dal.GetList(2, where, "F_Sort desc")));
      // A count of 0 returns every row: sorts 1, 2 and 3 give c, a, b.
      Assert.Equal(new[] { c, a, b }, Ids(dal.GetList(0, where, "F_Sort")));
      Assert.Equal(3, dal.GetRecordCount(where));
      Assert.Equal(new[] { a, b }, Ids(dal.GetListByPage(where, "F_Sort", 2, 3)).OrderBy(id => id));
      // With no order given the rows run by descending id, c, b, a, so rows 2 to 3 are b and a.
      Assert.Equal(new[] { b, a }, Ids(dal.GetListByPage(where, "", 2, 3)).OrderByDescending(id => id));
    }

    [Fact]
    public void Delete_And_DeleteList_RemoveRows_ButRefuseANonNumber()
    {
      int a = dal.Add(NewArea("delete", 1));
      int b = dal.Add(NewArea("delete", 1));
      int c = dal.Add(NewArea("delete", 1));

      Assert.True(dal.Delete(a));
      Assert.False(dal.Delete(a));
      // A non-number in the list makes DeleteList return false and delete nothing, as the count of
      // 2 shows; the quoted id below is accepted.
      Assert.False(dal.DeleteList(b + ",x"));
      Assert.Equal(2, dal.GetRecordCount("F_CreateUser='delete'"));
      Assert.True(dal.DeleteList(b + ",'" + c + "'"));
      Assert.Equal(0, dal.GetRecordCount("F_CreateUser='delete'"));
    }

    [Fact]
    public void ServerErrors_ReachTheCaller_AndTheConnectionStaysUsable()
    {
      var model = NewArea("error", 1);
      model.F_Sort = null;

      // A null F_Sort makes Add fail with a server error naming @F_Sort instead of storing NULL.
      var missing = Assert.Throws<SqlException>(() => dal.Add(model));
      Assert.Contains("@F_Sort", missing.Message);
      Assert.Throws<SqlException>(() => dal.GetList("no_such_column=1"));
      // Zero: the failed Add stored nothing, and queries still work after the errors.
      Assert.Equal(0, dal.GetRecordCount("F_CreateUser='error'"));
    }
  }
}
