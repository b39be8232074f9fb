/*
 * Serves the bill run popup, a search applet whose page lives under the base page path. InitView
 * opens it with its search and select features on that page. PerformSearch passes the base search
 * one filter, bill run key greater than 1, so key 1 never appears among the rows offered for
 * selection.
 */
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Billing
{
    public class BillRunNumberPopupApplet : SearchApplet
    {
        #region Constants

        private const string m_BILLRUNNUMBERPOPUPPage = "BillRunNumberPopup.ascx";

        private const string m_PRODUCTFAMILY = "Billing";

        #endregion

        #region Properties

        protected override string PageUrl
        {
            get
            {
                return base.PagePath + @"/" + m_BILLRUNNUMBERPOPUPPage;
            }
        }

        #endregion

        #region Methods

        //***********************
        public Result InitView(int p_iBillRunKey)
        {
            //***********************
            var r = Result.Success;

            r += this.InitView(true, true, this.PageUrl);

            return r;
        }

        //***********************
        public override Result PerformSearch()
        {
            //***********************
            var r = Result.Success;

            // Exclude the Core Reserved Records
            var objCoreReservedFilter = new DBOperativeCollection();
            // The filter keeps only keys above 1; the product family tells the platform which
            // tables the column belongs to.
            objCoreReservedFilter.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "BillRun.BillRunKey", ComparisonOperator.GreaterThan, 1));
            r += this.PerformSearch(objCoreReservedFilter, false);

            return r;
        }
        #endregion
    }
}
