/*
 * Drives the direct debit screens end to end against a fresh database. It deletes the database
 * file, starts the applet host over the web folder and loads Data.sql. It then opens applets and
 * types, clicks and selects rows through the one shared host, and prints each returned screen
 * under a heading with Show, while Job prints the section titles. The batch manager's part is
 * played by raw SQL: updates to BatchSchedule, and Condition, which rewrites a run's stored task
 * condition XML. Later steps depend on earlier ones, since the queries and updates assume that the
 * runs generated here take keys 4, 5 and 6 in order.
 */
using System;
using System.IO;
using Welririx.UI.Web;

namespace Example
{
	/// <summary>
	/// Runs every job of the direct debit run module on the example's data, as a user would, through
	/// the applet host, and prints what each screen shows. The batch manager that runs the tasks is not
	/// here: where a run must move on, the example sets its stored schedule and condition as it would.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Format slots are {0} run key, {1} status, {2} bills processed and {3} accounts
		/// processed; the prenote count and RunBy stay fixed. For example, Condition(5, 5,
		/// "CREATEACH", 4, 3) fills them with 5, CREATEACH, 4 and 3. The result goes inside a
		/// single-quoted SQL literal, so no slot value may contain a single quote.
		/// </summary>
		private const string m_CONDITION = "<DirectDebitRunTaskCondition><DirectDebitRunKey>{0}</DirectDebitRunKey><Status>{1}</Status>"
			+ "<BillsProcessed>{2}</BillsProcessed><AccountsProcessed>{3}</AccountsProcessed><AccountsPrenoted>1</AccountsPrenoted><RunBy>E100</RunBy></DirectDebitRunTaskCondition>";

		/// <summary>
		/// Main sets this once, and every helper uses it, so Condition, Job-free steps and
		/// Show-driven clicks only work after AppletHost.Start has run.
		/// </summary>
		private static AppletHost m_Host;

		public static void Main()
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			string database = Path.Combine(here, "example.db");
			// Removing the old file makes each run start from only what Data.sql inserts, so the
			// generated keys come out the same every time; File.Delete does not throw when the
			// file is absent.
			File.Delete(database);
			// The web folder holding the applet pages is four levels above the build output
			// directory.
			m_Host = AppletHost.Start(Path.Combine(here, "../../../../web"), database);
			// The seed data must be loaded before any applet opens, because every screen reads
			// from these tables.
			m_Host.Sql(File.ReadAllText(Path.Combine(here, "Data.sql")));

			Job("1. Look up direct debit runs");
			Show("The lookup screen", m_Host.Open("Welririx.Billing.DirectDebitRunLookupApplet", "InitView"));
			m_Host.Type("ebBillType", "Quarterly");
			Show("Search by bill type Quarterly", m_Host.Click("SearchButton"));
			// The bill type criterion is cleared first, so the following search is filtered by the
			// start date alone.
			m_Host.Type("ebBillType", "");
			m_Host.Type("srRunDateFrom", "2026-12-01");
			Show("Mistake: runs from 2026-12-01 on, which match nothing", m_Host.Click("SearchButton"));

			Job("2. Pick a value from a popup");
			// The date criterion from the previous search is cleared so it does not narrow what
			// the popup and later searches show.
			m_Host.Type("srRunDateFrom", "");
			Show("Lookup: the direct debit run popup lists its rows", m_Host.Click("ebDirectDebitRunKey"));
			m_Host.SelectRow("gdDirectDebitRun", 1);
			Show("The selected run lands in the run key field", m_Host.Click("SearchSelectButton"));
			Show("Lookup: the bill type popup", m_Host.Click("ebBillType"));
			m_Host.SelectRow("gdBillType", 0);
			Show("The selected bill type lands in the bill type field", m_Host.Click("SearchSelectButton"));
			m_Host.Click("ebBillRunKey");
			m_Host.SelectRow("gdBillRun", 1);
			Show("Lookup: the bill run picked in the bill run popup", m_Host.Click("SearchSelectButton"));

