using System;
using System.IO;
using CallCenterApi.DB;
using CallCenterApi.Stubs;

namespace CallCenterApi.Tests
{
  // Points DbHelperSQL at one SQL Server stand-in, started in-process for the whole test run.
  static class StandIn
  {
    static readonly int Port = SqlServerStandIn.Start(Path.Combine(AppContext.BaseDirectory, "Schema.sql"), 0);

    public static void Connect()
    {
      DbHelperSQL.connectionString = "Data Source=127.0.0.1," + Port + ";Initial Catalog=CallCenter;User ID=sa;Password=x";
    }
  }
}
