/*
 * Tests CallRecords.DataRowToModel on a DataTable built in memory, with no database.
 */
using System;
using System.Data;
using CallCenterApi.DAL;
using Xunit;

namespace CallCenterApi.Tests
{
  public class CallRecordsTests
  {
    [Fact]
    public void DataRowToModel_MapsValuesAndDbNulls()
    {
      var table = new DataTable();
      foreach (var column in new[] { "Id", "itemid", "Callee", "AgentId", "StartDate", "GetInAgentDate", "EndDate", "RecordPath", "Username", "State", "TalkTime" })
        table.Columns.Add(column);
      var start = new DateTime(2026, 3, 4, 9, 15, 30);
      // Every column holds text. itemid, Callee and AgentId fill TaskId, CallNumber and Usercode,
      // and DBNull gives null for the dates, an empty string for text and 0 for TalkTime.
      var row = table.Rows.Add("7", "12", "13800138000", "8001", start.ToString(), DBNull.Value, DBNull.Value, DBNull.Value, "张三", DBNull.Value, DBNull.Value);

      var model = new CallRecords().DataRowToModel(row);

      Assert.Equal(7, model.Id);
      Assert.Equal(12, model.TaskId);
      Assert.Equal("13800138000", model.CallNumber);
      Assert.Equal("8001", model.Usercode);
      Assert.Equal(start, model.StartDate);
      Assert.Null(model.GetInAgentDate);
      Assert.Null(model.EndDate);
      Assert.Equal("", model.RecordPath);
      Assert.Equal("张三", model.Username);
      Assert.Equal("", model.State);
      Assert.Equal(0, model.TalkTime);
    }

    [Fact]
    public void DataRowToModel_NullRowGivesDefaults()
    {
      // A null row gives a model with every checked property at its default, not an exception.
      var model = new CallRecords().DataRowToModel(null);

      Assert.Equal(0, model.Id);
      Assert.Null(model.CallNumber);
      Assert.Null(model.StartDate);
    }
  }
}
