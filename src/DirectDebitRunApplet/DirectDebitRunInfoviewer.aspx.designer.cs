using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public partial class DirectDebitRunInfoviewer : InfoViewerPage
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GroupArea gaDirectDebitRun;

        protected TabPane tpDirectDebitRun;
        protected TabPage tbpStatus;
        protected TabPage tbpPaymentBatches;
        protected TabPage tbpBills;
        protected TabPage tbpPrenoteBanks;
        protected TabPage tbpExceptions;
        protected TabPage tbpComments;

        protected Label lblDirectDebitRunKey;
        protected Label lblRunText;

        protected NavigationBar nbDirectDebitRunLookupInfoviewer;
        protected Button btnPrevious;
        protected Button btnContinue;
        protected Button btnGenerate;
        protected Button btnSchedule;
        protected Button btnCancel;
        protected Button btnPrint;
        protected Button btnSpacer;
        protected Button btnClose;
    }
}
