/*
 * Holds one call record as plain properties with no logic; the three dates are nullable so a
 * missing time stays null, while Id, TaskId and TalkTime cannot.
 */
using System;

namespace CallCenterApi.Model
{
  public class CallResult
  {
    public int Id { get; set; }
    public int TaskId { get; set; }
    public string CallNumber { get; set; }
    public string Usercode { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? GetInAgentDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string RecordPath { get; set; }
    public string Username { get; set; }
    public string State { get; set; }
    public int TalkTime { get; set; }
  }
}
