/*
 * Search applet for direct debit runs that points the search framework at the
 * DirectDebitRunKeySearch control and filters its results. PageUrl joins the base page path and
 * the control file name. InitView passes that URL to the base InitView overload, and PerformSearch
 * runs the base search with a filter on the run key. InitialLoad and CleanUpStateSettings only
 * defer to the base class.
 */
using System.Web;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public class DirectDebitRunKeySearchApplet : SearchApplet
    {
        #region Constants

        private const string m_DIRECTDEBITRUNLOOKUPKEYSEARCHPage = "DirectDebitRunKeySearch.ascx";

        private const string m_PRODUCTFAMILY = "Billing";

        #endregion

        #region Properties

        protected override string PageUrl
        {
            get
            {
                // A PagePath of P gives P/DirectDebitRunKeySearch.ascx.
                return base.PagePath + @"/" + m_DIRECTDEBITRUNLOOKUPKEYSEARCHPage;
            }
        }

        #endregion

        #region Methods

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        //***********************
        public Result InitView(string p_sDirectDebitRunKey)
        {
            //***********************
            var r = Result.Success;

            // Both flags are passed as true together with this applet's own control URL.
            r += this.InitView(true, true, this.PageUrl);

            return r;
        }

        //***********************
        protected override Result InitialLoad()
        {
            //***********************
            var r = Result.Success;

            r += base.InitialLoad();

            return r;
        }

        //***********************
        public override Result PerformSearch()
        {
            //***********************
            var r = Result.Success;

            // Exclude the Core Reserved Records
            var objCoreReservedFilter = new DBOperativeCollection();
            // Only runs whose key is greater than 1 pass this filter, so keys 0 and 1 are left out
            // and key 2 is shown.
            objCoreReservedFilter.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "DirectDebitRun.DirectDebitRunKey", ComparisonOperator.GreaterThan, 1));
            r += this.PerformSearch(objCoreReservedFilter, false);

            return r;
        }
        #endregion
    }
}