			// InitViewEx's last argument is the task condition XML (step 5 passes one there); an
			// empty string opens the screen for a new task.
			m_Host.Open("Welririx.Billing.CreateDirectDebitRunTaskManagerApplet", "InitViewEx", "", "", "");
			Show("Task screen: the bill type popup", m_Host.Click("ebBillType"));
			m_Host.SelectRow("gdBillType", 0);
			Show("The selected bill type lands in the task's bill type field", m_Host.Click("SearchSelectButton"));

			Job("3. Create a direct debit run");
			Show("The create screen", m_Host.Open("Welririx.Billing.CreateDirectDebitRunApplet", "InitView"));
			Show("Mistake: Generate with nothing entered", m_Host.Click("btnGenerate"));
			m_Host.Type("ebBillRun", "999");
			Show("Mistake: an unknown bill run", m_Host.Click("btnGenerate"));
			m_Host.Type("ebBillRun", "");
			m_Host.Click("ebBillType");
			m_Host.SelectRow("gdBillType", 2);
			m_Host.Click("SearchSelectButton");
			Show("Mistake: the inactive bill type Legacy picked in the popup, shown in its field", m_Host.Click("btnGenerate"));
			// Reopening the create screen wipes the fields left by the failed attempts, so the
			// next run is built from only what is typed below.
			m_Host.Open("Welririx.Billing.CreateDirectDebitRunApplet", "InitView");
			m_Host.Type("ebBillType", "Quarterly");
			m_Host.Type("ebBillingCycle", "Q1");
			m_Host.Type("ebExtractDate", "2026-11-30");
			// Typing into the radio list fires its handler, which is why a screen comes back;
			// value 1 selects processing at the start date time and enables its box.
			Show("Process at the start date time: the start date time box is enabled", m_Host.Type("rbProcessingMethod", "1"));
			m_Host.Type("ebDirectDebitRunStartDateTime", "2026-12-20 07:30");
			Show("Generate a run of the typed bill type Quarterly and cycle Q1, through 2026-11-30, at 2026-12-20 07:30", m_Host.Click("btnGenerate"));
			// Joining through ScheduleKey shows both the run's stored fields and the starting date
			// its batch schedule received.
			Console.WriteLine("Stored run 4 (bills, bill type, cycle, extract date, start; schedule start): " + m_Host.Scalar("SELECT NumberOfBills || ', ' || BillTypeKey || ', ' || CycleCode || ', ' "
				+ "|| ExtractThroughDate || ', ' || StartDateTime || '; ' || StartingDate FROM DirectDebitRun JOIN BatchSchedule USING (ScheduleKey) WHERE DirectDebitRunKey = 4"));
			// The two outputs are concatenated so one heading covers the fresh screen and the
			// popup it opens.
			Show("Create screen: the bill run popup", m_Host.Open("Welririx.Billing.CreateDirectDebitRunApplet", "InitView") + m_Host.Click("ebBillRun"));
			m_Host.SelectRow("gdBillRun", 0);
			Show("The picked bill run lands in the bill run field", m_Host.Click("SearchSelectButton"));
			m_Host.Type("chkGenerateFile", true);
			Show("Generate the run for bill run 5, now", m_Host.Click("btnGenerate"));
			Console.WriteLine("Bills of run 5: " + m_Host.Scalar("SELECT GROUP_CONCAT(BillKey) FROM Bill WHERE DirectDebitRunKey = 5"));

