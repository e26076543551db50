/*
 * Runs SQL text on SQL Server through System.Data.SqlClient. Each public method goes through
 * PrepareCommand, which opens a new connection from connectionString and adds the caller's
 * parameters, and the using blocks close that connection when the call returns. Scalar, row-count
 * and DataSet results come from ExecuteScalar, ExecuteNonQuery and a SqlDataAdapter, and the
 * overloads without parameters pass an empty array.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CallCenterApi.DB
{
  /// <summary>
  /// SQL Server access helper: one connection opened and closed per call.
  /// </summary>
  public abstract class DbHelperSQL
  {
    /// <summary>
    /// A public static field read from AppSettings once, so assigning it, as StandIn.Connect does,
    /// redirects every later call.
    /// </summary>
    public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

    public static bool Exists(string strSql, params SqlParameter[] cmdParms)
    {
      object single = GetSingle(strSql, cmdParms);
      // A COUNT of 3 gives true, while 0, no row or NULL gives false.
      return single != null && Convert.ToInt32(single) != 0;
    }

    public static object GetSingle(string SQLString)
    {
      return GetSingle(SQLString, new SqlParameter[0]);
    }

    public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
    {
      using (SqlConnection connection = new SqlConnection(connectionString))
      using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
      {
        object obj = cmd.ExecuteScalar();
        // ExecuteScalar gives null for no row, so null here means either no row or a NULL value.
        return obj == DBNull.Value ? null : obj;
      }
    }

    public static int ExecuteSql(string SQLString)
    {
      return ExecuteSql(SQLString, new SqlParameter[0]);
    }

    public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
    {
      using (SqlConnection connection = new SqlConnection(connectionString))
      using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
        return cmd.ExecuteNonQuery();
    }

    public static DataSet Query(string SQLString)
    {
      return Query(SQLString, new SqlParameter[0]);
    }

    public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
    {
      using (SqlConnection connection = new SqlConnection(connectionString))
      using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
      {
        DataSet ds = new DataSet();
        new SqlDataAdapter(cmd).Fill(ds, "ds");
        return ds;
      }
    }

    private static SqlCommand PrepareCommand(SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
    {
      conn.Open();
      SqlCommand cmd = new SqlCommand(cmdText, conn);
      cmd.Parameters.AddRange(cmdParms);
      return cmd;
    }
  }
}
