/*
 * Drives the direct debit run viewer applet through the shared host and checks the screen text it
 * returns and rows read back with SQL. Each test opens the viewer with InitView and a run key,
 * then clicks tabs or buttons, types into fields or answers prompts. Host state carries over
 * between these calls within a test, so each click acts on the run opened just before it. The
 * expected strings hold only for the data the host starts with for each run key.
 */
using System;
using Xunit;

namespace Welririx.Billing.Tests
{
	public class InfoviewerTests : HostTest
	{
		public InfoviewerTests(HostFixture fixture) : base(fixture) { }

		/// <summary>
		/// Opens the viewer on the given run key and returns the screen text; several tests call it
		/// first so that later clicks act on that run.
		/// </summary>
		private string Status(int run)
		{
			return Host.Open(InfoviewerApplet, "InitView", run);
		}

		[Fact]
		public void StatusTabShowsTheRun()
		{
			string screen = Status(2);

			Assert.Contains("lblTotalAccountsAndBills: 2 accounts and 2 bills in this run", screen);
			Assert.Contains("lblTotalException: 3 direct debit exceptions", screen);
			Assert.Contains("lblPayment: $300.00", screen);
			Assert.Contains("lblServer: Server: BATCH01", screen);
			Assert.Contains("lblFile: File: DD2.ach", screen);
			// The three edit boxes are matched as one block, so this also checks their order and
			// that each sits on its own line.
			Assert.Contains("ebBillRun: 6\nebBillType: Quarterly\nebCycle: Q1\n", screen);
			Assert.Contains("srExtractDateFrom: 10/31/2026 11:59:59 PM", screen);
			Assert.Contains("Started on 11/2/2026 at 09:00 AM by Pat Smith", screen);
			Assert.Contains("Direct Debit Bills", screen);
			// Time Taken and Total Run Time differ by 30 seconds, so the two figures are measured
			// over different spans.
			Assert.Contains("Time Taken:  0 hr 2 min 0 sec ( 1 BPM  )", screen);
			Assert.Contains("Total Run Time: 0 hr 2 min 30 sec", screen);
		}

		[Fact]
		public void InfoviewerRefusesAKeyOfOneOrLess()
		{
			// A key of 1 is refused: the viewer shows no view and an error line instead of the
			// run.
			string screen = Host.Open(InfoviewerApplet, "InitView", 1);

			Assert.Contains("(no view)", screen);
			Assert.Contains("Error: Invalid DirectDebitRunKey in InitView().", screen);
		}

		[Fact]
		public void TabsListTheResultsOfTheRun()
		{
			Host.Open(InfoviewerApplet, "InitView", 2);
			// Each tab click returns that tab's rendered text, so each assertion checks one tab of
			// run 2.
			Assert.Contains("| 20 | DD-2-1 | 2026-10-31 00:00 | 300 | 2 | Posted", Host.Click("tbpPaymentBatches"));
			Assert.Contains("Grid grdSearch: 2 rows", Host.Click("tbpPayments"));
			string bills = Host.Click("tbpBills");
			Assert.Contains("Grid gdBills: 2 rows", bills);
			Assert.Contains("| 90 | ACC-1001 | Quarterly |", bills);
			Assert.Contains("| 1 | Ann Lee | First Bank | Main St | Ann Lee | 111", Host.Click("tbpPrenoteBanks"));
			Assert.Contains("| ACC-1002 | Prenote returned", Host.Click("tbpExceptions"));
			Assert.Contains("ebComments", Host.Click("tbpComments"));
			Assert.Contains("| Completed | Run 2 done", Host.Click("tbpLog"));
		}

		[Fact]
		public void SystemExceptionsSortByTheChosenColumn()
		{
			Host.Open(InfoviewerApplet, "InitView", 2);
			Host.Click("tbpExceptions");

			// Sorting the same column both ways must flip the relative order of the two known
			// entries; ordinal IndexOf keeps culture rules out of the position check.
			string ascending = Host.Sort("grdSystemExceptions", "gcLogDate", true);
			string descending = Host.Sort("grdSystemExceptions", "gcLogDate", false);

			Assert.True(ascending.IndexOf("Early entry", StringComparison.Ordinal) < ascending.IndexOf("Late entry", StringComparison.Ordinal));
			Assert.True(descending.IndexOf("Late entry", StringComparison.Ordinal) < descending.IndexOf("Early entry", StringComparison.Ordinal));
		}

