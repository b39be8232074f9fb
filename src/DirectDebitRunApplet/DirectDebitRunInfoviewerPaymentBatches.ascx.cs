using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Xml.XPath;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.Core;

namespace Welririx.Billing
{
    /// <summary>
    ///	Infoviewer listing the payment batches of a direct debit run.
    /// </summary>
    public partial class DirectDebitRunInfoviewerPaymentBatches : System.Web.UI.UserControl
    {

        #region Event Handlers

        /// <summary>
        /// Raises the <see cref="Control.Init" /> event.
        /// This method sets up controls so that they are ready to use on the server.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that represents the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent has already attached Page_Load to Load before base.OnInit raises
            // Init. ASP.NET raises a control's Load only after its Init, so the handler is in
            // place in time. If that wiring moved to Load or later, Page_Load would never run for
            // this control.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }

        /// <summary>
        /// Raises the <see cref="Control.Load" /> event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An <see cref="EventArgs" /> that represents the event data.</param>
        protected void Page_Load(Object sender, EventArgs e)
        {
        }
        #endregion
    }
}
