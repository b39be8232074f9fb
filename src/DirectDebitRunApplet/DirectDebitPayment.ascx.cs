/*
 * Declares the controls of a direct debit payment lookup user control: payment and batch filter
 * boxes, status drop-downs, amount and date ranges, and a results grid. The control has no logic
 * of its own. OnInit hooks the empty Page_Load to the Load event and then runs the base
 * initialization.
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
    public class DirectDebitPayment : System.Web.UI.UserControl
    {
        protected Label lbPaymentInformation;
        protected GroupArea gaLookupOptions;
        protected GroupArea gaLookupResults;
        protected Grid grdSearch;
        protected DropDownBox ddPaymentMethod;
        protected EditBox ebBatchNo;
        protected EditBox ebBatchSource;
        protected EditBox ebAccountNo;
        protected EditBox ebResMethod;
        protected EditBox ebPaySource;
        protected EditBox ebCheckNumber;
        protected DropDownBox ddBatchStatus;
        protected DropDownBox ddPayStatus;
        protected Label lbBatchInformation;
        protected SearchRange srPostDate;
        protected EditBox ebPayAmountFrom;
        protected EditBox ebPayAmountTo;
        protected GridColumn gcAcctKey;
        protected SearchRange srPaymentReceivedDate;

        private void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // The Load handler is attached first so that it is in place before base.OnInit raises
            // the Init event.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
