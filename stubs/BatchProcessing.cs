// Stand-in for the Welririx platform (Welririx.Core.BatchProcessing): schedules and their task
// conditions stored in the database, the batch manager proxy (it queues; the batch manager server
// that runs tasks is not rebuilt), the task log, user exceptions and the batch processing log.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.BatchProcessing
{
	public enum BatchTaskStatus { Unscheduled, Scheduled, Running, Stopping, Terminating, Aborted }

	public enum BatchTaskLastInvocationStatus { None, Completed, CompletedWithErrors, Failed, Aborted, Halted, Error, Terminated }

	public enum BatchScheduleStatus { Active, Inactive }

	public enum UserExceptionProcessType { CreateDirectDebitRun = 1 }

	/// <summary>When a schedule starts.</summary>
	public class TimeSchedule
	{
		public DateTime StartingDate { get; set; }
	}

	/// <summary>The batch manager server a schedule runs on.</summary>
	public class Server
	{
		public string Name { get; set; }
	}

	/// <summary>A schedule of the batch manager's calendar.</summary>
	public interface ISchedule
	{
		int ScheduleKey { get; }
		BatchTaskStatus TaskStatus { get; }
		BatchTaskLastInvocationStatus LastInvocationStatus { get; }
		BatchScheduleStatus ScheduleStatus { set; }
		TimeSchedule TimeSchedule { get; }
		Server Server { get; }
		BatchTask Task { get; }
	}

	/// <summary>A schedule row of table BatchSchedule; keys 0 and 1 mean "not saved yet".</summary>
	public class Schedule : ISchedule
	{
		public Schedule(string taskName)
		{
			TaskName = taskName;
			TimeSchedule = new TimeSchedule { StartingDate = NullDefault.DateTimeDefault };
			Server = new Server { Name = Environment.MachineName };
			Task = new BatchTask(this);
		}

		public int ScheduleKey { get; private set; }
		public string TaskName { get; private set; }
		public BatchTaskStatus TaskStatus { get; set; }
		public BatchTaskLastInvocationStatus LastInvocationStatus { get; set; }
		public BatchScheduleStatus ScheduleStatus { get; set; }
		public bool Queued { get; set; }
		public TimeSchedule TimeSchedule { get; private set; }
		public Server Server { get; private set; }
		public BatchTask Task { get; private set; }

		/// <summary>Loads the schedule with the key given; false when there is none.</summary>
		public bool Load(int scheduleKey)
		{
			DataTable table = Database.Query("SELECT * FROM BatchSchedule WHERE ScheduleKey = @p0", scheduleKey);
			if (table.Rows.Count == 0) return false;
			DataRow row = table.Rows[0];
			ScheduleKey = scheduleKey;
			TaskName = Converter.CastToString(row["TaskName"]);
			ScheduleStatus = (BatchScheduleStatus)Converter.CastToInt(row["ScheduleStatus"]);
			TaskStatus = (BatchTaskStatus)Converter.CastToInt(row["TaskStatus"]);
			LastInvocationStatus = (BatchTaskLastInvocationStatus)Converter.CastToInt(row["LastInvocationStatus"]);
			Queued = Converter.CastToInt(row["Queued"]) == 1;
			TimeSchedule.StartingDate = row["StartingDate"] is DateTime ? (DateTime)row["StartingDate"] : NullDefault.DateTimeDefault;
			Server.Name = Converter.CastToString(row["ServerName"]);
			return true;
		}

		/// <summary>Inserts or updates the schedule.</summary>
		public void Save()
		{
			object[] values = { TaskName, (int)ScheduleStatus, (int)TaskStatus, (int)LastInvocationStatus, TimeSchedule.StartingDate, Server.Name, Queued ? 1 : 0, ScheduleKey };
			if (ScheduleKey > 1)
				Database.Execute("UPDATE BatchSchedule SET TaskName=@p0, ScheduleStatus=@p1, TaskStatus=@p2, LastInvocationStatus=@p3, StartingDate=@p4, ServerName=@p5, Queued=@p6 WHERE ScheduleKey=@p7", values);
			else
				ScheduleKey = Database.Execute("INSERT INTO BatchSchedule (TaskName, ScheduleStatus, TaskStatus, LastInvocationStatus, StartingDate, ServerName, Queued) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6)", values);
		}
	}

	/// <summary>The task of a schedule with its conditions, stored per condition key as XML.</summary>
	public class BatchTask
	{
		private readonly Schedule m_Schedule;
		private readonly Dictionary<int, string> m_Pending = new Dictionary<int, string>();

		public BatchTask(Schedule schedule) { m_Schedule = schedule; }

		public T GetCondition<T>(int conditionKey)
		{
			string xml;
			if (!m_Pending.TryGetValue(conditionKey, out xml))
			{
				DataTable table = Database.Query("SELECT Condition FROM TaskCondition WHERE ScheduleKey=@p0 AND ConditionKey=@p1", m_Schedule.ScheduleKey, conditionKey);
				if (table.Rows.Count == 0) return default(T);
				xml = Converter.CastToString(table.Rows[0][0]);
			}
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}

		/// <summary>Sets a condition; Update stores it.</summary>
		public void SetCondition<T>(T condition, int conditionKey)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(T)).Serialize(writer, condition);
			m_Pending[conditionKey] = writer.ToString();
		}

		/// <summary>Puts the schedule on the calendar to start at the time given.</summary>
		public Result ScheduleToRun(DateTime start, int conditionKey, ISchedule schedule)
		{
			Schedule target = (Schedule)schedule;
			target.TimeSchedule.StartingDate = start;
			target.ScheduleStatus = BatchScheduleStatus.Active;
			target.TaskStatus = BatchTaskStatus.Scheduled;
			target.LastInvocationStatus = BatchTaskLastInvocationStatus.None;
			return Result.Success;
		}

		/// <summary>Stores the schedule and the conditions set since the last update.</summary>
		public Result Update()
		{
			m_Schedule.Save();
			foreach (KeyValuePair<int, string> pending in m_Pending)
				Database.Execute("INSERT OR REPLACE INTO TaskCondition (ScheduleKey, ConditionKey, Condition) VALUES (@p0,@p1,@p2)", m_Schedule.ScheduleKey, pending.Key, pending.Value);
			m_Pending.Clear();
			return Result.Success;
		}

		public Result GetAssociatedSchedule(out ISchedule schedule)
		{
			schedule = m_Schedule;
			return Result.Success;
		}
	}

	/// <summary>Hands schedules to the batch manager, which queues them (it is not rebuilt here).</summary>
	public static class BatchManagerProxy
	{
		public static Result EnqueueWelririxBatchTask(ISchedule schedule)
		{
			Schedule queued = (Schedule)schedule;
			queued.Queued = true;
			queued.TaskStatus = BatchTaskStatus.Scheduled;
			queued.LastInvocationStatus = BatchTaskLastInvocationStatus.None;
			if (queued.TimeSchedule.StartingDate == NullDefault.DateTimeDefault) queued.TimeSchedule.StartingDate = ServerApplication.GetDateNow();
			queued.Save();
			return new TaskLog().AddLog(queued.ScheduleKey, "Queued", "Queued with the batch manager");
		}

		public static Result EnqueueWelririxBatchTask(int conditionKey, ISchedule schedule)
		{
			Result result = EnqueueWelririxBatchTask(schedule);
			return result + new TaskLog().AddLog(schedule.ScheduleKey, "Queued", "Condition " + conditionKey);
		}
	}

	public interface ITaskLog : IComponent
	{
		Result AddLog(int scheduleKey, string status, string note);
	}

	/// <summary>The batch manager's task log.</summary>
	public class TaskLog : ITaskLog
	{
		public Result AddLog(int scheduleKey, string status, string note)
		{
			Database.Execute("INSERT INTO TaskLog (ScheduleKey, LogDate, Status, Note) VALUES (@p0,@p1,@p2,@p3)", scheduleKey, ServerApplication.GetDateNow(), status, note);
			return Result.Success;
		}
	}

	public interface IUserExceptionCollection : IComponent { }

	/// <summary>Exceptions a process raised for its users to handle.</summary>
	public class UserExceptionCollection : IUserExceptionCollection
	{
		public DataTable Load(UserExceptionProcessType processType, int processKey)
		{
			return Database.Query("SELECT ExceptionDate, Account, Description FROM UserException WHERE ProcessType=@p0 AND ProcessKey=@p1 ORDER BY UserExceptionKey", processType, processKey);
		}
	}

	public interface IBatchProcessingLogCollection
	{
		int Count { get; }
		int GetTotalCount();
	}

	/// <summary>The system exceptions a process logged.</summary>
	[Serializable]
	public class BatchProcessingLogCollection : IBatchProcessingLogCollection
	{
		private readonly int m_iCount;

		public BatchProcessingLogCollection(UserExceptionProcessType processType, int processKey)
		{
			m_iCount = Converter.CastToInt(Database.Query("SELECT COUNT(*) FROM BatchProcessingLog WHERE ProcessType=@p0 AND ProcessKey=@p1", processType, processKey).Rows[0][0]);
		}

		public int Count { get { return m_iCount; } }
		public int GetTotalCount() { return m_iCount; }
	}

	/// <summary>An applet that edits the condition of a task on the batch manager's calendar.</summary>
	public interface ICalendarBasedTaskApplet
	{
		string TaskConfig { get; set; }
		string TaskConfigPageName { get; }
		Result GetCondition(int scheduleKey, out object condition);
		Result InitViewEx(object key, string id, string config);
	}
}
