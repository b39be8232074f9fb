/*
 * Drives the direct debit run create screen through the shared applet host, as a user would: open
 * the applet, type into boxes, click buttons, then check the returned screen text and the stored
 * rows. Each test starts on a new database loaded with the test data by the HostTest constructor.
 * The BatchManager helper stands in for the batch manager by rewriting a run's schedule and
 * condition, so that the next Refresh shows that stage. LastRunKey reads the newest run key after
 * a Generate.
 */
using Xunit;

namespace Welririx.Billing.Tests
{
	public class CreateTests : HostTest
	{
		public CreateTests(HostFixture fixture) : base(fixture) { }

		[Fact]
		public void GenerateSavesTheRunWithTheCountsOfItsBillsAndQueuesIt()
		{
			// Create opens the create applet, types the bill run and clicks Generate, returning
			// the screen text.
			string screen = Create("5");

			Assert.Contains("Direct debit run successfully scheduled for", screen);
			Assert.Contains("Button Generate (disabled)", screen);
			Assert.Contains("ebBillRun: 5 (disabled)", screen);
			Assert.Contains("Button Refresh", screen);
			// The four stored counts are joined with '|', so one scalar checks them all against
			// the bills of bill run 5 in the test data.
			Assert.Equal("3|2|210.5|1", Host.Scalar("SELECT NumberOfBills || '|' || NumberOfAccounts || '|' || ACHEntryAmount || '|' || PreNoteBankAccountCount FROM DirectDebitRun WHERE DirectDebitRunKey = " + LastRunKey));
			Assert.Equal("1", Host.Scalar("SELECT Queued FROM BatchSchedule JOIN DirectDebitRun USING (ScheduleKey) WHERE DirectDebitRunKey = " + LastRunKey));
			Assert.Equal("3", Host.Scalar("SELECT COUNT(*) FROM Bill WHERE DirectDebitRunKey = " + LastRunKey));
		}

		[Fact]
		public void GenerateAtAStartDateTimeLeavesTheRunOfTheTypedCriteriaOnTheCalendar()
		{
			Host.Open(CreateApplet, "InitView");
			Host.Type("ebBillType", "monthly");
			Host.Type("ebExtractDate", "2026-11-29");
			// Picking processing method 1 shows an empty start date-time box, which the next step
			// fills.
			Assert.Contains("ebDirectDebitRunStartDateTime: \n", Host.Type("rbProcessingMethod", "1"));
			Host.Type("ebDirectDebitRunStartDateTime", "2026-12-20 07:30");

			Assert.Contains("successfully scheduled for 12/20/2026 7:30:00 AM", Host.Click("btnGenerate"));
			// Unlike an immediate run, a run with a start date-time is stored with Queued 0, and
			// its extract date is kept up to the last second of that day.
			Assert.Equal("0|0|2026-12-20 07:30:00|2026-11-29 23:59:59|2", Host.Scalar("SELECT Queued || '|' || ScheduleStatus || '|' || StartingDate || '|' || ExtractThroughDate || '|' || BillTypeKey "
				+ "FROM BatchSchedule JOIN DirectDebitRun USING (ScheduleKey) WHERE DirectDebitRunKey = " + LastRunKey));
			Assert.Equal("102", Host.Scalar("SELECT GROUP_CONCAT(BillKey) FROM Bill WHERE DirectDebitRunKey = " + LastRunKey));
		}

		[Fact]
		public void GenerateRefusesMissingUnknownAndAlreadyScheduledCriteria()
		{
			string screen = Create("");
			Assert.Contains("Enter a bill run, a bill type or a billing cycle.", screen);
			// A refused Generate leaves the button enabled: the text has no "(disabled)" after it.
			Assert.Contains("Button Generate\n", screen);
			Assert.Contains("The bill run does not exist.", Create("999"));
			Host.Type("ebBillRun", "");
			Host.Type("ebBillType", "Weekly");
			Assert.Contains("The bill type does not exist or is not active.", Host.Click("btnGenerate"));
			// None of the refused attempts stored a run: the count is still the three runs in the
			// test data.
			Assert.Equal("3", Host.Scalar("SELECT COUNT(*) FROM DirectDebitRun"));

			Create("5");
			// The second Generate for bill run 5 is refused, so the count rises by one only.
			Assert.Contains("A direct debit run is already scheduled for these criteria.", Create("5"));
			Assert.Equal("4", Host.Scalar("SELECT COUNT(*) FROM DirectDebitRun"));
		}

