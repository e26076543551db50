/*
 * Maps T_Sys_Area rows to and from CallCenterApi.Model.T_Sys_Area objects through DbHelperSQL.
 * Single-row statements keyed by F_AreaId are built with parameters, while the list, count and
 * paging queries are built from caller text. SqlParameter arrays carry model values by position
 * into insert and update statements. GetModel hands its first result row to DataRowToModel, while
 * the list methods return the raw DataSet instead. No state is kept between calls, so the methods
 * can be called in any order.
 */
using CallCenterApi.DB;
using CallCenterApi.Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CallCenterApi.DAL
{
  public class T_Sys_Area
  {
    /// <summary>
    /// Counts rows with the given id and lets DbHelperSQL.Exists turn that count into a bool; the
    /// id is bound as an Int parameter rather than placed in the text.
    /// </summary>
    public bool Exists(int F_AreaId)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select count(1) from T_Sys_Area");
      stringBuilder.Append(" where F_AreaId=@F_AreaId");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_AreaId", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_AreaId;
      return DbHelperSQL.Exists(stringBuilder.ToString(), spParams);
    }

    public int Add(CallCenterApi.Model.T_Sys_Area model)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("insert into T_Sys_Area(");
      stringBuilder.Append("F_AreaName,F_Sort,F_PrentId,F_CreateDate,F_State,F_CreateUser)");
      stringBuilder.Append(" values (");
      stringBuilder.Append("@F_AreaName,@F_Sort,@F_PrentId,@F_CreateDate,@F_State,@F_CreateUser)");
      stringBuilder.Append(";select @@IDENTITY");
      // Parameters bind to the SQL by @name, but the assignments below fill them by index, so
      // array order and assignment order must stay aligned.
      SqlParameter[] parameterArray = new SqlParameter[6]
      {
        new SqlParameter("@F_AreaName", SqlDbType.NVarChar, 100),
        new SqlParameter("@F_Sort", SqlDbType.Int, 4),
        new SqlParameter("@F_PrentId", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateDate", SqlDbType.DateTime),
        new SqlParameter("@F_State", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateUser", SqlDbType.VarChar, 50)
      };
      parameterArray[0].Value = (object) model.F_AreaName;
      parameterArray[1].Value = (object) model.F_Sort;
      parameterArray[2].Value = (object) model.F_PrentId;
      parameterArray[3].Value = (object) model.F_CreateDate;
      parameterArray[4].Value = (object) model.F_State;
      parameterArray[5].Value = (object) model.F_CreateUser;
      object single = DbHelperSQL.GetSingle(stringBuilder.ToString(), parameterArray);
      return single != null ? Convert.ToInt32(single) : 0;
    }

    /// <summary>
    /// Overwrites all six data columns, including F_CreateDate and F_CreateUser, for the row whose
    /// F_AreaId equals model.F_AreaId, so the caller must send a fully loaded model; returns true
    /// when at least one row changed and false when the id matches nothing.
    /// </summary>
    public bool Update(CallCenterApi.Model.T_Sys_Area model)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("update T_Sys_Area set ");
      stringBuilder.Append("F_AreaName=@F_AreaName,");
      stringBuilder.Append("F_Sort=@F_Sort,");
      stringBuilder.Append("F_PrentId=@F_PrentId,");
      stringBuilder.Append("F_CreateDate=@F_CreateDate,");
      stringBuilder.Append("F_State=@F_State,");
      stringBuilder.Append("F_CreateUser=@F_CreateUser");
      stringBuilder.Append(" where F_AreaId=@F_AreaId");
      SqlParameter[] parameterArray = new SqlParameter[7]
      {
        new SqlParameter("@F_AreaName", SqlDbType.NVarChar, 100),
        new SqlParameter("@F_Sort", SqlDbType.Int, 4),
        new SqlParameter("@F_PrentId", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateDate", SqlDbType.DateTime),
        new SqlParameter("@F_State", SqlDbType.Int, 4),
        new SqlParameter("@F_CreateUser", SqlDbType.VarChar, 50),
        new SqlParameter("@F_AreaId", SqlDbType.Int, 4)
      };
      parameterArray[0].Value = (object) model.F_AreaName;
      parameterArray[1].Value = (object) model.F_Sort;
      parameterArray[2].Value = (object) model.F_PrentId;
      parameterArray[3].Value = (object) model.F_CreateDate;
      parameterArray[4].Value = (object) model.F_State;
      parameterArray[5].Value = (object) model.F_CreateUser;
      parameterArray[6].Value = (object) model.F_AreaId;
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString(), parameterArray) > 0;
    }

    /// <summary>
    /// Removes the row with that id; false means no row was affected.
    /// </summary>
    public bool Delete(int F_AreaId)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("delete from T_Sys_Area ");
      stringBuilder.Append(" where F_AreaId=@F_AreaId");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_AreaId", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_AreaId;
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString(), spParams) > 0;
    }

    /// <summary>
    /// Accepts a comma-separated id list, optionally with single quotes around items, and rebuilds
    /// it from parsed integers before it goes into the IN clause. Any item that fails to parse
    /// returns false before any SQL runs, including the empty item produced by null, "" or a
    /// trailing comma. Example: "3, '7',12" becomes "3,7,12".
    /// </summary>
    public bool DeleteList(string F_AreaIdlist)
    {
      StringBuilder idList = new StringBuilder();
      foreach (string part in (F_AreaIdlist ?? "").Split(','))
      {
        int id;
        if (!int.TryParse(part.Trim().Trim('\''), out id))
          return false;
        if (idList.Length > 0)
          idList.Append(",");
        idList.Append(id);
      }
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("delete from T_Sys_Area ");
      stringBuilder.Append(" where F_AreaId in (" + idList + ")  ");
      return DbHelperSQL.ExecuteSql(stringBuilder.ToString()) > 0;
    }

    /// <summary>
    /// Reads at most one row by id; an empty result gives null, otherwise the row goes through
    /// DataRowToModel.
    /// </summary>
    public CallCenterApi.Model.T_Sys_Area GetModel(int F_AreaId)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select  top 1 F_AreaId,F_AreaName,F_Sort,F_PrentId,F_CreateDate,F_State,F_CreateUser from T_Sys_Area ");
      stringBuilder.Append(" where F_AreaId=@F_AreaId");
      SqlParameter[] spParams = new SqlParameter[1]
      {
        new SqlParameter("@F_AreaId", SqlDbType.Int, 4)
      };
      spParams[0].Value = (object) F_AreaId;
      DataSet dataSet = DbHelperSQL.Query(stringBuilder.ToString(), spParams);
      return dataSet.Tables[0].Rows.Count <= 0 ? null : this.DataRowToModel(dataSet.Tables[0].Rows[0]);
    }

    /// <summary>
    /// Copies columns onto a new model, returning an all-default model when row is null. A database
    /// NULL arrives as DBNull, which is not null and prints as "". As a result the int and date
    /// fields skip it and keep their defaults, while F_AreaName and F_CreateUser receive an empty
    /// string.
    /// </summary>
    public CallCenterApi.Model.T_Sys_Area DataRowToModel(DataRow row)
    {
      CallCenterApi.Model.T_Sys_Area tSysArea = new CallCenterApi.Model.T_Sys_Area();
      if (row != null)
      {
        if (row["F_AreaId"] != null && row["F_AreaId"].ToString() != "")
          tSysArea.F_AreaId = int.Parse(row["F_AreaId"].ToString());
        if (row["F_AreaName"] != null)
          tSysArea.F_AreaName = row["F_AreaName"].ToString();
        if (row["F_Sort"] != null && row["F_Sort"].ToString() != "")
          tSysArea.F_Sort = int.Parse(row["F_Sort"].ToString());
        if (row["F_PrentId"] != null && row["F_PrentId"].ToString() != "")
          tSysArea.F_PrentId = int.Parse(row["F_PrentId"].ToString());
        if (row["F_CreateDate"] != null && row["F_CreateDate"].ToString() != "")
          tSysArea.F_CreateDate = DateTime.Parse(row["F_CreateDate"].ToString());
        if (row["F_State"] != null && row["F_State"].ToString() != "")
          tSysArea.F_State = int.Parse(row["F_State"].ToString());
        if (row["F_CreateUser"] != null)
          tSysArea.F_CreateUser = row["F_CreateUser"].ToString();
      }
      return tSysArea;
    }

    /// <summary>
    /// Returns every column for rows matching strWhere, which is appended after "where" exactly as
    /// given; pass "" for all rows, since a null filter throws from Trim.
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select F_AreaId,F_AreaName,F_Sort,F_PrentId,F_CreateDate,F_State,F_CreateUser ");
      stringBuilder.Append(" FROM T_Sys_Area ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }

    /// <summary>
    /// A Top of 0 or less leaves out the TOP clause. filedOrder is always appended after "order
    /// by", so it must be a non-empty column list. Example: Top 5, strWhere "F_State=1", filedOrder
    /// "F_Sort" returns the first five rows with F_State=1 ordered by F_Sort.
    /// </summary>
    public DataSet GetList(int Top, string strWhere, string filedOrder)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select ");
      if (Top > 0)
        stringBuilder.Append(" top " + Top);
      stringBuilder.Append(" F_AreaId,F_AreaName,F_Sort,F_PrentId,F_CreateDate,F_State,F_CreateUser ");
      stringBuilder.Append(" FROM T_Sys_Area ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      stringBuilder.Append(" order by " + filedOrder);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }

    /// <summary>
    /// Counts rows under the same kind of raw filter as GetList, which lets callers work out page
    /// ranges for GetListByPage; a null scalar becomes 0.
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("select count(1) FROM T_Sys_Area ");
      if (strWhere.Trim() != "")
        stringBuilder.Append(" where " + strWhere);
      object single = DbHelperSQL.GetSingle(stringBuilder.ToString());
      return single != null ? Convert.ToInt32(single) : 0;
    }

    /// <summary>
    /// Numbers the rows from 1 with ROW_NUMBER in the requested order, then keeps the inclusive
    /// range startIndex to endIndex. The filter is applied inside the subquery, so numbering counts
    /// only matching rows. Example: page 3 with size 10 needs startIndex 21 and endIndex 30. Each
    /// result row carries an extra Row column beside the table columns.
    /// </summary>
    public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("SELECT * FROM ( ");
      stringBuilder.Append(" SELECT ROW_NUMBER() OVER (");
      // Only the first column named in orderby gets the T. prefix; a blank value falls back to
      // descending F_AreaId, and a null one throws from Trim.
      if (!string.IsNullOrEmpty(orderby.Trim()))
        stringBuilder.Append("order by T." + orderby);
      else
        stringBuilder.Append("order by T.F_AreaId desc");
      stringBuilder.Append(")AS Row, T.*  from T_Sys_Area T ");
      if (!string.IsNullOrEmpty(strWhere.Trim()))
        stringBuilder.Append(" WHERE " + strWhere);
      stringBuilder.Append(" ) TT");
      stringBuilder.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
      return DbHelperSQL.Query(stringBuilder.ToString());
    }
  }
}
