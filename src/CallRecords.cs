/*
 * Maps one call-record database row onto a Model.CallResult. Each column falls back to 0, an empty
 * string or a null date when it holds DBNull, and the class keeps no state between calls.
 */
using CallCenterApi.DB;
using System;
using System.Data;

namespace CallCenterApi.DAL
{
    /// <summary>
    /// 话务记录数据库访问类
    /// </summary>
    public class CallRecords
    {
        public CallRecords()
        {
        }

        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        public Model.CallResult DataRowToModel(DataRow row)
        {
            Model.CallResult model = new Model.CallResult();

            // A null row is not an error: the model comes back with only its constructor defaults.
            if (row != null)
            {               
                // Every column named below must exist in the row's table, or the DataRow indexer
                // throws.
                model.Id = row["Id"] == DBNull.Value ? 0 : Convert.ToInt32(row["Id"]);
                // The itemid column feeds TaskId.
                model.TaskId = row["itemid"] == DBNull.Value ? 0 : Convert.ToInt32(row["itemid"]);
                model.CallNumber = row["Callee"] == DBNull.Value ? "" : row["Callee"].ToString();
                model.Usercode = row["AgentId"] == DBNull.Value ? "" : row["AgentId"].ToString();
                // Dates go through ToString before Convert.ToDateTime, so parsing follows the
                // current culture's date format.
                model.StartDate = row["StartDate"] != DBNull.Value ? (Convert.ToDateTime(row["StartDate"].ToString())) : (DateTime?)null;
                model.GetInAgentDate = row["GetInAgentDate"] != DBNull.Value ? (Convert.ToDateTime(row["GetInAgentDate"].ToString())) : (DateTime?)null; //开始通话时间为客户接听电话时刻（接入坐席时刻）
                model.EndDate = row["EndDate"] != DBNull.Value ? (Convert.ToDateTime(row["EndDate"].ToString())) : (DateTime?)null;
                model.RecordPath = row["RecordPath"] == DBNull.Value ? "" : row["RecordPath"].ToString();
                model.Username = row["Username"] == DBNull.Value ? "" : row["Username"].ToString();
                model.State = row["State"] == DBNull.Value ? "" : row["State"].ToString();
                // A non-numeric TalkTime value makes Convert.ToInt32 throw.
                model.TalkTime = row["TalkTime"] == DBNull.Value ? 0 : Convert.ToInt32(row["TalkTime"]);
            }
            return model;
        }
    }
}