		[Fact]
		public void RefreshFollowsTheRunToItsSummary()
		{
			Create("5");
			string run = LastRunKey;
			Assert.Contains("lblPercentageProgress: ...Scheduled.", Host.Click("btnRefresh"));
			BatchManager(int.Parse(run), 2, 0, "RUNNING", 0, 0);
			Assert.Contains("lblPercentageProgress: Gathering Data...", Host.Click("btnRefresh"));
			BatchManager(int.Parse(run), 2, 0, "RUNNING", 1, 1);
			string screen = Host.Click("btnRefresh");
			// With one of three bills processed, the label reads 34 %.
			Assert.Contains("lblPercentageProgress: 34 %", screen);
			Assert.Contains("lblProcessedBillsNo: 1", screen);
			Assert.Contains("lblTotalBill: 3", screen);
			BatchManager(int.Parse(run), 2, 0, "CREATEACH", 3, 2);
			Assert.Contains("lblPercentageProgress: Generating Ach...", Host.Click("btnRefresh"));
			// A 10:00 to 11:30 activity gives the elapsed and completed times the summary shows.
			Host.Sql("INSERT INTO DirectDebitRunActivity (DirectDebitRunKey, ActivityType, StartDateTime, StopDateTime) VALUES (" + run + ", 2, '2026-12-01 10:00:00', '2026-12-01 11:30:00')");
			BatchManager(int.Parse(run), 0, 1, "COMPLETE", 3, 2);

			screen = Host.Click("btnRefresh");

			Assert.Contains("/Views/DirectDebitRunSummary.aspx", screen);
			Assert.Contains("lblElapsedTime: 1 Hours and 30 Minutes", screen);
			Assert.Contains("lblCompletedTime: 11:30 AM", screen);
			Assert.Contains("DirectDebitRunInfoviewerApplet", Host.Click("btnInfoviewer"));
		}

		[Fact]
		public void AddAnotherGivesABlankCreateScreen()
		{
			Create("5");
			BatchManager(int.Parse(LastRunKey), 0, 1, "COMPLETE", 3, 2);
			Host.Click("btnRefresh");

			string screen = Host.Click("btnAddAnother");

			Assert.Contains("/Views/CreateDirectDebitRun.aspx", screen);
			Assert.Contains("ebBillRun: \n", screen);
			Assert.Contains("Button Generate\n", screen);
		}

		[Fact]
		public void RefreshReportsAFailedRun()
		{
			Create("5");
			// Last invocation status 6 with an ERROR condition makes Refresh report the failure.
			BatchManager(int.Parse(LastRunKey), 0, 6, "ERROR", 0, 0);

			Assert.Contains("Error: Error occurred in Direct Debit Run process.", Host.Click("btnRefresh"));
		}

		[Fact]
		public void CancelHaltsARunningRunAndRefusesAFinishedOne()
		{
			Create("5");
			int run = int.Parse(LastRunKey);
			BatchManager(run, 2, 0, "RUNNING", 0, 0);

			Host.Click("btnCancel");

			Assert.Contains("lblPercentageProgress: Halting...", Host.Click("btnRefresh"));
			// Cancel writes HALTING into the condition row, which shares the run's key.
			Assert.Contains("<Status>HALTING</Status>", Host.Scalar("SELECT Condition FROM TaskCondition WHERE ConditionKey = " + run));
			BatchManager(run, 0, 1, "COMPLETE", 0, 0);
			Assert.Contains("nothing to halt", Host.Click("btnCancel"));
		}
	}
}
