using Welririx.Core;
using Welririx.UI.Web.Controls;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml.XPath;

namespace Welririx.Billing 
{
	/// <summary>
	/// Summary page shown after a direct debit run.
	/// </summary>
	public partial class DirectDebitRunSummary : Welririx.UI.Web.Controls.Page
	{
		#region Event Handlers

		/// <summary>
		/// Raises the <see cref="Control.Load" /> event.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">An <see cref="EventArgs" /> that represents the event data.</param>
		private void Page_Load(object sender, System.EventArgs e)
		{	
 
		}
		#endregion

		#region Web Fom Designer generated code

		/// <summary>
		/// Raises the <see cref="Control.Init" /> event.
		/// This method is required for the ASP.NET Web Form Designer support.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that represents the event data.</param>
		/// <remarks>This method initializes controls when they should not be constructed in the InitializeComponent method.</remarks>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Page_Load is private, so the delegate added in InitializeComponent is how it gets
			// attached. That happens before base.OnInit raises Init, and therefore before the
			// page's Load, which ASP.NET always raises after Init.
			base.OnInit(e);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Load += new System.EventHandler(Page_Load);
		}
		#endregion

	}
}
