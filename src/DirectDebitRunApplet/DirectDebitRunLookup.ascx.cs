/*
 * Code-behind for a direct debit run lookup control that declares an options area of search fields
 * and a result area holding a grid of run details. Key, bill run, bill type and billing cycle are
 * single edit boxes, while extract date and run date are ranges, each split into From and To
 * boxes. The control adds no logic beyond wiring an empty Page_Load to Load during OnInit.
 */
using System;
using System.Web;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public class DirectDebitRunLookup : System.Web.UI.UserControl
    {

        #region Web Form Designer Generated Declarations

        protected GroupArea gaDirectDebitRunLookupOptions;

        protected EditBox ebDirectDebitRunKey;
        protected EditBox ebBillRunKey;
        protected EditBox ebBillType;
        protected EditBox ebBillingCycle;
        protected SearchRange srExtractDateRange;
        /// <summary>
        /// These are the bounds of srExtractDateRange; they are declared as EditBox despite their
        /// sr prefix.
        /// </summary>
        protected EditBox srExtractDateFrom;
        protected EditBox srExtractDateTo;
        protected SearchRange srRunDate;
        protected EditBox srRunDateFrom;
        protected EditBox srRunDateTo;

        protected GroupArea gaDirectDebitRunResult;

        /// <summary>
        /// The result grid has nine columns, one for each GridColumn field below.
        /// </summary>
        protected Grid gdDirectDebitRun;

        protected GridColumn gcDirectDebitRunKey;
        protected GridColumn gcRunDate;
        protected GridColumn gcBillType;
        protected GridColumn gcBillingCycle;
        protected GridColumn gcNoOfBills;
        protected GridColumn gcNoOfBillingAccounts;
        protected GridColumn gcNoOfPrenoteBankAccounts;
        protected GridColumn gcNoOfACHEntries;
        protected GridColumn gcTotalACHAmount;

        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region " Web Form Designer Generated Code "

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }

}
