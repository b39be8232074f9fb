/*
 * Serves the bill type popup, a search applet whose page is resolved under the base page path.
 * InitView opens that page with its search and select features. PerformSearch adds a filter, bill
 * type key greater than 1, before the base search, so key 1 is never listed for picking into a
 * bill type field.
 */
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Billing
{
    public class TransactionLookupBillTypePopupApplet : SearchApplet
    {
        #region Constants

        private const string m_BILLTYPEPOPUPPage = "TransactionLookupBillTypePopup.ascx";

        private const string m_PRODUCTFAMILY = "Billing";

        #endregion

        #region Properties

        protected override string PageUrl
        {
            get
            {
                return base.PagePath + @"/" + m_BILLTYPEPOPUPPage;
            }
        }

        #endregion

        #region Methods

        //***********************
        public Result InitView(string p_sBillType)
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
            // Only keys above 1 pass; the Billing product family tells the platform where the
            // BillType column is defined.
            objCoreReservedFilter.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "BillType.BillTypeKey", ComparisonOperator.GreaterThan, 1));
            r += this.PerformSearch(objCoreReservedFilter, false);

            return r;
        }
        #endregion
    }
}
