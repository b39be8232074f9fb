/*
 * Tests the direct debit run lookup applet: searching by criteria fields, the row count and
 * columns of the result grid, and popups that fill a field from a chosen row. Clicking a field
 * opens its popup, and SearchSelectButton writes the chosen row back into that field, so the order
 * of clicks decides which field changes. The last test uses the same popup on the create applet
 * and checks that a refused Generate adds no run.
 */
using Xunit;

namespace Welririx.Billing.Tests
{
	public class LookupTests : HostTest
	{
		private const string LookupApplet = "Welririx.Billing.DirectDebitRunLookupApplet";

		public LookupTests(HostFixture fixture) : base(fixture) { }

		[Fact]
		public void LookupListsTheMatchingRunsWithTheirCounts()
		{
			string screen = Host.Open(LookupApplet, "InitView");
			Assert.Contains("Title: Lookup Direct Debit Run", screen);
			// The Select button appears only once a popup is open, as the popup test shows.
			Assert.DoesNotContain("Button Select", screen);

			Host.Type("ebBillType", "Quarterly");
			screen = Host.Click("SearchButton");

			Assert.Contains("Grid gdDirectDebitRun: 2 rows", screen);
			Assert.Contains("| 2 | 2026-11-02 09:00 | Quarterly | Q1 | 2 | 2 | 1 | 2 | 300", screen);
		}

		[Fact]
		public void LookupLeavesOutTheReservedRunAndFindsNothingForCriteriaThatMatchNothing()
		{
			Host.Open(LookupApplet, "InitView");
			// The table holds three runs, as the count in the last test shows, yet a search with
			// no criteria lists only two.
			Assert.Contains("Grid gdDirectDebitRun: 2 rows", Host.Click("SearchButton"));

			// Raising the lower bound on run date narrows the list to one run, then to none.
			Host.Type("srRunDateFrom", "2026-11-03");
			Assert.Contains("Grid gdDirectDebitRun: 1 rows", Host.Click("SearchButton"));
			Host.Type("srRunDateFrom", "2027-01-01");
			Assert.Contains("Grid gdDirectDebitRun: 0 rows", Host.Click("SearchButton"));
		}

		[Fact]
		public void PopupPutsTheSelectedRowInTheFieldThatOpenedIt()
		{
			Host.Open(LookupApplet, "InitView");
			Host.Type("ebDirectDebitRunKey", "2");
			Host.Click("ebDirectDebitRunKey");
			// Select with no row chosen keeps what the field held: the typed 2 here, and empty for
			// the bill run key next.
			Assert.Contains("ebDirectDebitRunKey: 2", Host.Click("SearchSelectButton"));
			Host.Click("ebBillRunKey");
			Assert.Contains("ebBillRunKey: \n", Host.Click("SearchSelectButton"));

			string popup = Host.Click("ebBillRunKey");
			Assert.Contains("Grid gdBillRun: 3 rows", popup);
			Assert.Contains("Button Select", popup);

			// The row selected here carries bill run key 6, which goes into the field that opened
			// the popup.
			Host.SelectRow("gdBillRun", 1);
			string screen = Host.Click("SearchSelectButton");

			Assert.Contains("LookupApplet", screen);
			Assert.Contains("ebBillRunKey: 6", screen);
		}

		[Fact]
		public void BillTypePopupOnTheCreateScreenSetsTheBillTypeOfTheRun()
		{
			Host.Open(CreateApplet, "InitView");
			Host.Click("ebBillRun");
			Assert.Contains("ebBillRun: \n", Host.Click("SearchSelectButton"));
			Host.Click("ebBillType");
			// This row is a bill type the create applet refuses as missing or inactive, so
			// Generate adds no run and the count stays at three.
			Host.SelectRow("gdBillType", 2);
			Host.Click("SearchSelectButton");

			string screen = Host.Click("btnGenerate");

			Assert.Contains("Error: The bill type does not exist or is not active.", screen);
			Assert.Equal("3", Host.Scalar("SELECT COUNT(*) FROM DirectDebitRun"));
		}
	}
}
