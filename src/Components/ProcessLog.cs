using System.Data;
using Welririx.Core.AccessControl;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Billing.BillingCommon
{
	/// <summary>
	/// The logs billing processes leave: the batch manager's task log and the system exceptions.
	/// </summary>
	public static class ProcessLog
	{
		/// <summary>The batch manager's log lines of a schedule.</summary>
		public static DataTable LoadBatchManagerLog(int p_iScheduleKey, User p_objUser)
		{
			return Database.Query("SELECT LogDate AS gcLogDate, Status AS gcStatus, Note AS gcNote FROM TaskLog WHERE ScheduleKey = @p0 ORDER BY TaskLogKey", p_iScheduleKey);
		}

		/// <summary>The system exceptions a process logged, as a pager its grid can sort.</summary>
		public static FreeFormPager GetSystemExceptions(int p_iProcessKey, UserExceptionProcessType p_eProcessType)
		{
			return new FreeFormPager("SELECT LogDate AS gcLogDate, Severity AS gcSeverity, Message AS gcMessage FROM BatchProcessingLog WHERE ProcessKey = @p0 AND ProcessType = @p1", p_iProcessKey, p_eProcessType);
		}
	}
}