			Job("4. Follow the run to its end");
			Show("Refresh: queued with the batch manager", m_Host.Click("btnRefresh"));
			// TaskStatus 2 stands for the batch manager having picked the schedule up; the refresh
			// below reads it back.
			m_Host.Sql("UPDATE BatchSchedule SET TaskStatus = 2 WHERE ScheduleKey = 5");
			Condition(5, 5, "RUNNING", 0, 0);
			Show("Refresh: the batch manager started it", m_Host.Click("btnRefresh"));
			Condition(5, 5, "RUNNING", 2, 1);
			Show("Refresh: two bills done", m_Host.Click("btnRefresh"));
			Condition(5, 5, "CREATEACH", 4, 3);
			Show("Refresh: making the ACH file", m_Host.Click("btnRefresh"));
			// Finishing sets TaskStatus back to 0 with LastInvocationStatus 1 and records an
			// activity of type 2 (DirectDebitBills in DirectDebitRunActivityType). Its stop is 75
			// minutes after the run's start, so the summary's elapsed time works out to 75
			// minutes.
			m_Host.Sql("UPDATE BatchSchedule SET TaskStatus = 0, LastInvocationStatus = 1 WHERE ScheduleKey = 5;"
				+ "INSERT INTO DirectDebitRunActivity (DirectDebitRunKey, ActivityType, StartDateTime, StopDateTime) SELECT 5, 2, StartDateTime, datetime(StartDateTime, '+75 minutes') FROM DirectDebitRun WHERE DirectDebitRunKey = 5");
			Condition(5, 5, "COMPLETE", 4, 3);
			Show("Refresh: finished, the summary", m_Host.Click("btnRefresh"));
			Show("The infoviewer button opens the run", m_Host.Click("btnInfoviewer"));
			m_Host.Open("Welririx.Billing.CreateDirectDebitRunApplet", "InitView");
			// Generating for bill run 9 creates the run whose schedule key 6 the next lines
			// update.
			m_Host.Type("ebBillRun", "9");
			m_Host.Click("btnGenerate");
			m_Host.Sql("UPDATE BatchSchedule SET TaskStatus = 2 WHERE ScheduleKey = 6");
			Condition(6, 6, "RUNNING", 0, 0);
			// Cancel alone does not redraw the status, so a refresh is appended to show its
			// effect.
			Show("Cancel halts a running run", m_Host.Click("btnCancel") + m_Host.Click("btnRefresh"));
			// LastInvocationStatus 5 marks the halted outcome that the next refresh summarizes.
			m_Host.Sql("UPDATE BatchSchedule SET TaskStatus = 0, LastInvocationStatus = 5 WHERE ScheduleKey = 6");
			Show("Halted: the summary", m_Host.Click("btnRefresh"));
			Show("Add another: a blank create screen", m_Host.Click("btnAddAnother"));

			Job("5. Set up the direct debit run task for the batch manager's calendar");
			// A stored task condition: bill run 6, bill type 3, cycle Q1, an extract date in ISO
			// form and a commit interval of 25, which the next step changes to 40.
			string condition = "<DirectDebitRunTaskCondition><BillRunKey>6</BillRunKey><BillType>3</BillType><BillingCycle>Q1</BillingCycle>"
				+ "<ExtractDate>2026-12-31T23:59:59</ExtractDate><CommitInterval>25</CommitInterval><Status>active</Status></DirectDebitRunTaskCondition>";
			Show("The task's condition shown", m_Host.Open("Welririx.Billing.CreateDirectDebitRunTaskManagerApplet", "InitViewEx", "", "", condition));
			m_Host.Type("ebCommitInterval", "40");
			Show("Save: validated and taken back", m_Host.Click("btnSaveTask"));
			// TaskConfig is read from the applet after the save to show what the task screen
			// handed back.
			Console.WriteLine("TaskConfig: " + m_Host.Property("TaskConfig"));
			m_Host.Type("ebBillType", "Weekly");
			Show("Mistake: an unknown bill type", m_Host.Click("btnSaveTask"));
			m_Host.Type("ebBillType", "");
			m_Host.Type("ebBillingCycle", "");
			m_Host.Type("ebBillRun", "");
			Show("Mistake: nothing entered", m_Host.Click("btnSaveTask"));
			// A run for bill run 8 is generated first, so the task saved below collides with it in
			// the duplicate check.
			m_Host.Open("Welririx.Billing.CreateDirectDebitRunApplet", "InitView");
			m_Host.Type("ebBillRun", "8");
			m_Host.Click("btnGenerate");
			m_Host.Open("Welririx.Billing.CreateDirectDebitRunTaskManagerApplet", "InitViewEx", "", "", condition);
			m_Host.Type("ebBillType", "Monthly");
			m_Host.Type("ebBillingCycle", "M1");
			m_Host.Type("ebBillRun", "8");
			Show("Mistake: a run is already scheduled for bill run 8 (Monthly, M1)", m_Host.Click("btnSaveTask"));

