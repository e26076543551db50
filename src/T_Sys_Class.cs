/*
 * Reads and writes T_Sys_Class rows, converting between them and CallCenterApi.Model.T_Sys_Class
 * through DbHelperSQL. Single-row insert, update, delete, existence and fetch calls bind values as
 * SqlParameters keyed by F_Id. The list, count and paging calls instead place caller-supplied
 * filter and order text into the statement. GetModel passes its first row to DataRowToModel, while
 * the list methods return DataSets as the database produced them. Besides the class data, each row
 * carries create and delete audit columns and an F_IsDelete flag that these methods store and read
 * like any other value.
 */
using CallCenterApi.DB;
using CallCenterApi.Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CallCenterApi.DAL
{
  public class T_Sys_Class
  {
    /// <summary>
    /// Counts rows with the given F_Id and lets DbHelperSQL.Exists reduce the count to a bool.
    /// </summary>
    public bool Exists(int F_Id)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select count(1) from T_Sys_Class");
      stringBuilder.Append(" where F_Id=@F_Id");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_Id", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_Id;
      return DbHelperSQL.Exists(stringBuilder.ToString(), spParams);
    }

    public int Add(CallCenterApi.Model.T_Sys_Class model)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("insert into T_Sys_Class(");
      stringBuilder.Append("F_Code,F_Name,F_InTime,F_OutTime,F_Remark,F_State,F_CreateUser,F_CreateTime,F_IsDelete,F_DeleteUser,F_DeleteTime)");
      stringBuilder.Append(" values (");
      stringBuilder.Append("@F_Code,@F_Name,@F_InTime,@F_OutTime,@F_Remark,@F_State,@F_CreateUser,@F_CreateTime,@F_IsDelete,@F_DeleteUser,@F_DeleteTime)");
      stringBuilder.Append(";select @@IDENTITY");
      // F_InTime and F_OutTime are bound as VarChar(50) text rather than dates. A size of -1 makes
      // F_Remark an nvarchar(max) parameter, so remark length is not held to a fixed size here.
      SqlParameter[] parameterArray = new SqlParameter[11]
      {
        new SqlParameter("@F_Code", SqlDbType.VarChar, 50),
        new SqlParameter("@F_Name", SqlDbType.VarChar, 50),
        new SqlParameter("@F_InTime", SqlDbType.VarChar, 50),
        new SqlParameter("@F_OutTime", SqlDbType.VarChar, 50),
        new SqlParameter("@F_Remark", SqlDbType.NVarChar, -1),
        new SqlParameter("@F_State", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateUser", SqlDbType.VarChar, 50),
        new SqlParameter("@F_CreateTime", SqlDbType.DateTime),
        new SqlParameter("@F_IsDelete", SqlDbType.Int, 4),
        new SqlParameter("@F_DeleteUser", SqlDbType.VarChar, 50),
        new SqlParameter("@F_DeleteTime", SqlDbType.DateTime)
      };
      // Values are assigned by index, so this sequence must follow the parameter array order
      // exactly.
      parameterArray[0].Value = (object) model.F_Code;
      parameterArray[1].Value = (object) model.F_Name;
      parameterArray[2].Value = (object) model.F_InTime;
      parameterArray[3].Value = (object) model.F_OutTime;
      parameterArray[4].Value = (object) model.F_Remark;
      parameterArray[5].Value = (object) model.F_State;
      parameterArray[6].Value = (object) model.F_CreateUser;
      parameterArray[7].Value = (object) model.F_CreateTime;
      parameterArray[8].Value = (object) model.F_IsDelete;
      parameterArray[9].Value = (object) model.F_DeleteUser;
      parameterArray[10].Value = (object) model.F_DeleteTime;
      object single = DbHelperSQL.GetSingle(stringBuilder.ToString(), parameterArray);
      return single != null ? Convert.ToInt32(single) : 0;
    }

    /// <summary>
    /// Rewrites every non-key column for the row with model.F_Id, creation and deletion fields
    /// included, so any property left unset on the model is written as its default. True means at
    /// least one row changed.
    /// </summary>
    public bool Update(CallCenterApi.Model.T_Sys_Class model)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("update T_Sys_Class set ");
      stringBuilder.Append("F_Code=@F_Code,");
      stringBuilder.Append("F_Name=@F_Name,");
      stringBuilder.Append("F_InTime=@F_InTime,");
      stringBuilder.Append("F_OutTime=@F_OutTime,");
      stringBuilder.Append("F_Remark=@F_Remark,");
      stringBuilder.Append("F_State=@F_State,");
      stringBuilder.Append("F_CreateUser=@F_CreateUser,");
      stringBuilder.Append("F_CreateTime=@F_CreateTime,");
      stringBuilder.Append("F_IsDelete=@F_IsDelete,");
      stringBuilder.Append("F_DeleteUser=@F_DeleteUser,");
      stringBuilder.Append("F_DeleteTime=@F_DeleteTime");
      stringBuilder.Append(" where F_Id=@F_Id");
      SqlParameter[] parameterArray = new SqlParameter[12]
      {
        new SqlParameter("@F_Code", SqlDbType.VarChar, 50),
        new SqlParameter("@F_Name", SqlDbType.VarChar, 50),
        new SqlParameter("@F_InTime", SqlDbType.VarChar, 50),
        new SqlParameter("@F_OutTime", SqlDbType.VarChar, 50),
        new SqlParameter("@F_Remark", SqlDbType.NVarChar, -1),
        new SqlParameter("@F_State", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateUser", SqlDbType.VarChar, 50),
        new SqlParameter("@F_CreateTime", SqlDbType.DateTime),
        new SqlParameter("@F_IsDelete", SqlDbType.Int, 4),
        new SqlParameter("@F_DeleteUser", SqlDbType.VarChar, 50),
        new SqlParameter("@F_DeleteTime", SqlDbType.DateTime),
        new SqlParameter("@F_Id", SqlDbType.Int, 4)
      };
      parameterArray[0].Value = (object) model.F_Code;
      parameterArray[1].Value = (object) model.F_Name;
      parameterArray[2].Value = (object) model.F_InTime;
      parameterArray[3].Value = (object) model.F_OutTime;
      parameterArray[4].Value = (object) model.F_Remark;
      parameterArray[5].Value = (object) model.F_State;
      parameterArray[6].Value = (object) model.F_CreateUser;
      parameterArray[7].Value = (object) model.F_CreateTime;
      parameterArray[8].Value = (object) model.F_IsDelete;
      parameterArray[9].Value = (object) model.F_DeleteUser;
      parameterArray[10].Value = (object) model.F_DeleteTime;
      parameterArray[11].Value = (object) model.F_Id;
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString(), parameterArray) > 0;
    }

    /// <summary>
    /// Physically removes the row rather than setting F_IsDelete, which changes only through Add
    /// and Update. Returns false when no row had that id.
    /// </summary>
    public bool Delete(int F_Id)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("delete from T_Sys_Class ");
      stringBuilder.Append(" where F_Id=@F_Id");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_Id", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_Id;
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString(), spParams) > 0;
    }

    /// <summary>
    /// Splits the comma list, strips spaces and surrounding single quotes from each item, and
    /// requires each item to parse as an int, so only integer text reaches the IN clause. One bad
    /// or empty item, including a null or empty list, makes it return false with nothing deleted.
    /// Example: "'4','9'" is rebuilt as "4,9".
    /// </summary>
    public bool DeleteList(string F_Idlist)
    {
      StringBuilder idList = new StringBuilder();
      foreach (string part in (F_Idlist ?? "").Split(','))
      {
        int id;
        if (!int.TryParse(part.Trim().Trim('\''), out id))
          return false;
        if (idList.Length > 0)
          idList.Append(",");
        idList.Append(id);
      }
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("delete from T_Sys_Class ");
      stringBuilder.Append(" where F_Id in (" + idList + ")  ");
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString()) > 0;
    }

    /// <summary>
    /// Fetches at most one row by F_Id and returns null when none matches; otherwise the row is
    /// converted by DataRowToModel.
    /// </summary>
    public CallCenterApi.Model.T_Sys_Class GetModel(int F_Id)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select  top 1 F_Id,F_Code,F_Name,F_InTime,F_OutTime,F_Remark,F_State,F_CreateUser,F_CreateTime,F_IsDelete,F_DeleteUser,F_DeleteTime from T_Sys_Class ");
      stringBuilder.Append(" where F_Id=@F_Id");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_Id", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_Id;
      DataSet dataSet = DbHelperSQL.Query(stringBuilder.ToString(), spParams);
      return dataSet.Tables[0].Rows.Count <= 0 ? null : this.DataRowToModel(dataSet.Tables[0].Rows[0]);
    }

    /// <summary>
    /// Starts from a default model and fills it column by column; a null row returns that default
    /// model. Database NULLs come back as DBNull, whose text is "". The int fields F_Id, F_State
    /// and F_IsDelete and the dates F_CreateTime and F_DeleteTime therefore keep their defaults.
    /// The seven text fields, F_InTime and F_OutTime among them, become empty strings.
    /// </summary>
    public CallCenterApi.Model.T_Sys_Class DataRowToModel(DataRow row)
    {
      CallCenterApi.Model.T_Sys_Class tSysClass = new CallCenterApi.Model.T_Sys_Class();
      if (row != null)
      {
        if (row["F_Id"] != null && row["F_Id"].ToString() != "")
          tSysClass.F_Id = int.Parse(row["F_Id"].ToString());
        if (row["F_Code"] != null)
          tSysClass.F_Code = row["F_Code"].ToString();
        if (row["F_Name"] != null)
          tSysClass.F_Name = row["F_Name"].ToString();
        if (row["F_InTime"] != null)
          tSysClass.F_InTime = row["F_InTime"].ToString();
        if (row["F_OutTime"] != null)
          tSysClass.F_OutTime = row["F_OutTime"].ToString();
        if (row["F_Remark"] != null)
          tSysClass.F_Remark = row["F_Remark"].ToString();
        if (row["F_State"] != null && row["F_State"].ToString() != "")
          tSysClass.F_State = int.Parse(row["F_State"].ToString());
        if (row["F_CreateUser"] != null)
          tSysClass.F_CreateUser = row["F_CreateUser"].ToString();
        if (row["F_CreateTime"] != null && row["F_CreateTime"].ToString() != "")
          tSysClass.F_CreateTime = DateTime.Parse(row["F_CreateTime"].ToString());
        if (row["F_IsDelete"] != null && row["F_IsDelete"].ToString() != "")
          tSysClass.F_IsDelete = int.Parse(row["F_IsDelete"].ToString());
        if (row["F_DeleteUser"] != null)
          tSysClass.F_DeleteUser = row["F_DeleteUser"].ToString();
        if (row["F_DeleteTime"] != null && row["F_DeleteTime"].ToString() != "")
          tSysClass.F_DeleteTime = DateTime.Parse(row["F_DeleteTime"].ToString());
      }
      return tSysClass;
    }

    /// <summary>
    /// strWhere is placed after "where" unchanged; pass "" for all rows, as null throws from Trim.
    /// No F_IsDelete condition is added here, so rows with the flag set are returned unless the
    /// caller's filter excludes them.
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select F_Id,F_Code,F_Name,F_InTime,F_OutTime,F_Remark,F_State,F_CreateUser,F_CreateTime,F_IsDelete,F_DeleteUser,F_DeleteTime ");
      stringBuilder.Append(" FROM T_Sys_Class ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }

    /// <summary>
    /// Top of 0 or less omits TOP; filedOrder is always appended after "order by" and must name at
    /// least one column. Example: Top 20 with filedOrder "F_Code" yields "select  top 20 ..."
    /// ordered by F_Code.
    /// </summary>
    public DataSet GetList(int Top, string strWhere, string filedOrder)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select ");
      if (Top > 0)
        stringBuilder.Append(" top " + Top);
      stringBuilder.Append(" F_Id,F_Code,F_Name,F_InTime,F_OutTime,F_Remark,F_State,F_CreateUser,F_CreateTime,F_IsDelete,F_DeleteUser,F_DeleteTime ");
      stringBuilder.Append(" FROM T_Sys_Class ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      stringBuilder.Append(" order by " + filedOrder);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }

    /// <summary>
    /// Returns how many rows satisfy the raw filter, typically used to size pages for
    /// GetListByPage; a null scalar is reported as 0.
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select count(1) FROM T_Sys_Class ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      object single = DbHelperSQL.GetSingle(stringBuilder.ToString());
      return single != null ? Convert.ToInt32(single) : 0;
    }

    /// <summary>
    /// Assigns ROW_NUMBER values starting at 1 over the filtered rows in the chosen order, then
    /// keeps rows whose number lies between startIndex and endIndex inclusive. Example: a page size
    /// of 15 and page 2 call for startIndex 16 and endIndex 30. The outer SELECT * also returns the
    /// computed Row column.
    /// </summary>
    public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("SELECT * FROM ( ");
      stringBuilder.Append(" SELECT ROW_NUMBER() OVER (");
      if (!string.IsNullOrEmpty(orderby.Trim()))
        stringBuilder.Append("order by T." + orderby);
      else
        stringBuilder.Append("order by T.F_Id desc");
      stringBuilder.Append(")AS Row, T.*  from T_Sys_Class T ");
      if (!string.IsNullOrEmpty(strWhere.Trim()))
        stringBuilder.Append(" WHERE " + strWhere);
      stringBuilder.Append(" ) TT");
      stringBuilder.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }
  }
}
