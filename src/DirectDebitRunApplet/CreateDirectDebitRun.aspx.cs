using System;
using System.Web.UI;

namespace Welririx.Billing
{
    /// <summary>
    /// Page for creating the direct debit run
    /// </summary>
    public class CreateDirectDebitRun : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Event triggered the the page is loaded
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
