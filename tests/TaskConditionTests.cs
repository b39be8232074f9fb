using Welririx.Billing;
using Xunit;

namespace Welririx.Billing.Tests
{
	public class TaskConditionTests
	{
		[Fact]
		public void TaskConfigGivesBackTheConditionItWasGiven()
		{
			CreateDirectDebitRunTaskManagerApplet applet = new CreateDirectDebitRunTaskManagerApplet();
			applet.TaskConfig = "<DirectDebitRunTaskCondition><BillRunKey>7</BillRunKey><BillingCycle>M1</BillingCycle><CommitInterval>25</CommitInterval></DirectDebitRunTaskCondition>";

			string xml = applet.TaskConfig;

			Assert.Contains("<BillRunKey>7</BillRunKey>", xml);
			Assert.Contains("<BillingCycle>M1</BillingCycle>", xml);
			Assert.Contains("<CommitInterval>25</CommitInterval>", xml);
		}
	}
}
