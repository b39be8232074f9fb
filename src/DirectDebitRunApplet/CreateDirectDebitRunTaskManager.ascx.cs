namespace DirectDebitRunApplet
{
    using System;
    using System.Web.UI;
    /// <summary>
    ///		Summary description for CreateDirectDebitRunTaskManager.
    /// </summary>
    public class CreateDirectDebitRunTaskManager : UserControl
    {
		/// <summary>
		/// Empty, but InitializeComponent subscribes it to Load, so removing it breaks compilation
		/// there.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			// Called after InitializeComponent so Page_Load is subscribed before the base class
			// raises Init.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
