/*
 * Code-behind for the run key search control that DirectDebitRunKeySearchApplet loads by file
 * name. It declares a search grid layout, a key edit box and a grid with one key column, and wires
 * an empty Page_Load during OnInit.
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
    public class DirectDebitRunKeySearch : System.Web.UI.UserControl
    {
        protected SearchGridLayout sglDirectDebitRun;

        protected EditBox ebDirectDebitRunKey;

        protected Grid gdDirectDebitRun;
        protected GridColumn gcDirectDebitRunKey;

        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region " Web Form Designer Generated Code "

        override protected void OnInit(EventArgs e)
        {
            // InitializeComponent runs first, so Page_Load is attached before base initialization
            // and before the later Load event fires.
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