		[Fact]
		public void NextAndPreviousShowAnotherRun()
		{
			// Only opens the viewer on run 2; the screen it returns is not checked here.
			Status(2);

			// Moving to run 3 shows empty counts and moving back to 2 restores them, so the counts
			// follow the key passed in.
			Assert.Contains("0 accounts and 0 bills in this run", Host.Invoke("InfoNextButtonClicked", 3, false));
			Assert.Contains("2 accounts and 2 bills in this run", Host.Invoke("InfoPreviousButtonClicked", 2, false));
		}

		[Fact]
		public void GenerateRunsItAgainOnlyWithAnActivityTicked()
		{
			Status(2);
			// With neither activity ticked, Generate only prompts and schedules nothing.
			Assert.Contains("Select \"Run again\" and/or \"Recreate ACH file\" first.", Host.Click("btnGenerate"));

			Host.Type("chkReRun", true);
			string screen = Host.Click("btnGenerate");

			Assert.Contains("Direct debit run successfully scheduled for", screen);
			Assert.Contains("Button Generate (disabled)", screen);
			// After a successful Generate, the joined row must read rerun 1, queued 1 and task
			// status 1.
			Assert.Equal("1|1|1", Host.Scalar("SELECT IsReRun || '|' || Queued || '|' || TaskStatus FROM DirectDebitRun JOIN BatchSchedule USING (ScheduleKey) WHERE DirectDebitRunKey = 2"));
			Assert.Contains("<Status>ACTIVE</Status>", Host.Scalar("SELECT Condition FROM TaskCondition WHERE ConditionKey = 2"));
		}

		[Fact]
		public void GenerateAtAStartDateTimeSchedulesTheRun()
		{
			// A start two days ahead at 06:00 stays in the future whenever the test runs and fixes
			// the expected time text.
			DateTime start = DateTime.Today.AddDays(2).AddHours(6);
			Status(3);
			Host.Type("chkRecreateACHFile", true);
			Host.Type("rbProcessingMethod", "1");
			Host.Type("ebDirectDebitRunStartDateTime", start.ToString("yyyy-MM-dd HH:mm"));

			Host.Click("btnGenerate");

			// The status tab shows the date as M/d/yyyy, so the expected text is built from the
			// same start value.
			Assert.Contains("Scheduled on " + start.ToString("M/d/yyyy") + " at 06:00 AM by Pat Smith", Host.Click("tbpStatus"));
			// Unlike the immediate rerun above, which read queued 1, this start time leaves the
			// run with queued 0 and the ACH file flag set.
			Assert.Equal(start.ToString("yyyy-MM-dd HH:mm") + "|1|0|1", Host.Scalar("SELECT strftime('%Y-%m-%d %H:%M', StartingDate) || '|' || TaskStatus || '|' || Queued || '|' || CreateACHFile FROM DirectDebitRun JOIN BatchSchedule USING (ScheduleKey) WHERE DirectDebitRunKey = 3"));
		}

		[Fact]
		public void WhileTheRunRunsGenerateIsRefusedAndCancelHaltsItOnYes()
		{
			// Set up before the viewer opens, so the first screen already shows the run as
			// running.
			BatchManager(2, 2, 0, "RUNNING", 1, 1);
			string screen = Status(2);
			Assert.Contains("Running.  Started on 11/2/2026 at 09:00 AM Run by Pat Smith", screen);
			Assert.Contains("lblPercentageProgress: 50 %", Host.Click("btnRefresh"));
			Assert.Contains("This direct debit run is already running.", Host.Click("btnGenerate"));

			Assert.Contains("Cancel this direct debit run?", Host.Click("btnCancel"));
			// Cancel only asks; the condition turns to HALTING after the Yes answer, and Refresh
			// then shows the halted label.
			Host.Answer("Yes");

			Assert.Contains("<Status>HALTING</Status>", Host.Scalar("SELECT Condition FROM TaskCondition WHERE ConditionKey = 2"));
			Assert.Contains("lblHalted: Halted.", Host.Click("btnRefresh"));
		}
	}
}