			Show("A new task starts from the batch manager's commit number", m_Host.Open("Welririx.Billing.CreateDirectDebitRunTaskManagerApplet", "InitViewEx", "", "", ""));

			Job("6. See a run in the infoviewer");
			// Key 1 is expected to be refused, so this prints the error screen rather than a run.
			Show("Mistake: key 1", m_Host.Open("Welririx.Billing.DirectDebitRunInfoviewerApplet", "InitView", 1));
			Show("Run 2 opens on its Status tab", m_Host.Open("Welririx.Billing.DirectDebitRunInfoviewerApplet", "InitView", 2));

			Job("7. Go through the run's results");
			Show("Payment Batches", m_Host.Click("tbpPaymentBatches"));
			Show("Payments", m_Host.Click("tbpPayments"));
			Show("Bills", m_Host.Click("tbpBills"));
			Show("Prenote Banks", m_Host.Click("tbpPrenoteBanks"));
			Show("Exceptions", m_Host.Click("tbpExceptions"));
			// The last argument false sorts descending, so the newest log date comes first.
			Show("System exceptions sorted by date, newest first", m_Host.Sort("grdSystemExceptions", "gcLogDate", false));
			Show("Comments", m_Host.Click("tbpComments"));
			Show("Log", m_Host.Click("tbpLog"));
			// Each call passes the key to move to and false.
			Show("Next: run 3", m_Host.Invoke("InfoNextButtonClicked", 3, false));
			Show("Previous: run 2", m_Host.Invoke("InfoPreviousButtonClicked", 2, false));

			Job("8. Run it again from the infoviewer");
			m_Host.Click("tbpStatus");
			Show("Mistake: Generate with nothing ticked", m_Host.Click("btnGenerate"));
			m_Host.Type("chkReRun", true);
			Show("Run again, now", m_Host.Click("btnGenerate"));
			// Schedule 2 belongs to run 2, which the re-run above queued.
			m_Host.Sql("UPDATE BatchSchedule SET TaskStatus = 2 WHERE ScheduleKey = 2");
			Condition(2, 2, "RUNNING", 1, 1);
			Show("Refresh while the batch manager runs it", m_Host.Click("btnRefresh"));
			Show("Mistake: Generate while it runs", m_Host.Click("btnGenerate"));
			Show("Cancel asks first", m_Host.Click("btnCancel"));
			// The confirmation from Cancel is answered Yes, and only then is the run halted.
			Show("Yes: halted", m_Host.Answer("Yes"));
			Show("Refresh", m_Host.Click("btnRefresh"));
			m_Host.Open("Welririx.Billing.DirectDebitRunInfoviewerApplet", "InitView", 3);
			m_Host.Click("tbpStatus");
			m_Host.Type("chkRecreateACHFile", true);
			m_Host.Type("rbProcessingMethod", "1");
			// The start is taken from the current clock plus one day at 06:00, so it is always in
			// the future whenever the example runs.
			m_Host.Type("ebDirectDebitRunStartDateTime", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 06:00"));
			Show("Recreate the ACH file of run 3 at a start date time", m_Host.Click("btnGenerate"));
			Show("Its Status tab", m_Host.Click("tbpStatus"));
		}

		/// <summary>Sets a run's stored task condition, as the batch manager would while it runs the task.</summary>
		private static void Condition(int scheduleKey, int runKey, string status, int bills, int accounts)
		{
			// Only the condition row whose ConditionKey equals the run key, under the given
			// schedule, is replaced.
			m_Host.Sql(string.Format("UPDATE TaskCondition SET Condition = '{0}' WHERE ScheduleKey = {1} AND ConditionKey = {2}",
				string.Format(m_CONDITION, runKey, status, bills, accounts), scheduleKey, runKey));
		}

		private static void Job(string title)
		{
			// A blank line separates each job's output from the one before.
			Console.WriteLine();
			Console.WriteLine("######## " + title);
		}

		private static void Show(string step, string screen)
		{
			// Each screen's text is printed as returned, after a "---" heading naming the step.
			Console.WriteLine("--- " + step);
			Console.Write(screen);
		}
	}
}
