using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>
	/// A direct debit run: the unpaid bills of a bill run, bill type and/or billing cycle, extracted
	/// through a date, debited from their accounts by the batch manager's direct debit run task.
	/// </summary>
	public class DirectDebitRun : IDirectDebitRun
	{
		#region Member Variables
		private const string m_TASKNAME = "CreateDirectDebitRun";
		private const string m_BATCHMANAGERConfigFile = "BatchManager.xml";

		private BillType m_BillType;
		private BillRun m_BillRun;
		private Cycle m_Cycle;
		private Schedule m_Schedule;
		/// <summary>
		/// True only when a bill run key above 1 loaded. Without it ValidateDirectDebitRun answers
		/// InvalidBillRun for a given bill run key, and SetExtractThroughDate falls back on the
		/// server's date.
		/// </summary>
		private bool m_bBillRunFound;
		#endregion

		public DirectDebitRun()
		{
			Clear();
		}

		#region Properties
		/// <summary>The user the component works for.</summary>
		public User User { get; set; }

		/// <summary>
		/// A key of 1 or less marks a run not yet saved. LoadByKey then works from the bill run and
		/// the bill type name instead of the DirectDebitRun row.
		/// </summary>
		public int DirectDebitRunKey { get; set; }
		public IBillType BillType { get { return m_BillType; } }
		public IBillRun BillRun { get { return m_BillRun; } }
		public ICycle BillingCycle { get { return m_Cycle; } }
		public ISchedule Schedule { get { return m_Schedule; } }
		public bool IsLoaded { get; private set; }
		public bool CreateACHFile { get; set; }
		public bool IsReRun { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime ExtractThroughDate { get; set; }
		public int NumberOfBills { get; private set; }
		public int NumberOfAccounts { get; private set; }
		public int PreNoteBankAccountCount { get; private set; }
		public decimal ACHEntryAmount { get; private set; }
		public string ACHOutputDirectory { get; private set; }
		public string ACHFileName { get; private set; }
		#endregion

		#region Load and Save
		/// <summary>
		/// Loads the run by its key; a new run (key 0 or 1) finds its bill type by name and loads its bill
		/// run instead, taking the bill type and billing cycle from it where none is given.
		/// </summary>
		public Result LoadByKey()
		{
			Result result = Result.Success;

			// A new run's bill type is given by its name (picked in the popup or typed); ValidateBillType
			// refuses a name that is not an active bill type's.
			string sBillType = Converter.CastToString(((IBillType)m_BillType).BillType).Trim();
			// Any key the popup set is replaced by the first active bill type of that name, or by
			// NullDefault.IntDefault when none matches.
			if (DirectDebitRunKey <= 1)
			{
				BillTypeCollection types = new BillTypeCollection();
				types.LoadBillTypes(sBillType, "ACTIVE");
				m_BillType.BillTypeKey = types.Count > 0 ? types[0].BillTypeKey : NullDefault.IntDefault;
			}
			if (DirectDebitRunKey > 1)
			{
				DataTable table = Database.Query("SELECT * FROM DirectDebitRun WHERE DirectDebitRunKey = @p0", DirectDebitRunKey);
				IsLoaded = table.Rows.Count > 0;
				if (!IsLoaded)
				{
					return Result.NoDataFound;
				}
				DataRow row = table.Rows[0];
				int iBillRunKey = Converter.CastToInt(row["BillRunKey"]);
				// A stored key of 1 or less means the run had no bill run, so none is loaded and
				// the run does not count as found.
				m_BillRun.BillRunKey = iBillRunKey > 1 ? iBillRunKey : NullDefault.IntDefault;
				m_bBillRunFound = m_BillRun.BillRunKey > 1 && m_BillRun.LoadByKey().IsSuccess;
				m_BillType.BillTypeKey = Converter.CastToInt(row["BillTypeKey"]);
				if (m_BillType.BillTypeKey > 1)
				{
					result += m_BillType.LoadByKey();
				}
				m_Cycle.Code = Converter.CastToString(row["CycleCode"]);
				ExtractThroughDate = DateOf(row["ExtractThroughDate"]);
				StartDateTime = DateOf(row["StartDateTime"]);
				CreateACHFile = Converter.CastToInt(row["CreateACHFile"]) == 1;
				IsReRun = Converter.CastToInt(row["IsReRun"]) == 1;
				NumberOfBills = Converter.CastToInt(row["NumberOfBills"]);
				NumberOfAccounts = Converter.CastToInt(row["NumberOfAccounts"]);
				PreNoteBankAccountCount = Converter.CastToInt(row["PreNoteBankAccountCount"]);
				ACHEntryAmount = Convert.ToDecimal(Converter.CastToDouble(row["ACHEntryAmount"]));
				ACHOutputDirectory = Converter.CastToString(row["ACHOutputDirectory"]);
				ACHFileName = Converter.CastToString(row["ACHFileName"]);
				// A fresh schedule object on each load, so nothing from a schedule loaded earlier
				// carries over.
				m_Schedule = new Schedule(m_TASKNAME);
				m_Schedule.Load(Converter.CastToInt(row["ScheduleKey"]));
			}
			else if (m_BillRun.BillRunKey > 1)
			{
				result += m_BillRun.LoadByKey();
				// Only a missing bill run clears the flag; other failures of its load still leave
				// it found.
				m_bBillRunFound = !result.IsNoDataFound;
				// Bill type and cycle come from the bill run only where the user left them empty,
				// so criteria the user gave win.
				if (m_bBillRunFound && sBillType.Length == 0)
				{
					m_BillType.BillTypeKey = m_BillRun.BillTypeKey;
					result += m_BillType.LoadByKey();
				}
				if (m_bBillRunFound && Converter.CastToString(m_Cycle.Code).Length == 0)
				{
					m_Cycle.Code = m_BillRun.CycleCode;
				}
			}
			else
			{
				// Neither a saved run nor a bill run, so there is nothing to load and the result
				// says NoDataFound.
				m_bBillRunFound = false;
				result += Result.NoDataFound;
			}

			return result;
		}

		/// <summary>Makes this a new, empty run.</summary>
		public Result Clear()
		{
			DirectDebitRunKey = NullDefault.IntDefault;
			m_BillType = new BillType();
			m_BillRun = new BillRun();
			m_Cycle = new Cycle();
			m_Schedule = new Schedule(m_TASKNAME);
			m_bBillRunFound = false;
			IsLoaded = false;
			CreateACHFile = IsReRun = false;
			StartDateTime = ExtractThroughDate = NullDefault.DateTimeDefault;
			NumberOfBills = NumberOfAccounts = PreNoteBankAccountCount = NullDefault.IntDefault;
			ACHEntryAmount = 0;
			ACHOutputDirectory = ACHFileName = NullDefault.StringDefault;
			return Result.Success;
		}

		/// <summary>Saves the run's flags to run it again now.</summary>
		public Result Update()
		{
			// Starting now: the stored start and the schedule's start are kept equal before
			// saving.
			StartDateTime = ServerApplication.GetDateNow();
			m_Schedule.TimeSchedule.StartingDate = StartDateTime;
			return SaveForNextRun();
		}

		/// <summary>Saves the run's flags to run it again at the time its schedule gives.</summary>
		public Result UpdateDirectDebitRunSchedule()
		{
			// The run takes its start from the schedule, the reverse of Update.
			StartDateTime = m_Schedule.TimeSchedule.StartingDate;
			return SaveForNextRun();
		}

		/// <summary>The extract-through date: the end of the day given, else of the bill run's day, else of today.</summary>
		public Result SetExtractThroughDate()
		{
			// The basis in order of priority: a date already set, then the found bill run's run
			// date, then the server's now.
			DateTime dtBasis = ExtractThroughDate != NullDefault.DateTimeDefault ? ExtractThroughDate : m_bBillRunFound ? m_BillRun.RunDate : ServerApplication.GetDateNow();
			// Moves to the last second of the basis day, so bills dated any time that day are
			// included. A basis at 14:30 becomes 23:59:59 of the same day, and calling this again
			// keeps that value.
			ExtractThroughDate = dtBasis.Date.AddDays(1).AddSeconds(-1);
			return Result.Success;
		}
		#endregion

		#region Validation
		/// <summary>A bill type, when one is given, must exist and be active.</summary>
		public Result ValidateBillType(ref bool p_bIsValid)
		{
			Result result = Result.Success;

			// No name means no bill type criterion, which is valid. A name alone, with no key
			// above 1, is not.
			p_bIsValid = Converter.CastToString(((IBillType)m_BillType).BillType).Trim().Length == 0;
			if (m_BillType.BillTypeKey > 1)
			{
				DataTable table = Database.Query("SELECT Status FROM BillType WHERE BillTypeKey = @p0", m_BillType.BillTypeKey);
				// Status is compared upper-cased, so any case of ACTIVE passes. A key with no row
				// fails.
				p_bIsValid = table.Rows.Count > 0 && Converter.CastToString(table.Rows[0][0]).ToUpper() == "ACTIVE";
			}
			if (!p_bIsValid)
			{
				result += new Result(this, 100, ResultSeverity.UserError, ServerApplication.Strings.LoadLocalString("INVALIDBillType", this));
			}
			return result;
		}

		/// <summary>
		/// The run needs criteria, an existing bill run when one is given, and no other run scheduled
		/// or running for the same criteria; p_sError is the id of the message that says why not.
		/// </summary>
		public Result ValidateDirectDebitRun(ref string p_sError, ref bool p_bIsValid)
		{
			Result result = Result.Success;

			bool bExists = false;
			p_bIsValid = false;
			// At least one of bill run, bill type or cycle must narrow the bills.
			if (m_BillRun.BillRunKey <= 1 && m_BillType.BillTypeKey <= 1 && Converter.CastToString(m_Cycle.Code).Length == 0)
			{
				p_sError = "CriteriaNotEntered";
			}
			else if (m_BillRun.BillRunKey > 1 && !m_bBillRunFound)
			{
				p_sError = "InvalidBillRun";
			}
			else
			{
				// Only this branch can set p_bIsValid true; the other two leave it false with a
				// message id.
				result += new DirectDebitRunCollection().CheckBeforeAddDirectDebitRun(this, ref bExists);
				p_bIsValid = !bExists;
				p_sError = bExists ? "AlreadyScheduled" : NullDefault.StringDefault;
			}
			return result;
		}
		#endregion

		#region Batch Manager
		/// <summary>The values of a node of the batch manager's configuration.</summary>
		public Result GetBillingBatchManagerConfigInfo(string p_sTaskXmlNode, ref Hashtable p_htConfig)
		{
			XmlDocument doc = new XmlDocument();
			// The file sits in the application's base directory. XmlDocument.Load throws when the
			// file is absent or malformed rather than returning a Result.
			doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_BATCHMANAGERConfigFile));
			XmlNode node = doc.DocumentElement.SelectSingleNode(p_sTaskXmlNode);
			if (node == null)
			{
				return new Result(this, 1, ResultSeverity.Error, "No batch manager configuration " + p_sTaskXmlNode + ".");
			}
			p_htConfig = new Hashtable();
			foreach (XmlNode value in node.ChildNodes)
			{
				// Child element names become the keys, so a repeated name keeps its last value.
				p_htConfig[value.Name] = value.InnerText;
			}
			return Result.Success;
		}

		/// <summary>
		/// Saves the run with the counts of the unpaid bills it covers, marks those bills as its own,
		/// and makes its schedule and task condition for the batch manager.
		/// </summary>
		public Result CreateDirectDebitRun(Hashtable p_htConfig, ref string p_sResultMessage, ref bool p_bIsValid)
		{
			Result result = Result.Success;

			List<object> args = new List<object>();
			string sBills = BillCriteria(args);
			// Counts are taken before the bills are claimed below, because afterwards the same
			// criteria no longer match them. IFNULL makes the amount 0 when no bill matches.
			DataRow counts = Database.Query("SELECT COUNT(*), COUNT(DISTINCT AccountKey), IFNULL(SUM(Amount), 0) FROM Bill WHERE " + sBills, args.ToArray()).Rows[0];
			NumberOfBills = Converter.CastToInt(counts[0]);
			NumberOfAccounts = Converter.CastToInt(counts[1]);
			ACHEntryAmount = Convert.ToDecimal(Converter.CastToDouble(counts[2]));
			// Counts the banking records of the bills' account holders that no run has prenoted
			// yet. DISTINCT counts a record once, however many bills lead to it.
			PreNoteBankAccountCount = Converter.CastToInt(Database.Query("SELECT COUNT(DISTINCT IdentityBanking.IdentityBankingKey) FROM Bill JOIN Account ON Account.AccountKey = Bill.AccountKey " +
				"JOIN IdentityBanking ON IdentityBanking.IdentityKey = Account.IdentityKey WHERE IdentityBanking.PrenoteDirectDebitRunKey IS NULL AND " + sBills, args.ToArray()).Rows[0][0]);
			// Only a run that creates an ACH file keeps an output directory.
			ACHOutputDirectory = CreateACHFile ? Converter.CastToString(p_htConfig["ACHOutputDirectory"]) : NullDefault.StringDefault;
			// A run processed at its start date time keeps the start given; one processed now starts now.
			if (m_Schedule.ScheduleStatus != BatchScheduleStatus.Inactive && m_Schedule.TimeSchedule.StartingDate != NullDefault.DateTimeDefault)
			{
				StartDateTime = m_Schedule.TimeSchedule.StartingDate;
			}
			else if (StartDateTime == NullDefault.DateTimeDefault)
			{
				StartDateTime = ServerApplication.GetDateNow();
			}

			// Execute's return value becomes the run's key. ACHEntryCount is stored as the account
			// count (@p7 is used twice), IsReRun as 0 and ACHFileName as empty.
			DirectDebitRunKey = Database.Execute("INSERT INTO DirectDebitRun (BillRunKey, BillTypeKey, CycleCode, ExtractThroughDate, StartDateTime, CreateACHFile, IsReRun, " +
				"NumberOfBills, NumberOfAccounts, PreNoteBankAccountCount, ACHEntryCount, ACHEntryAmount, ACHOutputDirectory, ACHFileName) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,0,@p6,@p7,@p8,@p7,@p9,@p10,'')",
				KeyOf(m_BillRun.BillRunKey), KeyOf(m_BillType.BillTypeKey), Converter.CastToString(m_Cycle.Code), ExtractThroughDate, StartDateTime, CreateACHFile ? 1 : 0,
				NumberOfBills, NumberOfAccounts, PreNoteBankAccountCount, ACHEntryAmount, ACHOutputDirectory);
			// Claims the bills for this run. The key goes after the criteria's arguments, so its
			// placeholder number is their count. With an extract date and a bill run as @p0 and
			// @p1, the key is @p2.
			Database.Execute("UPDATE Bill SET DirectDebitRunKey = @p" + args.Count + " WHERE " + sBills, new List<object>(args) { DirectDebitRunKey }.ToArray());

			// The condition carries 1 for an absent bill run or bill type, the same values the row
			// holds.
			DirectDebitRunTaskCondition objCondition = new DirectDebitRunTaskCondition
			{
				DirectDebitRunKey = DirectDebitRunKey,
				BillRunKey = KeyOf(m_BillRun.BillRunKey),
				BillType = KeyOf(m_BillType.BillTypeKey),
				BillingCycle = Converter.CastToString(m_Cycle.Code),
				ExtractDate = ExtractThroughDate,
				GenerateFile = CreateACHFile,
				CommitInterval = Converter.CastToInt(p_htConfig["CommitNumber"]),
				Status = "ACTIVE",
				RunBy = User != null ? User.Employee.EmployeeID : null
			};
			// The condition is set on the task before Task.Update. The schedule key is written to
			// the row only after that update.
			m_Schedule.TimeSchedule.StartingDate = StartDateTime;
			m_Schedule.TaskStatus = BatchTaskStatus.Scheduled;
			m_Schedule.Task.SetCondition(objCondition, DirectDebitRunKey);
			result += m_Schedule.Task.Update();
			Database.Execute("UPDATE DirectDebitRun SET ScheduleKey = @p0 WHERE DirectDebitRunKey = @p1", m_Schedule.ScheduleKey, DirectDebitRunKey);
			result += new TaskLog().AddLog(m_Schedule.ScheduleKey, "Created", "Direct debit run " + DirectDebitRunKey + " of " + NumberOfBills + " bills");

			// IsLoaded and p_bIsValid follow every step's result, so any failed step leaves no
			// success message.
			IsLoaded = result.IsSuccess;
			p_bIsValid = result.IsSuccess;
			p_sResultMessage = result.IsSuccess ? "SUCCESSFULLYSCHEDULED" : NullDefault.StringDefault;
			return result;
		}

		/// <summary>
		/// Halts a running run (the batch manager stops it) or takes a scheduled one off the calendar;
		/// any other run has nothing to halt.
		/// </summary>
		public Result HaltThisRun(ref string p_sMessage, ref bool p_bHalted)
		{
			Result result = Result.Success;

			// The batch manager moves the schedule on: decide on its stored state.
			m_Schedule.Load(m_Schedule.ScheduleKey);
			// A running run goes to Stopping for the batch manager. A scheduled one goes inactive
			// and leaves the queue.
			if (m_Schedule.TaskStatus == BatchTaskStatus.Running)
			{
				m_Schedule.TaskStatus = BatchTaskStatus.Stopping;
			}
			else if (m_Schedule.TaskStatus == BatchTaskStatus.Scheduled)
			{
				m_Schedule.TaskStatus = BatchTaskStatus.Unscheduled;
				m_Schedule.ScheduleStatus = BatchScheduleStatus.Inactive;
				m_Schedule.Queued = false;
			}
			else
			{
				// For any other task status nothing changes, and the message id is NOTRunning.
				p_bHalted = false;
				p_sMessage = "NOTRunning";
				return result;
			}
			// HALTING keeps the progress counters, unlike a restart.
			result += SetConditionStatus("HALTING", false);
			result += new TaskLog().AddLog(m_Schedule.ScheduleKey, "Halted", "Direct debit run " + DirectDebitRunKey);
			p_bHalted = result.IsSuccess;
			return result;
		}

		/// <summary>The time the run took from its first activity's start, and when it completed (now while it runs).</summary>
		public Result GetTotalTimeElapsed(ref DateTime p_dtCompletionTime, ref double p_dTotalMinutes)
		{
			DataRow row = Database.Query("SELECT MIN(StartDateTime), MAX(StopDateTime) FROM DirectDebitRunActivity WHERE DirectDebitRunKey = @p0", DirectDebitRunKey).Rows[0];
			// With no activities yet MIN is NULL, so the run's own start is used. With no stop
			// time yet the span runs to now. A start at 10:00 and a last stop at 11:45 give 105
			// minutes.
			DateTime dtStart = row[0] is DBNull ? StartDateTime : DateOf(row[0]);
			p_dtCompletionTime = row[1] is DBNull ? ServerApplication.GetDateNow() : DateOf(row[1]);
			p_dTotalMinutes = (p_dtCompletionTime - dtStart).TotalMinutes;
			return Result.Success;
		}

		public DataTable LoadUserExceptions()
		{
			return new UserExceptionCollection().Load(UserExceptionProcessType.CreateDirectDebitRun, DirectDebitRunKey);
		}

		public IBatchProcessingLogCollection LoadSystemExceptions()
		{
			return new BatchProcessingLogCollection(UserExceptionProcessType.CreateDirectDebitRun, DirectDebitRunKey);
		}
		#endregion

		#region Private Methods
		/// <summary>The unpaid bills the run covers that no other run took, by its criteria.</summary>
		private string BillCriteria(List<object> p_Args)
		{
			// A DirectDebitRunKey of NULL, 0 or 1 means no run owns the bill. ExtractThroughDate
			// is the last second of a day, so that whole day's bills are in. Each optional
			// criterion adds one argument to p_Args.
			string sWhere = "IsPaid = 0 AND IFNULL(DirectDebitRunKey, 0) <= 1 AND BillDate <= " + Database.Arg(p_Args, ExtractThroughDate);
			if (m_BillRun.BillRunKey > 1) sWhere += " AND BillRunKey = " + Database.Arg(p_Args, m_BillRun.BillRunKey);
			if (m_BillType.BillTypeKey > 1) sWhere += " AND BillTypeKey = " + Database.Arg(p_Args, m_BillType.BillTypeKey);
			if (Converter.CastToString(m_Cycle.Code).Length > 0) sWhere += " AND CycleCode = " + Database.Arg(p_Args, m_Cycle.Code);
			return sWhere;
		}

		/// <summary>Saves the flags and start of a run that runs again, and makes its condition active afresh.</summary>
		private Result SaveForNextRun()
		{
			Database.Execute("UPDATE DirectDebitRun SET CreateACHFile = @p0, IsReRun = @p1, StartDateTime = @p2 WHERE DirectDebitRunKey = @p3",
				CreateACHFile ? 1 : 0, IsReRun ? 1 : 0, StartDateTime, DirectDebitRunKey);
			// A fresh ACTIVE condition with zeroed counters lets the next run's progress start
			// from nothing.
			return SetConditionStatus("ACTIVE", true);
		}

		private Result SetConditionStatus(string p_sStatus, bool p_bRestart)
		{
			// A task with no condition for this run key gets a new one carrying only the key.
			DirectDebitRunTaskCondition objCondition = m_Schedule.Task.GetCondition<DirectDebitRunTaskCondition>(DirectDebitRunKey) ?? new DirectDebitRunTaskCondition { DirectDebitRunKey = DirectDebitRunKey };
			objCondition.Status = p_sStatus;
			if (p_bRestart)
			{
				objCondition.GenerateFile = CreateACHFile;
				objCondition.AccountsProcessed = objCondition.AccountsPrenoted = objCondition.BillsProcessed = NullDefault.IntDefault;
				objCondition.ACHEntriesCreated = objCondition.PaymentBatchCreated = NullDefault.IntDefault;
			}
			m_Schedule.Task.SetCondition(objCondition, DirectDebitRunKey);
			return m_Schedule.Task.Update();
		}

		/// <summary>
		/// Rows and conditions hold 1 for "no key". CheckBeforeAddDirectDebitRun uses Math.Max(key,
		/// 1) to match it.
		/// </summary>
		private static int KeyOf(int p_iKey)
		{
			return p_iKey > 1 ? p_iKey : 1;
		}

		internal static DateTime DateOf(object p_oValue)
		{
			// DBNull or any other type gives NullDefault.DateTimeDefault. Strings go through
			// DateTime.Parse under the current culture, which throws on text it cannot read.
			return p_oValue is DateTime ? (DateTime)p_oValue : p_oValue is string ? DateTime.Parse((string)p_oValue) : NullDefault.DateTimeDefault;
		}
		#endregion
	}

	/// <summary>All direct debit runs.</summary>
	public class DirectDebitRunCollection : IDirectDebitRunCollection
	{
		/// <summary>Whether another run with the same criteria is scheduled or running.</summary>
		public Result CheckBeforeAddDirectDebitRun(IDirectDebitRun p_objDirectDebitRun, ref bool p_bExists)
		{
			// Excludes the run itself, and the inner join skips runs with no schedule row. Only
			// Scheduled or Running tasks block, so finished or halted runs with the same criteria
			// do not.
			p_bExists = Converter.CastToInt(Database.Query("SELECT COUNT(*) FROM DirectDebitRun JOIN BatchSchedule ON BatchSchedule.ScheduleKey = DirectDebitRun.ScheduleKey " +
				"WHERE DirectDebitRunKey > 1 AND DirectDebitRunKey <> @p0 AND BillRunKey = @p1 AND BillTypeKey = @p2 AND IFNULL(CycleCode, '') = @p3 AND TaskStatus IN (@p4, @p5)",
				p_objDirectDebitRun.DirectDebitRunKey, Math.Max(p_objDirectDebitRun.BillRun.BillRunKey, 1), Math.Max(p_objDirectDebitRun.BillType.BillTypeKey, 1),
				Converter.CastToString(p_objDirectDebitRun.BillingCycle.Code), BatchTaskStatus.Scheduled, BatchTaskStatus.Running).Rows[0][0]) > 0;
			return Result.Success;
		}
	}

	/// <summary>One piece of work of a direct debit run.</summary>
	public class DirectDebitRunActivity : IDirectDebitRunActivity
	{
		public DirectDebitRunActivityType ActivityType { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
	}

	/// <summary>The activities of a direct debit run, in the order they ran.</summary>
	public class DirectDebitRunActivityCollection : List<DirectDebitRunActivity>, IDirectDebitRunActivityCollection
	{
		public int DirectDebitRun { get; set; }

		public Result Load()
		{
			Clear();
			// ActivityKey orders activities that started at the same time.
			foreach (DataRow row in Database.Query("SELECT * FROM DirectDebitRunActivity WHERE DirectDebitRunKey = @p0 ORDER BY StartDateTime, ActivityKey", DirectDebitRun).Rows)
			{
				Add(new DirectDebitRunActivity
				{
					ActivityType = (DirectDebitRunActivityType)Converter.CastToInt(row["ActivityType"]),
					StartDateTime = Billing.DirectDebitRun.DateOf(row["StartDateTime"]),
					StopDateTime = Billing.DirectDebitRun.DateOf(row["StopDateTime"])
				});
			}
			// A run with no activities reports NoDataFound.
			return Count == 0 ? Result.NoDataFound : Result.Success;
		}
	}
}
