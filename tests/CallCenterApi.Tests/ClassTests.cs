/*
 * xUnit tests of the class DAL against the same shared database as AreaTests, each test tagging
 * its rows with its own F_CreateUser; the constructor calls StandIn.Connect before each test.
 * Ordering here uses F_Code, whose values C1 to C3 are added out of order.
 */
using System;
using System.Data;
using System.Linq;
using CallCenterApi.DAL;
using Xunit;

namespace CallCenterApi.Tests
{
  public class ClassTests
  {
    readonly T_Sys_Class dal = new T_Sys_Class();

    public ClassTests()
    {
      StandIn.Connect();
    }

    static Model.T_Sys_Class NewClass(string user, string code)
    {
      return new Model.T_Sys_Class
      {
        F_Code = code, F_Name = "早班", F_InTime = "08:00", F_OutTime = "16:00", F_Remark = "备注", F_State = 1, F_CreateUser = user,
        F_CreateTime = new DateTime(2026, 1, 2, 3, 4, 5), F_IsDelete = 0, F_DeleteUser = "", F_DeleteTime = new DateTime(2026, 1, 9)
      };
    }

    static int[] Ids(DataSet set)
    {
      return set.Tables[0].Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["F_Id"])).ToArray();
    }

    [Fact]
    public void Add_Exists_GetModel_RoundTripTheRow_WithALongRemark()
    {
      var model = NewClass("王五", "A1");
      // 6000 characters is more than the 4000 an nvarchar parameter holds without max, so this
      // checks that a long remark survives the trip both ways.
      model.F_Remark = new string('长', 6000);
      int id = dal.Add(model);

      Assert.True(id > 0);
      Assert.True(dal.Exists(id));
      Assert.False(dal.Exists(id + 1000));
      Assert.Null(dal.GetModel(id + 1000));
      var stored = dal.GetModel(id);
      Assert.Equal(id, stored.F_Id);
      Assert.Equal("A1", stored.F_Code);
      Assert.Equal("早班", stored.F_Name);
      Assert.Equal("08:00", stored.F_InTime);
      Assert.Equal("16:00", stored.F_OutTime);
      Assert.Equal(model.F_Remark, stored.F_Remark);
      Assert.Equal(1, stored.F_State);
      Assert.Equal("王五", stored.F_CreateUser);
      Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), stored.F_CreateTime);
      Assert.Equal(0, stored.F_IsDelete);
      // An empty string stays empty rather than becoming null.
      Assert.Equal("", stored.F_DeleteUser);
      Assert.Equal(new DateTime(2026, 1, 9), stored.F_DeleteTime);
    }

    [Fact]
    public void Update_ChangesOnlyThatRow()
    {
      int id = dal.Add(NewClass("update", "B1"));
      int other = dal.Add(NewClass("update", "B2"));
      var model = NewClass("update", "B1");
      model.F_Id = id;
      model.F_Name = "晚班";
      model.F_IsDelete = 1;
      model.F_DeleteTime = new DateTime(2026, 2, 3, 4, 5, 6);

      Assert.True(dal.Update(model));
      var stored = dal.GetModel(id);
      Assert.Equal("晚班", stored.F_Name);
      Assert.Equal(1, stored.F_IsDelete);
      Assert.Equal(new DateTime(2026, 2, 3, 4, 5, 6), stored.F_DeleteTime);
      Assert.Equal("早班", dal.GetModel(other).F_Name);
      model.F_Id = id + 1000;
      // Updating an id with no row returns false.
      Assert.False(dal.Update(model));
    }

    [Fact]
    public void GetList_Count_AndPage_FilterOrderAndLimit()
    {
      int a = dal.Add(NewClass("list", "C2"));
      int b = dal.Add(NewClass("list", "C3"));
      int c = dal.Add(NewClass("list", "C1"));
      const string where = "F_CreateUser='list'";

      Assert.Equal(new[] { a, b, c }, Ids(dal.GetList(where)).OrderBy(id => id));
      // Codes descending, C3 then C2, give b then a.
      Assert.Equal(new[] { b, a }, Ids(dal.GetList(2, where, "F_Code desc")));
      Assert.Equal(3, dal.GetRecordCount(where));
      // Ordered by code, C1, C2 and C3 are c, a, b, so rows 2 to 3 are a and b.
      Assert.Equal(new[] { a, b }, Ids(dal.GetListByPage(where, "F_Code", 2, 3)).OrderBy(id => id));
    }

    [Fact]
    public void Delete_And_DeleteList_RemoveRows_ButRefuseANonNumber()
    {
      int a = dal.Add(NewClass("delete", "D1"));
      int b = dal.Add(NewClass("delete", "D2"));
      int c = dal.Add(NewClass("delete", "D3"));

      Assert.True(dal.Delete(a));
      Assert.False(dal.Delete(a));
      // A non-number leaves b undeleted and returns false; the plain ids below then remove b and
      // c.
      Assert.False(dal.DeleteList(b + ",x"));
      Assert.Equal(2, dal.GetRecordCount("F_CreateUser='delete'"));
      Assert.True(dal.DeleteList(b + "," + c));
      Assert.Equal(0, dal.GetRecordCount("F_CreateUser='delete'"));
    }
  }
}
