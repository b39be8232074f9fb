using System;
using System.IO;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>One applet host over the built web root for all tests.</summary>
	public class HostFixture
	{
		public HostFixture()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Welririx.Billing.sln"))) dir = Path.GetDirectoryName(dir);
			// The database named here is only a starting point; each test switches the host to its
			// own file.
			Host = AppletHost.Start(Path.Combine(dir, "web"), Path.Combine(Path.GetTempPath(), "ddr-tests.db"));
			Data = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data.sql"));
		}

		public AppletHost Host { get; private set; }
		public string Data { get; private set; }
	}

	/// <summary>
	/// Every test class in the "Host" collection shares this one fixture. xUnit runs a collection's
	/// tests one at a time, which they need because they all switch the database of the same host.
	/// </summary>
	[CollectionDefinition("Host")]
	public class HostCollection : ICollectionFixture<HostFixture> { }

	/// <summary>Each test starts on a new database holding the tests' data.</summary>
	[Collection("Host")]
	public abstract class HostTest
	{
		protected const string CreateApplet = "Welririx.Billing.CreateDirectDebitRunApplet";
		protected const string InfoviewerApplet = "Welririx.Billing.DirectDebitRunInfoviewerApplet";
		protected readonly AppletHost Host;

		protected HostTest(HostFixture fixture)
		{
			Host = fixture.Host;
			// A new file name per test means each test sees only Data.sql's rows and nothing left
			// by another test.
			string database = Path.Combine(Path.GetTempPath(), "ddr-" + Guid.NewGuid().ToString("N") + ".db");
			Host.UseDatabase(database);
			Host.Sql(fixture.Data);
		}

		/// <summary>Sets a run's stored schedule and condition, as the batch manager would.</summary>
		protected void BatchManager(int runKey, int taskStatus, int lastInvocation, string status, int bills, int accounts)
		{
			// The condition of a run is stored under the run's own key as ConditionKey.
			Host.Sql(string.Format("UPDATE BatchSchedule SET TaskStatus = {0}, LastInvocationStatus = {1} WHERE ScheduleKey = (SELECT ScheduleKey FROM DirectDebitRun WHERE DirectDebitRunKey = {2});"
				+ "UPDATE TaskCondition SET Condition = '<DirectDebitRunTaskCondition><DirectDebitRunKey>{2}</DirectDebitRunKey><Status>{3}</Status><BillsProcessed>{4}</BillsProcessed>"
				+ "<AccountsProcessed>{5}</AccountsProcessed><RunBy>E100</RunBy></DirectDebitRunTaskCondition>' WHERE ConditionKey = {2}", taskStatus, lastInvocation, runKey, status, bills, accounts));
		}

		/// <summary>Creates a run on the create screen for a bill run; returns the screen.</summary>
		protected string Create(string billRun)
		{
			Host.Open(CreateApplet, "InitView");
			Host.Type("ebBillRun", billRun);
			return Host.Click("btnGenerate");
		}

		/// <summary>
		/// Assumes the newest run has the highest key.
		/// </summary>
		protected string LastRunKey { get { return Host.Scalar("SELECT MAX(DirectDebitRunKey) FROM DirectDebitRun"); } }
	}
}
