/*
 * Tests the task manager applet that edits a direct debit run task condition held as XML.
 * InitViewEx takes the condition string as its third argument and fills the fields from it;
 * btnSaveTask checks the edited fields and writes the result to the TaskConfig property. An empty
 * condition starts from default values.
 */
using Xunit;

namespace Welririx.Billing.Tests
{
	public class TaskManagerTests : HostTest
	{
		private const string TaskApplet = "Welririx.Billing.CreateDirectDebitRunTaskManagerApplet";
		/// <summary>
		/// The bill type is stored as key 3 but shown by name, and the extract date carries a time
		/// the screen drops but the saved XML keeps.
		/// </summary>
		private const string Condition = "<DirectDebitRunTaskCondition><BillRunKey>6</BillRunKey><BillType>3</BillType><BillingCycle>Q1</BillingCycle>"
			+ "<ExtractDate>2026-12-31T23:59:59</ExtractDate><CommitInterval>25</CommitInterval><Status>active</Status></DirectDebitRunTaskCondition>";

		public TaskManagerTests(HostFixture fixture) : base(fixture) { }

		[Fact]
		public void TaskScreenShowsTheConditionAndGivesItBackEdited()
		{
			// The first two arguments are passed empty; only the condition string is under test.
			string screen = Host.Open(TaskApplet, "InitViewEx", "", "", Condition);
			Assert.Contains("ebBillType: Quarterly", screen);
			Assert.Contains("ebBillRun: 6", screen);
			Assert.Contains("ebExtractDate: 2026-12-31", screen);
			Assert.Contains("ebCommitInterval: 25", screen);

			Host.Type("ebCommitInterval", "40");
			Assert.Contains("Task condition saved.", Host.Click("btnSaveTask"));

			string xml = Host.Property("TaskConfig");
			Assert.Contains("<CommitInterval>40</CommitInterval>", xml);
			Assert.Contains("<BillType>3</BillType>", xml);
			Assert.Contains("<ExtractDate>2026-12-31T23:59:59</ExtractDate>", xml);
			// The saved XML gains a RunBy element that the input condition lacked.
			Assert.Contains("<RunBy>E100</RunBy>", xml);
		}

		[Fact]
		public void NewTaskStartsFromTheBatchManagersCommitNumber()
		{
			// With an empty condition the commit interval starts at 50 and is saved unchanged,
			// with status active.
			Assert.Contains("ebCommitInterval: 50", Host.Open(TaskApplet, "InitViewEx", "", "", ""));
			Host.Type("ebBillRun", "6");

			Host.Click("btnSaveTask");

			string xml = Host.Property("TaskConfig");
			Assert.Contains("<BillRunKey>6</BillRunKey>", xml);
			Assert.Contains("<CommitInterval>50</CommitInterval>", xml);
			Assert.Contains("<Status>active</Status>", xml);
		}

		[Fact]
		public void TaskScreenRefusesUnknownFields()
		{
			Host.Open(TaskApplet, "InitViewEx", "", "", Condition);
			// Each bad value is put right before the next is tried, so every save fails on exactly
			// one field.
			Host.Type("ebBillType", "Weekly");
			Assert.Contains("Error: The bill type does not exist or is not active.", Host.Click("btnSaveTask"));
			Host.Type("ebBillType", "Quarterly");
			Host.Type("ebBillingCycle", "Z9");
			Assert.Contains("Error: The billing cycle does not exist.", Host.Click("btnSaveTask"));
			Host.Type("ebBillingCycle", "Q1");
			Host.Type("ebBillRun", "999");
			Assert.Contains("Error: The bill run does not exist.", Host.Click("btnSaveTask"));
		}

		[Fact]
		public void TaskScreenRefusesNoCriteriaAndCriteriaAlreadyScheduled()
		{
			Host.Open(TaskApplet, "InitViewEx", "", "", Condition);
			// Clearing all three criteria is refused; restoring the bill type alone is enough to
			// save.
			Host.Type("ebBillType", "");
			Host.Type("ebBillingCycle", "");
			Host.Type("ebBillRun", "");
			Assert.Contains("Error: Enter a bill run, a bill type or a billing cycle.", Host.Click("btnSaveTask"));
			Host.Type("ebBillType", "Quarterly");
			Assert.Contains("Task condition saved.", Host.Click("btnSaveTask"));

			// After Create is called with 5, a condition naming bill run 5 is refused as already
			// scheduled.
			Create("5");
			Host.Open(TaskApplet, "InitViewEx", "", "", Condition);
			Host.Type("ebBillType", "Monthly");
			Host.Type("ebBillingCycle", "M1");
			Host.Type("ebBillRun", "5");
			Assert.Contains("Error: A direct debit run is already scheduled for these criteria.", Host.Click("btnSaveTask"));
		}
	}
}
