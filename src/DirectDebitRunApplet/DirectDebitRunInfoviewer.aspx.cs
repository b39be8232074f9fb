/*
 * Code-behind for the direct debit run info viewer; it adds nothing to InfoViewerPage except an
 * empty Page_Load hooked to the Load event.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public partial class DirectDebitRunInfoviewer : InfoViewerPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
