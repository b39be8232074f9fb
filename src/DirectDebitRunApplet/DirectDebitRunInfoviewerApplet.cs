using System;
using System.Data;
using System.Collections;
using System.Text;
using Welririx;
using Welririx.Resources;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Data;
using Welririx.Core.Extensions;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data.Paging;
using Welririx.Billing.BillingCommon;

namespace Welririx.Billing
{
    /// <summary>
    /// DirectDebitRun Info Viewer Applet
    /// It 
    /// Contains Info viewer applet that is used for 
    /// displaying direct debit progress and ddbits.
    /// </summary>
    public class DirectDebitRunInfoviewerApplet : InfoViewerApplet
    {
        #region Member Variables
        /// <summary>
        /// Declare all component which are initialized and loaded on Oninit event
        /// </summary>
        private const		string						m_DIRECTDEBITRUN					= "DirectDebitRun";
        private const		string						m_PAYMENTCOLLECTION					= "PaymentCollection";
        private const		string						m_DIRECTDEBITRUNACTIVITY			= "DirectDebitRunActivity";
        private const		string						m_PAYMENT							= "Payment";
        private const		string						m_BILLCOLLECTION					= "BillCollection";

        /// <summary>
        /// Declare all component which are initialized and instantiate as required
        /// </summary>
        private const		string						m_DIRECTDEBITRUNMoniker				= "Welririx.Billing.DirectDebitRun";
        private const		string						m_PAYMENTCOLLECTIONMoniker			= "Welririx.Billing.PaymentCollection";
        private const		string						m_PAYMENTMoniker					= "Welririx.Billing.Payment";
        private const		string						m_DIRECTDEBITRUNACITVITYMoniker		= "Welririx.Billing.DirectDebitRunActivity";
        private const		string						m_DIRECTDEBITRUNACITVITYSMoniker	= "Welririx.Billing.DirectDebitRunActivityCollection";
        private const		string						m_ACCOUNTDIRECTDEBITMoniker			= "Welririx.Billing.AccountDirectDebit";
        private const		string						m_IDENTITYBANKINGCOLLECTIONMoniker	= "Welririx.Resources.IdentityBankingCollection";
        private const		string						m_BILLSMoniker						= "Welririx.Billing.BillCollection";
        private const		string						m_USEREXCEPTIONSMoniker				= "Welririx.Core.BatchProcessing.UserExceptionCollection";
        private const		string						m_PAYMENTBATCHESMoniker				= "Welririx.Billing.PaymentBatchCollection";
        private const		string						m_TASKLOGMoniker					= "Welririx.Core.BatchProcessing.TaskLog";
        private const		string						m_PROCESSLOGCOLLECTION_Moniker		= "Welririx.Billing.ProcessLogCollection";

        /// <summary>
        /// Declare all controls which will be rendered as and when required. On activity events.
        /// </summary>
        private const		string						m_DIRECTDEBITRUNINFOVIEWERPage								= "DirectDebitRunInfoviewer.aspx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERSTATUSPage						= "DirectDebitRunInfoviewerStatus.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERPAYMENTBATCHESPage				= "DirectDebitRunInfoviewerPaymentBatches.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERPAYMENTPage						= "DirectDebitPayment.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERBILLSPage							= "DirectDebitRunInfoviewerBill.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERPRENOTEBANKSPage					= "DirectDebitRunInfoviewerPrenoteBanks.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWEREXCEPTIONSPage					= "DirectDebitRunInfoviewerExceptions.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERCOMMENTSPage						= "DirectDebitRunInfoviewerComments.ascx";
        private const		string						m_DIRECTDEBITRUNINFOVIEWERPROGRESSPage						= "DirectDebitRunProgress.ascx";
		private const		string						m_DIRECTDEBITRUNINFOVIEWERLOGPage							= "DirectDebitRunInfoviewerLogTab.ascx";

		/// <summary>
		/// Log Grid
		/// </summary>
		private const		string						m_LOGGRID									= "grdBatchLog";

		/// <summary>
        /// Declare all controls NavBar Buttons which are rendered as and requried.
        /// </summary>

        private const		string						m_NAVBARGENERATEButton								= "btnGenerate";
        private const		string						m_NAVBARCANCELButton								= "btnCancel";
        private const		string						m_DIRECTDEBITRUNTabPane								= "tpDirectDebitRun";
        private const		string						m_STATUSTabPage										= "tbpStatus";
        private const		string						m_DIRECTDEBITRUNACTIVITYSTATUSGroupArea				= "gaDirectDebitRunActivityStatus";

        private const		string						m_PAYMENTBATCHESGrid								= "gdPaymentBatches";
        private const		string						m_BILLSGrid											= "gdBills";
        private const		string						m_PRENOTEBANKSGrid									= "gdPrenotesBanks";
        private const		string						m_EXCEPTIONSGrid									= "gdExceptions";
        private const		string						m_TOTALACCOUNTSANDBILLSLabel						= "lblTotalAccountsAndBills";
        private const		string						m_TOTALEXCEPTIONLabel								= "lblTotalException";
        private const		string						m_ACHFILEPATHLabel									= "lblACHFilePath";
        private const		string						m_SERVERLabel										= "lblServer";
        private const		string						m_PAYMENTBATCHESTabPage								= "tbpPaymentBatches";
        private const		string						m_PAYMENTTabPage									= "tbpPayments";
        private const		string						m_BILLSTabPage										= "tbpBills";
		private const		string						m_LOGTabPage										= "tbpLog";
        private const		string						m_PRENOTEBANKSTabPage								= "tbpPrenoteBanks";
        private const		string						m_EXCEPTIONSTabPage									= "tbpExceptions";
        private const		string						m_COMMENTSTabPage									= "tbpComments";

        private const		string						m_STARTDATETIMEEditBox								= "ebDirectDebitRunStartDateTime";
        private const		string						m_RECREATEACHFILECheckBox							= "chkRecreateACHFile";
        private const		string						m_PROCESSINGMETHODRADIO								= "rbProcessingMethod";
        private const		string						m_RERUNCheckBox										= "chkReRun";
        private const		string						m_BILLTYPEEditBox									= "ebBillType";

        private const		string						m_PROGRESSUserControlContainer						= "uccDirectDebitRunProgress";
        private const		string						m_BILLSPROCESSEDLabel								= "lblProcessedBillsNo";
        private const		string						m_TOTALBILLSLabel									= "lblTotalBill";
        private const		string						m_PERCENTPROGRESSLabel								= "lblPercentageProgress";
        private const		string						m_PERCENTLabel										= "lblPercent";
        private const		string						m_PRENOTEDACCOUNTSLabel								= "lblPrenotedAccounts";
        private const		string						m_ACCOUNTSPROCESSEDLabel							= "lblAccountsProcessed";
        private const		string						m_TOTALACCOUNTSLabel								= "lblTotalAccounts";
        private const		string						m_TOTALPRENOTEDACCOUNTSLabel						= "lblTotalPrenotedAccounts";

		private const		string						m_SYSYTEMEXCEPTIONGRID								= "grdSystemExceptions";
		/// <summary>
        /// Declare all Navigation Buttons events which are rendered as and requried.
        /// </summary>
        private const		string						m_NAVBAR_ControlId									= "nbDirectDebitRunLookupInfoviewer";
        private const		string						m_NAVBARContinue_ControlId							= "btnContinue";

        private const		string						m_PROCESSMETHOD_ControlID							= "rbProcessingMethod";
        private const		string						m_STARTDATETIME_ControlId							= "ebDirectDebitRunStartDateTime";

        /// <summary>
        /// State Value - Contains the Tab Name of Info Viewer
        /// </summary>
        private const		string						m_SVCURRENTTAB										= "CurrentTab";
        /// <summary>
        /// State Value - Contains the Tab that will be shown on refresh
        /// </summary>
        private const		string						m_SVDECORATORID										= "DecoratedID";
        /// <summary>
        /// State Value - Contains the values for the Last Run Direct DebitRun
        /// </summary>
        private const		string						m_SVDIRECTDEBITRUNSCHEDULEDTASKINFO					= "DirectDebitRunScheduledTaskInfo";
        /// <summary>
        /// State Value - Contains collection of User Defined Exceptions
        /// </summary>
        private const		string						m_SVUSEREXCEPTION									= "UserException";
        /// <summary>
        /// State Value - Contains collection of System Defined Exceptions
        /// </summary>
        private const		string						m_SVSYSTEMEXCEPTION									= "SystemException";

        /// <summary>
        /// Declare height and width to be used in generating text template
        /// </summary>
        private const		int							m_iHEIGHT											= 750;
        /// <summary>
        /// OpenWindow receives m_iWIDTH as the width and m_iHEIGHT as the height. m_iHEIGHT is also
        /// passed as a text template width in the activities section.
        /// </summary>
        private const		int							m_iWIDTH											= 890; 

		private const		string						m_TASKNAMEXMLNode									="CreateDirectDebitRunInputs";
		/// <summary>
		/// These are appended to the pager's query. String.Format(_SortAsc, "gcDate") gives " ORDER
		/// BY gcDate ASC", and the leading space separates the clause from the preceding text.
		/// </summary>
		private const		string						_SortAsc											= " ORDER BY {0} ASC";
		private const		string						_SortDesc											= " ORDER BY {0} DESC ";
		#endregion
		#region Properties

	
        /// <summary>
        /// This property is used to provide the URL for the Info Viewer.
        /// </summary>
        protected override string			PageUrl			
		{ 
			// PagePath joined with the info viewer page; for example, a PagePath of "Billing"
			// gives "Billing/DirectDebitRunInfoviewer.aspx".
			get { return PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPage; }			// Provides URL for Info Viewer.
		}
        #endregion

        #region Init and Navigation
        /// <summary>
        /// This routine is used to Init the Info Viewer.  
        /// </summary>
		/// <returns> Success; Otherwise Failed object</returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();
            
            // Components are created only when the base defaults succeeded.
            if (result.IsSuccess)
            {
                // Each component is registered under its m_ constant ID, which all later
                // CompList.GetByID calls use. A component that cannot be created is not
                // registered, and those later lookups then report NULLComponent or skip their
                // work.
                IDirectDebitRun objDirectDebitRun = NewComponent(m_DIRECTDEBITRUNMoniker, CurrentUser) as IDirectDebitRun;
                if (objDirectDebitRun != null)
                {
                    CompList.Add(objDirectDebitRun, m_DIRECTDEBITRUN);
                }
                IPayment objPayment = NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;
                if (objPayment != null)
                {
                    CompList.Add(objPayment, m_PAYMENT);
                }
                IPaymentCollection objPCollection = NewComponent(m_PAYMENTCOLLECTIONMoniker, CurrentUser) as IPaymentCollection;
                if (objPCollection != null)
                {
                    CompList.Add(objPCollection, m_PAYMENTCOLLECTION);
                }
                IBillCollection colBills = NewComponent(m_BILLSMoniker, CurrentUser) as IBillCollection;
                if (colBills != null)
                {
                    CompList.Add(colBills, m_BILLCOLLECTION);
                }
            }
            return result;
        }

       #region Retained objects (ViewerContext or State)
        /// <summary>
        /// Clear State Values
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // All five state values kept by this applet are cleared along with the base settings.
            // A newly opened run therefore does not see the previous run's tab, decorator prefix,
            // task info or cached exceptions.
            base.CleanUpStateSettings();
            ClearStateValue(m_SVCURRENTTAB);
            ClearStateValue(m_SVDECORATORID);
            ClearStateValue(m_SVDIRECTDEBITRUNSCHEDULEDTASKINFO);
            ClearStateValue(m_SVUSEREXCEPTION);
            ClearStateValue(m_SVSYSTEMEXCEPTION);
        }
        #endregion


        /// <summary>
        /// This routine is used to Init the full info viewer. This includes the original screen profile.
        /// This routine is used when there is no DirectDebitRunKey passed in and the InfoViewer
        /// searches for the key.
        /// </summary>
        /// <param name="p_iDirectDebitRunKey">DirectDebitRun key of selected DirectDebitRun.</param>
        /// <returns> Success, ProfileNotLoaded, DirectDebitRunNotLoaded; Otherwise Failed </returns>
        /// <example> Refer testcases </example>
        /// <seealso cref="InitView(integer)">Overridden to Init view</seealso>
        public Result InitView(int p_iDirectDebitRunKey)
        {
			// This overload always initialises the viewer before opening the run.
			return InitView(p_iDirectDebitRunKey,true);
        }


		/// <summary>
		/// This routine is used to Init the full info viewer. This includes the original screen profile.
		/// This routine is used when there is no DirectDebitRunKey passed in and the InfoViewer
		/// searches for the key.
		/// </summary>
		/// <param name="p_iDirectDebitRunKey">DirectDebitRun key of selected DirectDebitRun.</param>
		/// <param name="enableInfoViewer">boolean specifying whether to enable infoViewer or not</param>
		/// <returns> Success, ProfileNotLoaded, DirectDebitRunNotLoaded; Otherwise Failed </returns>
		/// <example> Refer testcases </example>
		/// <seealso cref="InitView(integer)">Overridden to Init view</seealso>
		public Result InitView(int p_iDirectDebitRunKey,bool enableInfoViewer)
		{
			Result result = Result.Success;

			// Invoke all initviewer methods with supplied key if enableInfoViewer is true
			if (enableInfoViewer)
			{
				// With enableInfoViewer false the viewer is not initialised, and the run component
				// already in CompList is reused.
				result += InitInfoViewer(p_iDirectDebitRunKey,m_DIRECTDEBITRUN);
			}
			
			if (result.IsSuccess)
			{
				// Get the DirectDebitRun
				IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
				if (objDirectDebitRun != null)
				{
					// Keys of 1 or less are rejected with INVALIDDIRECTDEBITRUNKey, and no window
					// opens.
					if (p_iDirectDebitRunKey > 1 )
					{
						// Key exists then retrieve Scheduled DirectDebitRun Task	
						if (result.IsSuccess)
						{
							// The batch manager configuration is read and saved to state before
							// the window opens. A failed read stops the window from opening.
							result += GetDirectDebitRunTaskServerDetail(objDirectDebitRun);
						}
						if (result.IsSuccess)
						{
							// The key is assigned only after the configuration read succeeded,
							// immediately before the window opens.
							objDirectDebitRun.DirectDebitRunKey = p_iDirectDebitRunKey;
							// The window opens with width m_iWIDTH (890) and height m_iHEIGHT
							// (750).
							result += OpenWindow(PageUrl, m_iWIDTH, m_iHEIGHT);												
						}
					}
					else
					{
						// Supplied key is invalid.
						result += new Result(this,AppletResultCodes.INVALIDDIRECTDEBITRUNKey,ResultSeverity.Error,"Invalid DirectDebitRunKey in InitView().");
					}
				}
				else
				{
					// DirectDebitRun is null.....
					result += new Result(this,AppletResultCodes.NULLComponent,ResultSeverity.Error,"Null object DirectDebitRun in CompList in InitView().");
				}
			}
			return result;	
		}

        /// <summary>
        /// This routine is used to Init the Info Viewer if required.
        /// </summary>
        /// <returns> Success; Otherwise Failed object</returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            // Initialize Info Viewer.
            result += base.InitialLoad();
            // Get DirectDebitRun.
            if (result.IsSuccess)
            {
                IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
                if (objDirectDebitRun != null)
                {
                    // Load DirectDebitRun values	
                    result += objDirectDebitRun.LoadByKey();
                    // Load DirectDebitRun Exception values
                    DataTable dtUserExceptions = objDirectDebitRun.LoadUserExceptions();
                    // Exceptions are loaded once here and cached in state. RenderStatusTab and
                    // LoadExceptions read the cached values, and DisplayDirectDebitRunInformation
                    // reloads them.
                    IBatchProcessingLogCollection colSystemExceptions = objDirectDebitRun.LoadSystemExceptions();
                    SaveStateValue (m_SVSYSTEMEXCEPTION, colSystemExceptions);
                    SaveStateValue (m_SVUSEREXCEPTION, dtUserExceptions);							
				}
                else
                {
                    result += new Result(this,AppletResultCodes.NULLComponent,ResultSeverity.Error,"Null object DirectDebitRun in CompList in InitialLoad().");
                }
            }
            return result;
        }

        /// <summary>
        /// This routine allows the next DirectDebitRun to be viewed.
        /// </summary>
        /// <param name="p_objDirectDebitRunKey">Key of the DirectDebitRun to be viewed.</param>
        /// <param name="p_bWindowClosed">Whether the window is closed.</param>
        /// <returns>Success; Otherwise Failed.</returns>
        /// <example> Refer testcases </example>
        /// <seealso cref="InfoNextButtonClicked">Overridden to refresh DirectDebitRun information</seealso>
        public override Result InfoNextButtonClicked(object p_objDirectDebitRunKey, bool p_bWindowClosed)
        {
            // A null key never reaches the base navigation and returns INVALIDDIRECTDEBITRUNKey.
            Result result = Result.Success;
            // Check arguments.
            if (p_objDirectDebitRunKey != null)
            {
                // Supply the arguments to the base class method.
                result += base.InfoNextButtonClicked(p_objDirectDebitRunKey,p_bWindowClosed);
            }
            else
            {
                // Result Message - Missing p_objDirectDebitRunKey in Info Viewer.
                result += new Result(this,AppletResultCodes.INVALIDDIRECTDEBITRUNKey,ResultSeverity.Error,"Invalid DirectDebitRunKey in InfoNextButtonClicked().");
            }

            // Only proceed if input is ok and there is information to display.
            if (result.IsSuccess && !Converter.CastToString(p_objDirectDebitRunKey).Equals(NullDefault.StringDefault))
            {
                // Refresh info viewer applet.
                if (result.IsSuccess)
                {
                    // The tabs are refreshed only when the base navigation succeeded and the key
                    // does not convert to NullDefault.StringDefault. In that case the result is
                    // also shown in a window.
                    result += DisplayDirectDebitRunInformation();
                }
                // Required the process audit tran to be displayed to be displayed in a window.	
                PerformToWindow = true;
            }
            return result;	
        }


        /// <summary>
        /// This routine allows the previous DirectDebitRun to be viewed,
        /// </summary>
        /// <param name="p_objDirectDebitRunKey">Key of the DirectDebitRun to be viewed.</param>
        /// <param name="p_bWindowClosed">Whether the window is closed.</param>
        /// <returns>Success; Otherwise Failed.</returns>
        /// <example> Refer testcases </example>
        /// <seealso cref="InfoNextButtonClicked">Overridden to refresh DirectDebitRun information</seealso>
        public override Result InfoPreviousButtonClicked(object p_objDirectDebitRunKey, bool p_bWindowClosed)
        {
            Result result = Result.Success;
            // Check arguments.
            if (p_objDirectDebitRunKey != null)
            {
                // Supply the arguments to the base class method.
                result += base.InfoPreviousButtonClicked(p_objDirectDebitRunKey,p_bWindowClosed);
            }
            else
            {
                // Result Message - Missing p_objDirectDebitRunKey in Info Viewer.
                result += new Result(this,AppletResultCodes.INVALIDDIRECTDEBITRUNKey,ResultSeverity.Error,"Invalid DirectDebitRunKey in InfoPreviousButtonClicked().");
            }

            // Only proceed if input is ok and there is information to display.
            if (result.IsSuccess && !Converter.CastToString(p_objDirectDebitRunKey).Equals(NullDefault.StringDefault))
            {
                // Refresh info viewer applet.
                if (result.IsSuccess)
                {
                    result += DisplayDirectDebitRunInformation();
                }
                // Required the process audit tran to be displayed to be displayed in a window.	
                PerformToWindow = true;
            }
			return result;
		}
        #endregion

        /// <summary>
        /// The callback for when the Continue button is clicked on. 
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickContinue()
        {
            Result result = Result.Success;
            return result;
        }


        #region Generate Controls
        /// <summary>
        /// This routine generates the selected DirectDebitRun.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickGenerate()
        {
            Result result = Result.Success;
			IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
			if (objDirectDebitRun != null)
			{
				// To further check if the same direct debit run is still running or not
				if (objDirectDebitRun.Schedule.TaskStatus != BatchTaskStatus.Running)
				{
					// Generating is refused while the schedule's task status is Running, and the
					// ALREADYRunning message is shown instead.
					result+=GenerateDirectDebitRun();
				}
				else
				{
					result+=DisplayMessage("ALREADYRunning",NullDefault.StringDefault);
				}
			}
            return result;
        }


        /// <summary>
        /// This routine cancels the selected DirectDebitRun.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickCancel()
        {
            Result result = Result.Success;
			string caption = ServerApplication.Strings.LoadLocalString ("CancelProcess", this);
			// The halt is deferred to OnConfirmationCancel, which the message box calls with the
			// button the user chose.
			result=OpenMessageBox(caption, new Welririx.UI.Web.Events.EventDelegate(OnConfirmationCancel),CmdShowMessageBox.MessageBoxButton.YesNo);
            return result;
        }

		/// <summary>
		/// This is the call back function at confirmation from user to cancel
		/// </summary>
		/// <param name="keys"></param>
		/// <returns></returns>
		public Result OnConfirmationCancel(params object[] keys)
		{
			Result result = Result.Success;
			// The halt runs only when the first callback key reads exactly "Yes", compared
			// case-sensitively. An empty key list or any other answer does nothing.
			if (keys.Length > 0 && keys[0].ToString().Equals("Yes"))
			{
                result += HaltDirectDebitRun();
                if (result.IsSuccess)
                {
                    // Cancel is disabled only after a successful halt, so a failed halt leaves it
                    // available for another attempt.
                    result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, true));
                }
            }
			return result;
		}

        /// <summary>
        /// This routine monitors the progress of the selected DirectDebitRun.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickRefresh()
        {
            Result result = Result.Success;
            result += RefreshProgressStatistics();
            return result;
        }
        #endregion

        #region Tab Controls
		/// <summary>
		/// This routine loads the Status tab information.
		/// </summary>
		/// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
		public Result OnClickStatusTab(params object[] p_objKeys)
		{
			Result result = Result.Success;
			result += RenderStatusTab(p_objKeys);
			return result;
		}

		/// <summary>
		/// This routine loads the Payment Batches tab information.
		/// </summary>
		/// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
		public Result OnClickPaymentBatchesTab(params object[] p_objKeys)
		{
			Result result = Result.Success;
			result += RenderPaymentBatchesTab(p_objKeys);
			return result;
		}

		/// <summary>
		/// This routine loads the Payment tab information.
		/// </summary>
		/// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
		public Result OnClickPaymentTab(params object[] p_objKeys)
		{
			Result result = Result.Success;
			result += RenderPaymentTab(p_objKeys);
			return result;
		}

		/// <summary>
		/// Loads the Log Tab info
		/// </summary>
		/// <param name="p_objKeys"></param>
		/// <returns></returns>
		public Result OnClickLogTab(params object[] p_objKeys)
		{
			Result result=Result.Success;
			result+=RenderLogTab(p_objKeys);
			return result;
		}

		/// <summary>
		/// Renders the Log Tab with Log Information
		/// </summary>
		/// <param name="keys"></param>
		/// <returns></returns>
		private Result RenderLogTab(params object[] keys)
		{
			Result result=Result.Success;
			// Save the state information
			SaveStateValue(m_SVCURRENTTAB, m_LOGTabPage);
			if (keys.Length > 0)
			{
				// A key names the tab page to fill inside VContext.SourceID; without keys, the
				// page is loaded into the default tab pane. Every Render...Tab method follows this
				// pattern.
				result+=FillTab(VContext.SourceID,Converter.CastToString(keys[0]),PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERLOGPage);
			}
			else
			{
				result+=FillTab(m_DIRECTDEBITRUNTabPane,m_LOGTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERLOGPage);
			}
			if(result.IsSuccess)
			{
				// The log grid is bound only after the page was filled successfully.
				result+=LoadDDLog();
			}
			else
			{
				result+=new Result (this,AppletResultCodes.FAILEDGeneric,ResultSeverity.Error, "Unable to Swap DirectDebitRunInfoviewerLogTab.Ascx in RenderLogTab().");
			}
			return result;
		}

		/// <summary>
		/// Loads the Log Tab with log info
		/// </summary>
		/// <returns></returns>
		private Result LoadDDLog()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID (m_DIRECTDEBITRUN) as IDirectDebitRun;
			if(objDirectDebitRun != null)
			{
				// The log is looked up by the schedule key, not by the run key.
				result += this.BindGrid(m_LOGGRID,Welririx.Billing.BillingCommon.ProcessLog.LoadBatchManagerLog(objDirectDebitRun.Schedule.ScheduleKey, CurrentUser));
			}
			else
			{
				result += new Result (this,AppletResultCodes.FAILEDGeneric,ResultSeverity.Error, "Null object IDirectDebitRun in CompList in LoadDDLog().");
			}
			return result;
		}
		/// <summary>
		/// binds the grid to the loaded data
		/// </summary>
		/// <param name="gridName"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private Result BindGrid (string gridName, object data)
		{
			Result result = Result.Success;
			Grid grid = FindControl (gridName) as Grid;
			if (grid != null)
			{
				result += grid.AddData (data);
			}
			else
			{
				result += new Result (this, AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, "Grid control not found in BindGrid().");
			}
			return result;
		}

		/// <summary>
        /// This routine loads the Bills tab information.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickBillsTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            // OnClickBillsTab() with no arguments passes an empty array, which renders the default
            // tab page. Only an explicit null skips rendering.
            if (p_objKeys != null)
            {
                result += RenderBillsTab(p_objKeys);
            }
            return result;		
        }

        /// <summary>
        /// This routine loads the Prenote Banks tab information.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickPrenoteBanksTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            if (p_objKeys != null)
            {
                result += RenderPrenoteBanksTab(p_objKeys);
            }
            return result;		
        }

        /// <summary>
        /// This routine loads the Exceptions tab information.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickExceptionTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            if (p_objKeys != null)
            {
                result += RenderExceptionsTab(p_objKeys);
            }
            return result;		
        }

        /// <summary>
        /// This routine loads the Comments tab information.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        public Result OnClickCommentsTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            result += RenderCommentsTab(p_objKeys);
            return result;
        }

        /// <summary>
        /// This routine loads the current tab for the tabPane. To prevent file from being printed, 
        /// load an empty tabpage first then load the intended tabPane. Since Capacitor does not
        /// provide the facility.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        public Result DummyTabFill(params object[] p_objKeys)
        {
            Result result = Result.Success;
            return result;					
        }		

        /// <summary>
        /// This routine enables or disables the start date time box according to the processing method.
        /// </summary>
        /// <returns>Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        public Result OnProcessingMethodChange()
        {
            Result result = Result.Success;
            // Processing method 0 (run now) disables the start date box and any other value
            // enables it. int.Parse throws FormatException when the radio value is not an integer.
            if (int.Parse(GetControlValue(GetDecoratedName(m_PROCESSINGMETHODRADIO)).ToString()) == 0)
            {
                result += SetControlAttribute (GetDecoratedName(m_STARTDATETIMEEditBox), "Enabled", "enabled", "False");
            }
            else
            {
                result += SetControlAttribute (GetDecoratedName(m_STARTDATETIMEEditBox), "Enabled", "enabled", "True");
            }
            return result;
        }

        #endregion
        #region HANDLER ROUTINES 
        
		/// <summary>
        /// This routine is used to Validate whether the ReRun is clicked for existing Task
        /// </summary>
        /// <param name="ddRun"></param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result ValidateExistingDDRunKeyInCondition(IDirectDebitRun ddRun)
		{
			Result result=Result.Success;
			ISchedule	schedule=null;
			ddRun.Schedule.Task.GetAssociatedSchedule(out schedule);
			// The condition is keyed by the run key. It is read, given the run key, written back
			// under the same key, and then the task is persisted.
			DirectDebitRunTaskCondition cond=ddRun.Schedule.Task.GetCondition<DirectDebitRunTaskCondition>(ddRun.DirectDebitRunKey);
			cond.DirectDebitRunKey=ddRun.DirectDebitRunKey;
			ddRun.Schedule.Task.SetCondition<DirectDebitRunTaskCondition>(cond,ddRun.DirectDebitRunKey);
			result+=ddRun.Schedule.Task.Update();
			return result;
		}

        /// <summary>
        /// This routine is used to Validate whether the RERun input from user
        /// </summary>
        /// <param name="p_objDirectDebitRun"></param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result ValidateRerunActivity(IDirectDebitRun p_objDirectDebitRun, out bool p_bIsDirectDebitRunValid)
        {
            Result result = Result.Success;
            bool bIsDirectDebitRunActivitySelected=false;
            result += SetRerunActivityFlag(p_objDirectDebitRun, out bIsDirectDebitRunActivitySelected);
            if (result.IsSuccess)
            {
                // With neither checkbox checked, a message is shown but the result stays
                // successful. Callers must test the out flag to know that nothing should be
                // generated.
                if (!bIsDirectDebitRunActivitySelected)
                {
                    result += DisplayMessage("NOTSELECTEDDIRECTDEBITRunActivity", NullDefault.StringDefault);					
                }
            }
            p_bIsDirectDebitRunValid= bIsDirectDebitRunActivitySelected;
            return result;
        }

        /// <summary>
        /// This routine is used to Set appropriate flag based on user selection of Recreate ACH File
        /// and ReRun DirectDebit
        /// </summary>
        /// <param name="p_objDirectDebitRun"> p_objDirectDebitRun </param>
        /// <param name="p_bIsDirectDebitRunActivitySelected"> (Objectbool) Success; Otherwise Failed </param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result SetRerunActivityFlag(IDirectDebitRun p_objDirectDebitRun, out bool p_bIsDirectDebitRunActivitySelected)
        {
            Result result=Result.Success;
            bool bValue=false;
            p_bIsDirectDebitRunActivitySelected=false;
			// Setting ReRun flag
            bValue = (bool)GetControlValueContaining(m_RERUNCheckBox);
            // The cast above unboxes the control value. A null value throws NullReferenceException
            // and a non-boolean value throws InvalidCastException.
            p_objDirectDebitRun.IsReRun = bValue;
            // Together the two checkbox blocks make p_bIsDirectDebitRunActivitySelected true when
            // either ReRun or Recreate ACH File is checked. ReRun unchecked with Recreate checked
            // gives true; both unchecked gives false.
            if (!p_bIsDirectDebitRunActivitySelected)
            {
                p_bIsDirectDebitRunActivitySelected = bValue;
            }
            else 
            {
                p_bIsDirectDebitRunActivitySelected = true;
            }
			// Setting Recreate ACH flag
            bValue = (bool)GetControlValueContaining(m_RECREATEACHFILECheckBox);
            // CreateACHFile is taken from its checkbox whether or not ReRun is checked.
            p_objDirectDebitRun.CreateACHFile = bValue;
            if (!p_bIsDirectDebitRunActivitySelected)
            {
                p_bIsDirectDebitRunActivitySelected = bValue;
            }
            else 
            {
                p_bIsDirectDebitRunActivitySelected = true;
            }
            return result;
        }

        /// <summary>
        /// This routine is used to schedule the run at the start date time entered by the user.
        /// </summary>
        /// <param name="directDebitRun">DirectDebitRun to be scheduled.</param>
        /// <param name="directDebitRunStartDateTime">Date time the run is scheduled for.</param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        private Result SetDirectDebitRunTimeSchedule(IDirectDebitRun directDebitRun, out DateTime directDebitRunStartDateTime)
        {
            Result result = Result.Success;
            directDebitRunStartDateTime = NullDefault.DateTimeDefault;
            // Only processing method 1 reads the start date box; any other value leaves the
            // default and schedules for now.
            if (int.Parse(GetControlValue(GetDecoratedName(m_PROCESSINGMETHODRADIO)).ToString()) == 1)
            {
                // Convert.ToDateTime turns a null control value into DateTime.MinValue and throws
                // FormatException on text it cannot parse.
                directDebitRunStartDateTime = Convert.ToDateTime(GetControlValueContaining(m_STARTDATETIMEEditBox));
            }
            // Run now when no start date time was given
            if (directDebitRunStartDateTime.Equals(NullDefault.DateTimeDefault))
            {
                // A start equal to NullDefault.DateTimeDefault is replaced by the server's current
                // time.
                directDebitRunStartDateTime = ServerApplication.GetDateNow();
            }
            // VerifyScheduleDate may adjust the date through its ref argument. The task is
            // scheduled only when that check succeeds.
            result += DateTimeExtensions.VerifyScheduleDate(directDebitRunStartDateTime, ref directDebitRunStartDateTime);
            if (result.IsSuccess)
            {
                result += directDebitRun.Schedule.Task.ScheduleToRun(directDebitRunStartDateTime, directDebitRun.DirectDebitRunKey, directDebitRun.Schedule);
                // ScheduleToRun changes the task and Update persists it. Both results are added,
                // so the update is attempted even when scheduling reported a failure.
                result += directDebitRun.Schedule.Task.Update();
            }
            return result;
        }

        /// <summary>
        /// This routine is used to create a run with input.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result GenerateDirectDebitRun()
        {
            Result result = Result.Success;
            bool bIsDirectDebitRunActivitySelected=true;

            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
			// objDirectDebitRun is used here without a null check. OnClickGenerate only calls this
			// method after finding the component.
			result+=ValidateRerunActivity(objDirectDebitRun,out bIsDirectDebitRunActivitySelected);
			if(result.IsSuccess)
			{
				// Nothing is scheduled or enqueued unless at least one rerun activity was chosen.
				// In that case the message has already been shown by ValidateRerunActivity.
				if(bIsDirectDebitRunActivitySelected)
				{
					// The run key is written into the task condition and persisted before any
					// scheduling, so the stored condition refers to this run.
					result+=ValidateExistingDDRunKeyInCondition(objDirectDebitRun);
					if(result.IsSuccess)
					{
						// Variable to be used to display Task Schedule date time
						DateTime dDirectDebitRunStartDateTime=ServerApplication.GetDateNow();
						// Processing method 1 schedules the run for a later time, and method 0,
						// handled below, runs it at once. For method 0 the start time stays the
						// current server time and is used only in the message.
						if (int.Parse(GetControlValue(GetDecoratedName(m_PROCESSINGMETHODRADIO)).ToString()) == 1)
						{
							result+=SetDirectDebitRunTimeSchedule(objDirectDebitRun,out dDirectDebitRunStartDateTime);
						}
						// Set Inputs
						if (result.IsSuccess)
						{
							try
							{
								// Immediate processing saves the run first and enqueues the batch
								// task only when that update succeeded.
								if (int.Parse(GetControlValue(GetDecoratedName(m_PROCESSINGMETHODRADIO)).ToString()) == 0)
								{
									result += objDirectDebitRun.Update();					
									if (result.IsSuccess)
									{
										// The task is queued by run key and schedule, and the
										// start date box is then filled from the schedule's
										// StartingDate.
										BatchManagerProxy.EnqueueWelririxBatchTask(objDirectDebitRun.DirectDebitRunKey, objDirectDebitRun.Schedule);
										// Set Textbox loaded with execution date and time
										SetControlValueContaining(m_STARTDATETIMEEditBox,objDirectDebitRun.Schedule.TimeSchedule.StartingDate);
										// Display message to user
										string caption = "SUCCESSFULLYScheduled";
										// LoadLocalString replaces caption with the localized text
										// for the "SUCCESSFULLYScheduled" resource key.
										result+=LoadLocalString(ref caption,caption);
										// The start time is appended directly to the caption in
										// DateTime's default string form.
										result += OpenMessageBox(caption + dDirectDebitRunStartDateTime, CmdShowMessageBox.MessageBoxType.Stop, "Direct Debit Run");
									}
								}
								else
								{
									// For scheduled processing, SetDirectDebitRunTimeSchedule has
									// already set up the task; this call persists the schedule on
									// the run.
									result+=objDirectDebitRun.UpdateDirectDebitRunSchedule();
								}
							}
							catch(Exception ex)
							{
								// Any exception from the update, the enqueueing or the schedule
								// persistence becomes an EXCEPTIONDIRECTDEBITRun result carrying
								// the exception message.
								result += new Result(this,AppletResultCodes.EXCEPTIONDIRECTDEBITRun, ResultSeverity.Error, "Batch Manager could not be started." + ex.Message);
							}
						}
					}
				}
			}
            // Rendering decisions based on the result and if run is successfull
            if (result.IsSuccess)
            {
                // Generate is disabled and the progress view swapped in only after a fully
                // successful generate with an activity selected.
                if (bIsDirectDebitRunActivitySelected)
                {
                    result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARGENERATEButton, true));
					result += SwapProgressStatistics();
                }
            }
            return result;
        }

        /// <summary>
        /// This routine is displays DirectDebitRun Run information.
        /// </summary>
        /// <param name="p_objDirectDebitRun">DirectDebitRun run information for selected Run.</param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result DisplayDirectDebitRunDetails(IDirectDebitRun p_objDirectDebitRun)
        {
            Result result = Result.Success;
            
            string	strConcated;
            IUserExceptionCollection	objUserExceptions;
            int	    iTotalNoOfExceptions;
            
            // Display Date Run.
			strConcated ="&nbsp;&nbsp;" + p_objDirectDebitRun.NumberOfAccounts + (p_objDirectDebitRun.NumberOfAccounts!=1?" accounts and ":" account and ") + p_objDirectDebitRun.NumberOfBills + (p_objDirectDebitRun.NumberOfBills != 1 ? " bills in this run" : " bill in this run");
			// Singular forms apply only to exactly 1, and 0 uses the plural. For example, 1
			// account and 3 bills gives "&nbsp;&nbsp;1 account and 3 bills in this run".
			result+=SetControlValue(m_TOTALACCOUNTSANDBILLSLabel,strConcated);

            // To load user defined exceptions to check if exist
            objUserExceptions = NewComponent(m_USEREXCEPTIONSMoniker, CurrentUser) as IUserExceptionCollection;
            // The exception and payment labels are set only when a UserExceptionCollection
            // component can be created.
            if (objUserExceptions != null)
            {

                DataTable dtUserExceptions = p_objDirectDebitRun.LoadUserExceptions();
                // These counts are reloaded from the run rather than taken from state.
                int iNumberOfSystemExceptions = p_objDirectDebitRun.LoadSystemExceptions().GetTotalCount();
                // Display Number of Exceptions.	
                if (dtUserExceptions == null)
                    iTotalNoOfExceptions = iNumberOfSystemExceptions;
                else
                    iTotalNoOfExceptions = iNumberOfSystemExceptions + dtUserExceptions.Rows.Count ;
                // The total is the system exception count plus the user table rows, with a null
                // table counting as 0. For example, 2 system and 3 user rows show "5 direct debit
                // exceptions".
                result += SetControlValue(m_TOTALEXCEPTIONLabel, "&nbsp;&nbsp;" + Converter.CastToString(iTotalNoOfExceptions) + " direct debit exception" +
					(iTotalNoOfExceptions != 1 ? "s" : ""));
				if (result.IsSuccess)
				{
				 // ACHEntryAmount is formatted with "C", the current culture's currency format.
				 result += SetControlValue("lblPayment" , "&nbsp;&nbsp;" +p_objDirectDebitRun.ACHEntryAmount.ToString("C") +  " direct debit payment" + (iTotalNoOfExceptions != 1 ? "s" : ""));
				}
            }
            // The ACH output rows are made visible only for runs that create an ACH file.
            if (result.IsSuccess && p_objDirectDebitRun.CreateACHFile)
            {
                string strAchFileOutput=NullDefault.StringDefault;
                string strServer=NullDefault.StringDefault;
                string strDirectory=NullDefault.StringDefault;
                string strFile = NullDefault.StringDefault;

                strAchFileOutput = "&nbsp;&nbsp;ACH File Output: ";
                strServer = "Server:&nbsp;" + p_objDirectDebitRun.Schedule.Server.Name;
                // The directory row keeps an empty value when no output directory is stored.
                if (p_objDirectDebitRun.ACHOutputDirectory != NullDefault.StringDefault)
                    strDirectory = "Directory:&nbsp;" + p_objDirectDebitRun.ACHOutputDirectory;

                TextTemplate achCaption  = FindControl("ttAchCaption") as TextTemplate;
                achCaption.Visible = true;
                result += SetControlValue("lblAchCaption", strAchFileOutput);
                
				TextTemplate tbServer = FindControl ("ttServer") as TextTemplate;
                tbServer.Visible = true;
                result += SetControlValue(m_SERVERLabel , strServer);

                TextTemplate tbAchPath = FindControl ("ttACHPath") as TextTemplate;
                tbAchPath.Visible = true;
                result += SetControlValue(m_ACHFILEPATHLabel , strDirectory);

                // The file row appears when either a directory or a file name is stored. With only
                // a directory it shows an empty value.
                if (p_objDirectDebitRun.ACHOutputDirectory != NullDefault.StringDefault ||
                    p_objDirectDebitRun.ACHFileName != NullDefault.StringDefault)
                {
                    if (p_objDirectDebitRun.ACHFileName != NullDefault.StringDefault)
                        strFile = "File: " + p_objDirectDebitRun.ACHFileName;

                    TextTemplate  ttFile = FindControl ("ttFile") as TextTemplate;
                    ttFile.Visible = true;
                    result += SetControlValue("lblFile" , strFile);	
                }
            }
            return result;
        }

        /// <summary>
        /// This routine enables/disables the controls of the DirectDebitRun Information screen.
        /// </summary>
        /// <param name="p_arrControls">Array of Controls to be enabled/disabled</param>
        /// <param name="p_bDisableControl">Value set to the enabled attribute of the controls in the array</param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result EnableDirectDebitRunActivityParameters(string[] p_arrControls, bool p_bDisableControl)
        {
            Result result = Result.Success;

            foreach (string ctlDisable in p_arrControls)
            {
                // The flag is sent as the value of the "enabled" attribute: true enables the
                // listed controls and false disables them. The control names are decorated before
                // use.
                result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(ctlDisable), "enabled", p_bDisableControl));
            }
            return result;
        }

        /// <summary>
        /// This routine is responsible for calculate the average number of bills taken into each Run
        /// <paramref name="p_iNumberOfBills"/>Number of Bills.
        /// <paramref name="p_dtStartTime"/>Start TIme.
        /// <paramref name="p_dtStopTime"/>Stop Time. 
        /// </summary>
        /// <returns>Integer; Otherwise Failed </returns>
        /// <example> Refer testcases </example>
        private int  GetBillsAverageBillsPerMinute(int p_iNumberOfBills, DateTime p_dtStartTime, DateTime p_dtStopTime)
        {
            // Bills per minute equals bills divided by seconds, times 60. For example, 300 bills
            // over 150 seconds is 2 per second, which gives 120. With no bills, or a zero or
            // negative duration, the result is NullDefault.DoubleDefault converted to int.
            double dBillsPerMinute=NullDefault.DoubleDefault;

            // Time Difference
            TimeSpan dtTotalTime = new TimeSpan(p_dtStopTime.Ticks - p_dtStartTime.Ticks);
            
            // Need to take into account if Total numbers of bills is Zero
                if(p_iNumberOfBills > 0 && dtTotalTime.TotalSeconds > 0)
                {
                    // Average Bills Per Minute
                    dBillsPerMinute = p_iNumberOfBills/dtTotalTime.TotalSeconds;
                    dBillsPerMinute = dBillsPerMinute*60;
                }               
            return Converter.CastToInt(dBillsPerMinute);

        }
            
        /// <summary>
        /// This routine is used to Get DDRun process time.
        /// </summary>
        /// <param name="p_TS"></param>
        /// <returns>string Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private string GetFormattedTime(TimeSpan p_TS)
        {
            // Final String
            StringBuilder stFormattedTime = new StringBuilder();
            
            // Hour
            stFormattedTime.Append(Converter.CastToInt(Math.Abs(p_TS.TotalHours)) + " hr ");

            // Total Minutes is in negative we need to get the actual minutes
            double tempTotalMinute = Math.Abs(p_TS.TotalMinutes);

            // Minute
            stFormattedTime.Append(Converter.CastToInt(((Math.Abs(tempTotalMinute))%60)) + " min ");

            // Total Second is in negative we need to get the actual seconds
            double tempTotalSeconds = Math.Abs(p_TS.TotalSeconds);
          
            // Second
            stFormattedTime.Append(Converter.CastToInt(((Math.Abs(tempTotalSeconds))%60)) + " sec");

            // Each part uses absolute values, so a negative span (stop before start) prints like
            // the positive one. For 5,445 seconds the minute part is 90.75 % 60 = 30.75 and the
            // second part is 5,445 % 60 = 45 before conversion to int. The hour part is
            // Converter.CastToInt of 1.5125.
            return stFormattedTime.ToString();
        }

        /// <summary>
        /// This routine is used to calculate time taken for individual DDRun
        /// </summary>
        /// <returns>string Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private string GetDirectDebitRunActivityTime(DateTime p_dtStartDate, DateTime p_dtStopDate)
        {

            // Time Difference
            TimeSpan dtTime = new TimeSpan(p_dtStopDate.Ticks - p_dtStartDate.Ticks);

            // The span is stop minus start in ticks, so it is negative when the stop time is
            // earlier.
            return GetFormattedTime(dtTime);
        }

        /// <summary>
        /// This routine is used to calculate the elapsed ticks of an individual DDRun activity
        /// </summary>
        /// <param name="p_dtStartDate">Start date time of the activity</param>
        /// <param name="p_dtStopDate">Stop date time of the activity</param>
        /// <param name="p_lTotalRunTime">Elapsed ticks</param>
        private void UpdateTotalDirectDebitRunTime(DateTime p_dtStartDate, DateTime p_dtStopDate, out long p_lTotalRunTime)
        {
            // Time Difference
            TimeSpan dtTime = new TimeSpan(p_dtStopDate.Ticks - p_dtStartDate.Ticks);
            // The value is zero or negative when the stop is not after the start, and
            // RenderDirectDebitRunActivities skips such activities.
            p_lTotalRunTime = dtTime.Ticks;
        }

        /// <summary>
        /// This routine loads the batch manager configuration of the DDRun task
        /// and saves it in the state.
        /// </summary>
        /// <param name="p_objDirectDebitRun"></param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result GetDirectDebitRunTaskServerDetail(IDirectDebitRun p_objDirectDebitRun)
        {
            Result result = Result.Success;

            string strBatchManagerComputerName = NullDefault.StringDefault;
            Hashtable hsResult = new Hashtable ();

            // The configuration for the m_TASKNAMEXMLNode task is read into the hashtable and
            // saved to state only on success. A failed read leaves any value saved earlier.
            result += p_objDirectDebitRun.GetBillingBatchManagerConfigInfo(m_TASKNAMEXMLNode, ref hsResult);
            // Save now the value
            if (result.IsSuccess)
            {
                // Save Hastable
                SaveStateValue (m_SVDIRECTDEBITRUNSCHEDULEDTASKINFO, hsResult);			
            }

            return result;
        }

        /// <summary>
        /// Halts the selected DirectDebitRun.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result HaltDirectDebitRun()
        {
            Result result = Result.Success;
            string strMessage=NullDefault.StringDefault;
            bool bSuccess=true;

            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            if (objDirectDebitRun != null)
            {
				//Check if DDrun is already loaded or not
				if(objDirectDebitRun.IsLoaded==false)
				{
					// The run is loaded only when it is not loaded already, so HaltThisRun acts on
					// its stored values.
					result+=objDirectDebitRun.LoadByKey();
				}
				// Call the halt method
				result+=objDirectDebitRun.HaltThisRun(ref strMessage,ref bSuccess);
                if (result.IsSuccess)
                {
                    // HaltThisRun reports through its ref arguments. A message is shown only when
                    // it reports failure with non-blank text.
                    if (!bSuccess && (strMessage.Trim() != NullDefault.StringDefault))
                    {
                        result += DisplayMessage(strMessage, NullDefault.StringDefault);
                    }
                }
                else
                {
                    result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object DirectDebitRun in CompList in HaltDirectDebitRun().");
                }
            }
            return result;
        }

        /// <summary>
        /// This routine updates the progress of processing.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        private Result RefreshProgressStatistics()
        {
            Result result = Result.Success;
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            if (objDirectDebitRun != null)
            {
                // The run is reloaded on each refresh so that NumberOfBills, NumberOfAccounts and
                // the schedule reflect the latest stored values.
                result += objDirectDebitRun.LoadByKey();
                // A load that finds no data leaves the page as it was.
                if (result.IsSuccess && !result.IsNoDataFound)
                {
					try
					{
						DirectDebitRunTaskCondition cond=objDirectDebitRun.Schedule.Task.GetCondition<DirectDebitRunTaskCondition>(objDirectDebitRun.DirectDebitRunKey);
						// Only the stored status is upper-cased, so these comparisons match when
						// the converted enum text is upper case, as the member names of
						// eDirectDebitRunTaskStatus are. HALTING and COMPLETE redraw the whole
						// Status tab instead of updating the progress labels.
						if (cond.Status.ToUpper().Equals (Converter.CastToString(eDirectDebitRunTaskStatus.HALTING)) || cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.COMPLETE)))
						{
							result += RenderStatusTab();
						}
						else if (cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.ERROR)))
						{
							// An ERROR status disables Cancel and returns an error result, so the
							// caller sees a failure rather than refreshed counts.
							result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, true));
							result += new Result(this, AppletResultCodes.EXCEPTIONDIRECTDEBITRun, ResultSeverity.Error, "Error occurred while processing Direct Debit Run. Close and restart DirectDebitRun.");
						}
						else if (cond.Status.ToUpper().Equals (Converter.CastToString(eDirectDebitRunTaskStatus.RUNNING)) || cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.CREATEACH)))
						{
							// RUNNING and CREATEACH re-enable Cancel on every refresh.
							result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, false));
							if (result.IsSuccess)
							{
								// Until the task reports at least one processed account, all
								// counters are reset and "Gathering Data..." is shown instead of a
								// percentage.
								if (cond.AccountsProcessed > 0)
								{
									result += SetControlValueContaining(GetDecoratedName(m_BILLSPROCESSEDLabel), cond.BillsProcessed);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALBILLSLabel), objDirectDebitRun.NumberOfBills);
									result += SetControlValueContaining(GetDecoratedName(m_PRENOTEDACCOUNTSLabel), cond.AccountsPrenoted);
									result += SetControlValueContaining(GetDecoratedName(m_ACCOUNTSPROCESSEDLabel), cond.AccountsProcessed);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALACCOUNTSLabel), objDirectDebitRun.NumberOfAccounts);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALPRENOTEDACCOUNTSLabel), objDirectDebitRun.PreNoteBankAccountCount);
									double dPercent = NullDefault.DoubleDefault;
									if (objDirectDebitRun.NumberOfBills > 0)
									{
										// This is the percent of bills done, rounded up below. For
										// example, 45 of 200 bills gives 22.5, shown as "23 %".
										// The cast to double keeps the integer division from
										// truncating to 0.
										dPercent = ((double)cond.BillsProcessed / objDirectDebitRun.NumberOfBills) * 100;
									}
									else if (objDirectDebitRun.NumberOfBills.Equals(NullDefault.IntDefault))
									{
										// When NumberOfBills is not positive, 100 is shown only if
										// it equals NullDefault.IntDefault. Any other value leaves
										// dPercent at NullDefault.DoubleDefault.
										dPercent = 100;
									}
									// During ACH creation the percentage is replaced by text,
									// while the counters above are still updated.
									if (cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.CREATEACH)))
									{
										result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESSLabel), "Generating Ach...");
									}
									else
									{
										result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESSLabel), Math.Ceiling(dPercent) + " %");
									}
								}
								else
								{
									result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESSLabel), "Gathering Data...");
									result += SetControlValueContaining(GetDecoratedName(m_BILLSPROCESSEDLabel), NullDefault.IntDefault);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALBILLSLabel), NullDefault.IntDefault);
									result += SetControlValueContaining(GetDecoratedName(m_PRENOTEDACCOUNTSLabel), NullDefault.IntDefault);
									result += SetControlValueContaining(GetDecoratedName(m_ACCOUNTSPROCESSEDLabel), NullDefault.IntDefault);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALACCOUNTSLabel), NullDefault.IntDefault);
									result += SetControlValueContaining(GetDecoratedName(m_TOTALPRENOTEDACCOUNTSLabel), NullDefault.IntDefault);
								}
							}
						}
						else
						{
							// Any other status, such as ACTIVE, is treated as not started yet and
							// all counters are reset.
							result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESSLabel), "...Scheduled.");
							result += SetControlValueContaining(GetDecoratedName(m_BILLSPROCESSEDLabel), NullDefault.IntDefault);
							result += SetControlValueContaining(GetDecoratedName(m_TOTALBILLSLabel), NullDefault.IntDefault);
							result += SetControlValueContaining(GetDecoratedName(m_PRENOTEDACCOUNTSLabel), NullDefault.IntDefault);
							result += SetControlValueContaining(GetDecoratedName(m_ACCOUNTSPROCESSEDLabel), NullDefault.IntDefault);
							result += SetControlValueContaining(GetDecoratedName(m_TOTALACCOUNTSLabel), NullDefault.IntDefault);
							result += SetControlValueContaining(GetDecoratedName(m_TOTALPRENOTEDACCOUNTSLabel), NullDefault.IntDefault);
						}
					}
					catch(Exception ex)
					{
						// Any exception while reading the condition or setting labels becomes a
						// FAILEDGeneric result instead of escaping the refresh.
						result+=new Result (this,AppletResultCodes.FAILEDGeneric,ResultSeverity.Error, ex);
					}
                }
            }
			else
			{
				result+=new Result (this,AppletResultCodes.NULLComponent,ResultSeverity.Error, "Null object DirectDebitRun in CompList in RefreshProgressStatistics().");
			}
            return result;
        }

        /// <summary>
        /// This routine renders the Runs with respect to its status, whehter error, successfull, Halted etc.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
		/// <example> Refer testcases </example>
        private Result RenderDirectDebitRunActivities(DynamicGUI p_objDynamicGUI, IDirectDebitRun p_objDirectDebitRun)
        {
            Result result = Result.Success;
            // Create Direct DebitRun Activity collection.
            IDirectDebitRunActivityCollection objDirectDebitRunActivities = NewComponent(m_DIRECTDEBITRUNACITVITYSMoniker, CurrentUser) as IDirectDebitRunActivityCollection;
            // The activity collection is filtered by the run key before loading.
            if (objDirectDebitRunActivities != null)
            {
                // Filter for DirectDebitRun 
                objDirectDebitRunActivities.DirectDebitRun = p_objDirectDebitRun.DirectDebitRunKey;
                result += objDirectDebitRunActivities.Load();
            }
            else
            {
                result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Unable to create object of DirectDebitRunActivityCollection in RenderDirectDebitRunActivities().");
            }
            if (result.IsSuccess)
            {
                string strDirectDebitRunActivity = NullDefault.StringDefault;
                bool bIsHit = false;
                int iCount = NullDefault.IntDefault;
                long lDirectDebitRunActivityTotalTime = 0;
                p_objDynamicGUI.SetToDefaultParent();
                foreach (IDirectDebitRunActivity objActivity in objDirectDebitRunActivities)
                {
                    // iCount grows for every activity, including the ones skipped below. Control
                    // IDs therefore stay unique but can have gaps, for example
                    // ttDirectDebitRunActivity1 followed by ttDirectDebitRunActivity3.
                    iCount++;
                    // The separator margin starts at 180 and is shifted per activity type, so the
                    // time values line up after labels of different length.
                    int iXMargin = 180;
                    switch (objActivity.ActivityType)
                    {
                        case DirectDebitRunActivityType.UnDefined:
                            iXMargin += 51;
                            strDirectDebitRunActivity = NullDefault.StringDefault;
                            break;
                        case DirectDebitRunActivityType.AchCreate:
                            {
                                // Activities are labelled in collection order: the first AchCreate
                                // becomes "Create ACH File" and every later one "ReCreate ACH
                                // File".
                                if (bIsHit)
                                {
                                    iXMargin -= 55;
                                    strDirectDebitRunActivity = "ReCreate ACH File";
                                }
                                else
                                {
                                    iXMargin -= 38;
                                    strDirectDebitRunActivity = "Create ACH File";
                                    bIsHit = true;
                                }
                                break;
                            }
                        case DirectDebitRunActivityType.ReRun:
                            iXMargin -= 75;
                            strDirectDebitRunActivity = "Run Direct Debit Again";
                            break;
                        case DirectDebitRunActivityType.DirectDebitBills:
                            iXMargin -= 41;
                            strDirectDebitRunActivity = "Direct Debit Bills";
                            break;
                        case DirectDebitRunActivityType.Initialize:
                            iXMargin += 5;
                            strDirectDebitRunActivity = "Initialize";
                            break;
                    }
                    long lElapsedTicks = 0;
                    UpdateTotalDirectDebitRunTime(objActivity.StartDateTime, objActivity.StopDateTime, out lElapsedTicks);
                    // Activities with zero or negative elapsed time, and Complete activities, are
                    // neither drawn nor added to the total run time.
                    if (result.IsSuccess && lElapsedTicks > 0 && objActivity.ActivityType != DirectDebitRunActivityType.Complete)
                    {
                        p_objDynamicGUI.SetParent("gaDirectDebitRunAct");
                        // Each activity gets its own text template, whose "{0}{1}{2}" slots hold
                        // the label, the separator and the time value added next.
                        result += p_objDynamicGUI.AddTextTemplate("ttDirectDebitRunActivity" + Converter.CastToString(iCount), "{0}{1}{2}", 580, true);
                        if (result.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttDirectDebitRunActivity" + Converter.CastToString(iCount));
                        }
                        result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivity" + Converter.CastToString(iCount) + "Label", strDirectDebitRunActivity, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, "Time taken to " + strDirectDebitRunActivity, true);
                        if (result.IsSuccess)
                        {	// Create the line seperator
                            // The separator label carries the per-type iXMargin worked out in the
                            // switch above.
                            result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivitySpace" + Converter.CastToString(iCount), NullDefault.StringDefault, NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Right, false, iXMargin, NullDefault.StringDefault);
                            string strElapsedTime = GetDirectDebitRunActivityTime(objActivity.StartDateTime, objActivity.StopDateTime);

							// The bills-per-minute figure is attached by matching the label text.
							// Changing the "Direct Debit Bills" text in the switch above removes
							// it.
							if(strDirectDebitRunActivity.Equals("Direct Debit Bills"))
							{
                                // The rate uses the run's total NumberOfBills against this one
                                // activity's duration.
                                strElapsedTime = strElapsedTime + " ( " + GetBillsAverageBillsPerMinute(p_objDirectDebitRun.NumberOfBills, objActivity.StartDateTime, objActivity.StopDateTime) + " BPM  )";
                            }
                            result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivity" + Converter.CastToString(iCount) + "Value", "<b>Time Taken</b>:  " + strElapsedTime, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.HorizontalCenter, false, 0, "Time taken to " + strDirectDebitRunActivity, true);
                        }
                        if (result.IsSuccess)
                        {
                            // Only drawn activities contribute, so the total equals the sum of the
                            // times shown above it.
                            lDirectDebitRunActivityTotalTime += lElapsedTicks;
                        }							
						// Resetting the parent keeps the next activity's template from being
						// nested inside this one.
						p_objDynamicGUI.SetToDefaultParent();
                    }
                }
                // The total line is added when any activity was loaded, even if none was drawn; in
                // that case it shows a zero run time.
                if (result.IsSuccess && iCount > 0)
                {
                    result += RenderTotalRunTimeAndACHAmount(p_objDynamicGUI, p_objDirectDebitRun, lDirectDebitRunActivityTotalTime);
                }
            }
            else
            {
                // This branch also runs when the collection could not be created, adding
                // FAILEDLoad to the NULLComponent result.
                result += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "Unable to load DirectDebitRunActivities in RenderDirectDebitRunActivities().");
            }
            return result;
        }

        /// <summary>
        /// This routine renders the section which consist of all DDRuns activities, 
        /// Status of the various DDRuns.
        /// It has section for Status such as Running, Halting, etc.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderDirectDebitRunActivitiesSection(IDirectDebitRun p_objDirectDebitRun, DirectDebitRunTaskCondition p_stDirectDebitRunTaskCondition)
        {
            Result result = Result.Success;
            
			GroupArea gaDirectDebitRunActivityStatus = FindControl(m_DIRECTDEBITRUNACTIVITYSTATUSGroupArea) as GroupArea;
            if (gaDirectDebitRunActivityStatus != null)
            {
                // The group area is emptied first, so repeated renders do not add controls whose
                // IDs already exist.
                gaDirectDebitRunActivityStatus.Controls.Clear();
                DynamicGUI objDynamicGUI = new DynamicGUI(gaDirectDebitRunActivityStatus);
                objDynamicGUI.SetToDefaultParent();
                
				bool bIsDirectDebitRunSchedule=false;
                DateTime dtCurrDateTime;
                DateTime dtDDRunRequestDateTime = ServerApplication.GetDateNow();
                // Formatting with "G" and parsing back drops the sub-second part of the current
                // time, so the comparison below works at whole-second precision. The parse uses
                // the current culture, the same one that produced the text.
                dtCurrDateTime = Convert.ToDateTime(dtDDRunRequestDateTime.ToString("G"));
                // Compare Direct DebitRun starting Time
                if (DateTime.Compare(p_objDirectDebitRun.Schedule.TimeSchedule.StartingDate, dtCurrDateTime) > 0 )
                {
                    // This is set only when the schedule start is strictly later than the
                    // truncated current time. A start equal to it counts as already started.
                    bIsDirectDebitRunSchedule = true;
                }
                string strDisplayMessage = NullDefault.StringDefault;
                GroupArea objGArea = new GroupArea();
                objGArea.ID = "gaDirectDebitRunAct";
                objGArea.LayoutStyle = Welririx.UI.Web.Controls.GroupArea.AutoLayoutStyle.Vertical;
                objGArea.IndentAutoLayout = true;
                objGArea.FollowsBottomEdge = false;
                objGArea.Expands = true;
                objGArea.Style.Add("Top", "1px");
                result += objDynamicGUI.AddGroupArea(objGArea);
                objDynamicGUI.SetParent("gaDirectDebitRunAct");
                string strUser = NullDefault.StringDefault;	
                IEmployee objEmployee  = ServerApplication.NewComponent("Welririx.Resources.Employee" ,CurrentUser) as IEmployee;
                // RunBy is looked up as an employee ID. The employee's name is shown when found
                // and the raw RunBy value otherwise; a null RunBy shows no user.
                if (p_stDirectDebitRunTaskCondition.RunBy != null)
                {
                    objEmployee.EmployeeID  = p_stDirectDebitRunTaskCondition.RunBy;
                    //Load Full Name
                    result+=objEmployee.LoadByID();
                    if(objEmployee.IsLoaded)
                    {
                        strUser=objEmployee.Name;
                    }
                    else
                    {
                        strUser = p_stDirectDebitRunTaskCondition.RunBy ;
                    }
                }					
                // A start date later than the current second takes precedence over the task
                // status. A run scheduled in the future shows the scheduled text even when its
                // condition says RUNNING or COMPLETE, and an ACTIVE status shows the same text.
                if (bIsDirectDebitRunSchedule || p_stDirectDebitRunTaskCondition.Status.ToUpper().Equals (Converter.CastToString (eDirectDebitRunTaskStatus.ACTIVE)))
                {
                    // A run without a schedule start date shows its actual start; otherwise the
                    // scheduled start is shown.
                    if (p_objDirectDebitRun.Schedule.TimeSchedule.StartingDate==NullDefault.DateTimeDefault)
                    {
                        strDisplayMessage = "Started on " + p_objDirectDebitRun.StartDateTime.ToShortDateString() + " at " + p_objDirectDebitRun.StartDateTime.ToString("hh:mm tt");
                        if (!strUser.Equals(NullDefault.StringDefault))
                        {
                            strDisplayMessage = strDisplayMessage + " by " + strUser;
                        }
                    }
                    else
                    {
                        strDisplayMessage = "Scheduled on " + p_objDirectDebitRun.Schedule.TimeSchedule.StartingDate.ToShortDateString() +  " at " + p_objDirectDebitRun.Schedule.TimeSchedule.StartingDate.ToString("hh:mm tt");
                        if (!strUser.Equals(NullDefault.StringDefault))
                        {
                            strDisplayMessage = strDisplayMessage + " by " + strUser;
                        }
                    }
                    result += objDynamicGUI.AddTextTemplate("ttScheduled", "{0}", m_iHEIGHT, true);
                    if (result.IsSuccess)
                    {
                        objDynamicGUI.SetParent("ttScheduled");
                        result += objDynamicGUI.AddLabel("lblScheduled", strDisplayMessage, NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Left, false, NullDefault.IntDefault, strDisplayMessage, true);
                    }
                    // Disable Generate Button
                    if (result.IsSuccess)
                    {
                        // Generate stays disabled while a run is scheduled or active.
                        result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARGENERATEButton, true)); 
                    }
                }
                else if (p_stDirectDebitRunTaskCondition.Status.ToUpper().Equals (Converter.CastToString(eDirectDebitRunTaskStatus.HALTING)))
                {
                    strDisplayMessage = "Halted.  ";
                    strDisplayMessage = strDisplayMessage + "Started on " + p_objDirectDebitRun.StartDateTime.ToShortDateString() + " at " + p_objDirectDebitRun.StartDateTime.ToString("hh:mm tt");
                    if (!strUser.Equals(NullDefault.StringDefault))
                    {
                        strDisplayMessage = strDisplayMessage + " by " + strUser;
                    }
                    result += objDynamicGUI.AddTextTemplate("ttHalted", "{0}", 550, true);
                    if (result.IsSuccess)
                    {
                        objDynamicGUI.SetParent("ttHalted");
                        result += objDynamicGUI.AddLabel("lblHalted", strDisplayMessage, NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Left, false, NullDefault.IntDefault, strDisplayMessage, true);
                    }
                    // Enable Generate Button
                    if (result.IsSuccess)
                    {
                        // A halted run can be generated again but can no longer be cancelled.
                        result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARGENERATEButton, false));
                        result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, true)); 
                    }
                }
                else if (p_stDirectDebitRunTaskCondition.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.RUNNING)) || p_stDirectDebitRunTaskCondition.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.CREATEACH)))
                {
                    strDisplayMessage = "Running.  ";
                    strDisplayMessage = strDisplayMessage + "Started on " + p_objDirectDebitRun.StartDateTime.ToShortDateString() + " at " + p_objDirectDebitRun.StartDateTime.ToString("hh:mm tt");
                    if (!strUser.Equals(NullDefault.StringDefault))
                    {
                        strDisplayMessage = strDisplayMessage + " Run by " + strUser;
                    }
                    result += objDynamicGUI.AddTextTemplate("ttRunning", "{0}", 400, true);
                    if (result.IsSuccess)
                    {
                        objDynamicGUI.SetParent("ttRunning");
                        result += objDynamicGUI.AddLabel("lblRunning", strDisplayMessage, NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Left, false, NullDefault.IntDefault, strDisplayMessage, true);
                    }
                }
                else if (p_stDirectDebitRunTaskCondition.Status.ToUpper().Equals (Converter.CastToString( eDirectDebitRunTaskStatus.COMPLETE)))
                {
                    strDisplayMessage = "Started on " + p_objDirectDebitRun.StartDateTime.ToShortDateString() + " at " + p_objDirectDebitRun.StartDateTime.ToString("hh:mm tt");
                    if (!strUser.Equals(NullDefault.StringDefault))
                    {
                        strDisplayMessage = strDisplayMessage + " by " + strUser;
                    }
                    result += objDynamicGUI.AddTextTemplate("ttScheduled", "{0}", m_iHEIGHT, true);
                    if (result.IsSuccess)
                    {
                        objDynamicGUI.SetParent("ttScheduled");
                        result += objDynamicGUI.AddLabel("lblScheduled", strDisplayMessage, NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Left, false, NullDefault.IntDefault, strDisplayMessage, true);
                    }
                    // Completed runs enable the rerun inputs again after RenderStatusTab disabled
                    // them.
                    string[] arrControls = { m_RERUNCheckBox, m_RECREATEACHFILECheckBox, m_PROCESSINGMETHODRADIO };
                    result += EnableDirectDebitRunActivityParameters(arrControls, true);	
                }
                // The activity list is drawn for every status, including statuses that match no
                // branch above.
                result += RenderDirectDebitRunActivities(objDynamicGUI, p_objDirectDebitRun);
            }
            else
            {
                result += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Found null Control DirectDebitRunActivityStatus(GroupArea) in RenderDirectDebitRunActivitiesSection().");
            }
            return result;
        }

        /// <summary>
        /// This routine is responsible for rendering the STATUS tab
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderStatusTab(params object[] p_objKeys)
        {
			Result result = Result.Success;
			SaveStateValue(m_SVCURRENTTAB, m_STATUSTabPage);
			DataTable userException;
			IBatchProcessingLogCollection systemException;
			if (p_objKeys.Length > 0)
			{
				result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERSTATUSPage);
			}
			else
			{
				result += FillTab(m_DIRECTDEBITRUNTabPane, m_STATUSTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERSTATUSPage);
			}
            if (result.IsSuccess)
            {
                EditBox objEditBox = FindControl(m_BILLTYPEEditBox) as EditBox;
                if (objEditBox != null)
                {
                    int iPosition;
                    string strEditBoxID;
                    // The decorator prefix is the part of the bill type edit box's client ID that
                    // comes before its own name. For a client ID of "tabStatus_ebBillType" it is
                    // "tabStatus_". A position of 0 (name at the start) or -1 (not found) saves
                    // nothing.
                    iPosition = objEditBox.ClientID.IndexOf(m_BILLTYPEEditBox);
                    if (iPosition > 0)
                    {
                        strEditBoxID = objEditBox.ClientID.Substring(0, iPosition);
                        SaveStateValue(m_SVDECORATORID, strEditBoxID);
                    }
                }
                IDirectDebitRun objDirectDebitRun = CompList.GetByID (m_DIRECTDEBITRUN) as IDirectDebitRun;
                if (objDirectDebitRun != null)
                {
                    // Activity and condition details are shown only for schedule keys greater than
                    // 1. Other runs show just the summary details below.
                    if (objDirectDebitRun.Schedule.ScheduleKey > 1)
                    {
						DirectDebitRunTaskCondition cond=objDirectDebitRun.Schedule.Task.GetCondition<DirectDebitRunTaskCondition>(objDirectDebitRun.DirectDebitRunKey);
                        if (result.IsSuccess)
                        {
							// While the task is running or creating the ACH file, Generate is
							// disabled, Cancel enabled and the progress control swapped in. In any
							// other state the two buttons are set the other way round.
							if (cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.RUNNING)) || cond.Status.ToUpper().Equals(Converter.CastToString(eDirectDebitRunTaskStatus.CREATEACH)))
                            {
                                result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARGENERATEButton, true));
                                result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, false));
                                result += SwapProgressStatistics();
                            }
                            else
                            {
                                result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARGENERATEButton, false));
                                result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_NAVBARCANCELButton, true));
                            }
                            // The rerun inputs are disabled in both branches. The activities
                            // section is rendered afterwards and, for a COMPLETE status, queues a
                            // command that enables the same three inputs again.
                            string[] arrControls = { m_RERUNCheckBox, m_RECREATEACHFILECheckBox , m_PROCESSINGMETHODRADIO };
                            result += EnableDirectDebitRunActivityParameters(arrControls, false);
                            // Both extract date boxes receive the same ExtractThroughDate. They
                            // keep their loaded text when the date equals
                            // NullDefault.DateTimeDefault.
                            if (!objDirectDebitRun.ExtractThroughDate.Equals(NullDefault.DateTimeDefault))
                            {
                                EditBox ebFrom = FindControl(GetDecoratedName("srExtractDateFrom")) as EditBox;
                                if (ebFrom != null)
                                {
                                    ebFrom.Text = Converter.CastToString(objDirectDebitRun.ExtractThroughDate);
                                }
                                EditBox ebTo = FindControl(GetDecoratedName("srExtractDateTo")) as EditBox;
                                if (ebTo != null)
                                {
                                    ebTo.Text = Converter.CastToString(objDirectDebitRun.ExtractThroughDate);
                                }
                            }
                        }
                        if (result.IsSuccess)
                        {
                            result += RenderDirectDebitRunActivitiesSection(objDirectDebitRun, cond);
                        }
                    }

                    // Display Other DirectDebitRun Details
                    if (result.IsSuccess)
                    {
                        result += DisplayDirectDebitRunDetails(objDirectDebitRun);
                    }
                    userException = GetStateValue (m_SVUSEREXCEPTION) as DataTable;
                    systemException = GetStateValue (m_SVSYSTEMEXCEPTION) as IBatchProcessingLogCollection;
                    // The exception group is hidden only when both cached lists are empty, and a
                    // missing user exception table counts as empty. The values come from state,
                    // saved by InitialLoad or DisplayDirectDebitRunInformation.
                    if (systemException.Count == 0 && (userException == null || userException.Rows.Count == 0))
                    {
                        GroupArea gaException = FindControl ("gaDirectDebitRunException") as GroupArea;
						if (gaException != null)
                        {
                            gaException.Visible = false;
                        }
                    }
                }
                else
                {
                    result += new Result (this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Null object DirectDebitRun in CompList in RenderStatusTab().");
                }				
            }
            return result;
        }

        /// <summary>
        /// This routine is used to display the total run time for the Run. Along with Amount and DDRun time.
        /// </summary>
        /// <param name="p_objDynamicGUI"></param>
        /// <param name="p_objDirectDebitRun"></param>
        /// <param name="p_lDirectDebitRunActivityTotalTime"></param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderTotalRunTimeAndACHAmount(DynamicGUI p_objDynamicGUI, IDirectDebitRun p_objDirectDebitRun, long p_lDirectDebitRunActivityTotalTime)
        {
            Result result = Result.Success;
            // The total ticks of the drawn activities become a TimeSpan, formatted like the
            // individual times.
            TimeSpan dtTime = new TimeSpan(p_lDirectDebitRunActivityTotalTime);
            // Print out formatted time
            string strElapsedTime = GetFormattedTime(dtTime);
						
            p_objDynamicGUI.SetToDefaultParent();
            p_objDynamicGUI.SetParent("gaDirectDebitRunAct");
            result += p_objDynamicGUI.AddTextTemplate("ttDirectDebitRunActivityTimeTaken", "{0}{1}{2}", 580, false);
            if (result.IsSuccess)
            {
                p_objDynamicGUI.SetParent("ttDirectDebitRunActivityTimeTaken");
                // The first two labels are empty spacers, the second with a 248 margin, so the
                // total lines up under the activity time values.
                result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivityTimeTaken1", "", NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Left, false, 0, " ", false);
                result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivityTimeTaken2", "", NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Right, false, 248, "");
                result += p_objDynamicGUI.AddLabel("lblDirectDebitRunActivityTimeTaken3", "<B>Total Run Time: </B>" + strElapsedTime, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.HorizontalCenter, false, 0, "Total Run Time from all stages of direct debit", true);
            }
            // The parent is left on the activity group area for any controls added later.
            p_objDynamicGUI.SetParent("gaDirectDebitRunAct");
            return result;
        }

        /// <summary>
        /// This routine is used to swap the progess of screen to show that the process is underway
        /// </summary>
        private Result SwapProgressStatistics()
        {
            Result result = Result.Success;
            if (result.IsSuccess)
            {
                string[] arrControls = { m_RERUNCheckBox, m_RECREATEACHFILECheckBox, m_PROCESSINGMETHODRADIO };
                result += EnableDirectDebitRunActivityParameters(arrControls, false);
            }
            // The swap needs the decorator prefix saved by RenderStatusTab. Without it the inputs
            // are still disabled, but the progress view is not swapped and no error is returned.
            if (result.IsSuccess && GetStateValue(m_SVDECORATORID) != null)
            {
                // The target ID is the prefix followed by m_PROGRESSUserControlContainer, for
                // example "tabStatus_uccDirectDebitRunProgress".
                result += SwapView(Converter.CastToString( GetStateValue(m_SVDECORATORID)) + m_PROGRESSUserControlContainer, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPROGRESSPage);
                if (!result.IsSuccess)
                {
                    result += new Result(this, AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, "Unable to swap Progress Control's Page in SwapProgressStatistics().");
                }
            }
            return result;
        }
		
        /// <summary>
        /// This routine renders the Failed Bills tab with all Bill details that were not direct debited.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderBillsTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            SaveStateValue(m_SVCURRENTTAB, m_BILLSTabPage);
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERBILLSPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_BILLSTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERBILLSPage);
            }
            if (result.IsSuccess)
            {
                result += LoadBillsDetail();
            }
            return result;
        }

        /// <summary>
        /// This routine renders the Prenote Banks tab with the account lists that have been prenoted.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderPrenoteBanksTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            SaveStateValue(m_SVCURRENTTAB, m_PRENOTEBANKSTabPage);
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" +  m_DIRECTDEBITRUNINFOVIEWERPRENOTEBANKSPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_PRENOTEBANKSTabPage, PagePath + "/" +  m_DIRECTDEBITRUNINFOVIEWERPRENOTEBANKSPage);
            }
            if (result.IsSuccess)
            {
                result += LoadPrenoteBanks();
            }
            return result;
        }

        /// <summary>
        /// This routine renders the Exceptions tab with all the exceptions generated by the service
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderExceptionsTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            // Save tab state
            SaveStateValue (m_SVCURRENTTAB, m_EXCEPTIONSTabPage);	
            // Render Tab page
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" +  m_DIRECTDEBITRUNINFOVIEWEREXCEPTIONSPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_EXCEPTIONSTabPage, PagePath + "/" +  m_DIRECTDEBITRUNINFOVIEWEREXCEPTIONSPage);
            }
            if (result.IsSuccess)
            {
                result += LoadExceptions();
            }
            return result;
        }

        /// <summary>
        /// This routine renders the Comments tab where the operator can insert comments.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderCommentsTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            SaveStateValue (m_SVCURRENTTAB, m_COMMENTSTabPage);
            // Render Page
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERCOMMENTSPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_COMMENTSTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERCOMMENTSPage);
            }
            return result;
        }

        /// <summary>
        /// This routine loads the payments of the payment batches of the run
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result LoadPayments()
        {
            Result result = Result.Success;
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            IPaymentCollection objPaymentCollection = CompList.GetByID(m_PAYMENTCOLLECTION) as IPaymentCollection;
            if (objDirectDebitRun != null && objPaymentCollection != null)
            {
                // Clear the previously filled payments.
                result += objPaymentCollection.Clear();
                // The shared payment collection was cleared above, so payments of a previously
                // viewed run do not remain when this run has none.
                IPaymentBatchCollection objPaymentBatchCollection = NewComponent(m_PAYMENTBATCHESMoniker, CurrentUser) as IPaymentBatchCollection;
                if (objPaymentBatchCollection != null)
                {
                    objPaymentBatchCollection.DirectDebitRun = objDirectDebitRun.DirectDebitRunKey ;
                    result += objPaymentBatchCollection.Load();
                    // Construct collection of payments.			
                    if (result.IsSuccess)
                    {
                        try
                        {
                            // These are the keys of all payment batches of this run. Payments are
                            // then loaded where Payment.PaymentBatch equals any key in the list.
                            ArrayList objBatchCollection = new ArrayList ();
                            foreach (IPaymentBatch objPaymentBatch in objPaymentBatchCollection)
                            {
                                objBatchCollection.Add(objPaymentBatch.BatchKey);	
                            }
                            // Query
                            DBOperativeCollection op = new DBOperativeCollection();
							// The query runs only when the key count exceeds
							// NullDefault.IntDefault; otherwise the cleared collection stays
							// empty.
							if (objBatchCollection.Count > NullDefault.IntDefault)
							{
                            op.Add (new IDOperativeByCommonID (objPaymentBatchCollection.TablesProductFamily, "Payment.PaymentBatch", ComparisonOperator.Equals, objBatchCollection));
							// Load the data
							if (result.IsSuccess)
							{
								result += objPaymentCollection.Load(op);			
							}
							} 
                        }
                        catch (Exception x)
                        {
                            // Exceptions while building or running the query become FAILEDGeneric
                            // results.
                            result += new Result(this,AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, x.Message + " in LoadPaymentBatches().");
                        }
                    }
                    else
                    {
                        result += new Result(this,AppletResultCodes.FAILEDLoad, ResultSeverity.Error,"Unable to load PaymentBatches in LoadPaymentBatches().");
                    }
                }
                else
                {
                    result += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Unable to create object of PaymentBatchCollection in LoadPaymentBatches().");
                }
            }
            else
            {
                result += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Null object DirectDebitRun in CompList in LoadPaymentBatches().");
            }
            return result;
        }

        /// <summary>
        /// This routine loads the payment batch information
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result LoadPaymentBatches()
        {
            Result result = Result.Success;
            
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            if (objDirectDebitRun != null)
            {
                IPaymentBatchCollection objPaymentBatchCollection = NewComponent(m_PAYMENTBATCHESMoniker, CurrentUser) as IPaymentBatchCollection;
                if (objPaymentBatchCollection != null)
                {
                    objPaymentBatchCollection.DirectDebitRun = objDirectDebitRun.DirectDebitRunKey;
                    result += objPaymentBatchCollection.Load();
                    if (result.IsSuccess)
                    {
                        try
                        {
                            DataTable objTable = new DataTable();
                            // Column names must match the grid's column IDs, and the row arrays
                            // below must list their values in the same order as these columns.
                            objTable.Columns.Add(new DataColumn("gcExtractDate", typeof(DateTime)));
                            objTable.Columns.Add(new DataColumn("gcPaymentBatchKey", typeof(int)));
                            objTable.Columns.Add(new DataColumn("gcPaymentBatchNo", typeof(string)));
                            objTable.Columns.Add(new DataColumn("gcBatchAmount", typeof(decimal)));
                            objTable.Columns.Add(new DataColumn("gcNoOfPaymentBatch", typeof(int)));
							objTable.Columns.Add(new DataColumn("gcPosted",typeof(string)));
                            foreach (IPaymentBatch objBatch in objPaymentBatchCollection)
                            {
                                // Rows.Add maps the array by position: extract date, batch key,
                                // number, amount, count and post status.
                                objTable.Rows. Add (new object[6] {objBatch.FromDateTime, 
                                                                   objBatch.BatchKey, 
                                                                   objBatch.Number, 
                                                                   objBatch.BatchAmount, 
                                                                   objBatch.BatchCount, 
                                                                   Converter.CastToString (objBatch.PostStatus)});
                            }
                            result += BindGridToDataTable(m_PAYMENTBATCHESGrid, ref objTable);
                        }
                        catch (Exception x)
                        {
                            result += new Result(this, AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, x.Message + " in LoadPaymentBatches().");
                        }
                    }
                    else
                    {
                        result += new Result(this,AppletResultCodes.FAILEDLoad, ResultSeverity.Error,"Unable to load PaymentBatches in LoadPaymentBatches().");
                    }
                }
                else
                {
                    result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Unable to create object of PaymentBatchCollection in LoadPaymentBatches().");
                }
            }
            else
            {
                result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object DirectDebitRun in CompList in LoadPaymentBatches().");
            }
            return result;
        }

        /// <summary>
        /// This routine renders the payment batches tab containing the payment batches directly debited.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderPaymentBatchesTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            // Store current tab name
            SaveStateValue(m_SVCURRENTTAB, m_PAYMENTBATCHESTabPage);
            // Load required tab page
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPAYMENTBATCHESPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_PAYMENTBATCHESTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPAYMENTBATCHESPage);
            }
            if (result.IsSuccess)
            {
                result += LoadPaymentBatches();
            }
            return result;
		}

        /// <summary>
        /// This routine renders the payments tab containing the payment directly debited.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result RenderPaymentTab(params object[] p_objKeys)
        {
            Result result = Result.Success;
            // Store current tab name
            SaveStateValue(m_SVCURRENTTAB, m_PAYMENTTabPage);
            // Load required tab page
            if (p_objKeys.Length > 0)
            {
                result += FillTab(VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPAYMENTPage);
            }
            else
            {
                result += FillTab(m_DIRECTDEBITRUNTabPane, m_PAYMENTTabPage, PagePath + "/" + m_DIRECTDEBITRUNINFOVIEWERPAYMENTPage);
            }
            if (result.IsSuccess)
            {
                result += LoadPayments();
            }
            return result;
        }
        #endregion
        
        #region TAB PANE SECTION

        #region Bills TabPage Section
        /// <summary>
        /// This routine loads the Bill information.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result LoadBillsDetail()
        {
            Result result = Result.Success;
            
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            IBillCollection objBillCollection = CompList.GetByID(m_BILLCOLLECTION) as IBillCollection;
            if (objDirectDebitRun != null && objBillCollection != null)
            {
                // The bill collection from CompList is reused for every load and filtered by the
                // run key.
                objBillCollection.DirectDebitRun = objDirectDebitRun.DirectDebitRunKey;
                // Bills are ordered by account, then bill type, then bill key.
                result += objBillCollection.SetOrderBy("Account", OrderByDirection.Ascending, "BillType", OrderByDirection.Ascending, "BillKey", OrderByDirection.Ascending);
                result += objBillCollection.Load(); 
            }
            else
            {
                result += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Null object DirectDebitRun in CompList in LoadBillsDetail().");
            }
            return result;	

        }
        #endregion

        #region Prenote Banks TabPage Section
        /// <summary>
        /// This routine displays the Direct Debit bank accounts that were marked as prenoted.
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result LoadPrenoteBanks()
        {
            Result result = Result.Success;
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            if (objDirectDebitRun != null)
            {	
                IIdentityBankingCollection objIdentityBankingCollection = NewComponent(m_IDENTITYBANKINGCOLLECTIONMoniker, CurrentUser) as IIdentityBankingCollection;
                if (objIdentityBankingCollection != null)
                {
                    result += objIdentityBankingCollection.LoadDirectDebitPrenoteAccounts(objDirectDebitRun.DirectDebitRunKey);
                    if (result.IsSuccess)
                    {
                        DataTable objTable = new DataTable();
                        objTable.Columns.Add(new DataColumn("gcIdentityBankingKey", typeof(int)));
                        objTable.Columns.Add(new DataColumn("gcIdentity", typeof(string)));
                        objTable.Columns.Add(new DataColumn("gcBankName", typeof(string)));
                        objTable.Columns.Add(new DataColumn("gcBankBranch", typeof(string)));
                        objTable.Columns.Add(new DataColumn("gcBankAccountName", typeof(string)));
                        objTable.Columns.Add(new DataColumn("gcBankAccountNo", typeof(string)));
                        try
                        {
                            foreach (IIdentityBanking objIdentityBanking in objIdentityBankingCollection)
                            {
                                // Values are mapped by column position; the identity column holds
                                // the first and last name joined by a space.
                                objTable.Rows.Add(new object[6]{objIdentityBanking.IdentityBankingKey, 
                                                           objIdentityBanking.Identity.FirstName + " " + objIdentityBanking.Identity.LastName, 
                                                           objIdentityBanking.Bank, 
                                                           objIdentityBanking.BankBranch,
                                                           objIdentityBanking.NameOnAccount,
                                                           objIdentityBanking.BankAccountNumber});
                            }
                            result += BindGridToDataTable(m_PRENOTEBANKSGrid, ref objTable);
                        }
                        catch (Exception x)
                        {
                            result += new Result(this,AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, x.Message + " in LoadPrenoteBanks().");
                        }
                    }
                    else
                    {
                        result += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "Unable to load Prenoted Banks Detail in LoadPrenoteBanks().");
                    }
                }
                else
                {
                    result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Unable to create object of IdentityBanking in LoadPrenoteBanks().");
                }
                
            }
            else
            {
                result += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Null object DirectDebitRun in CompList in LoadPrenoteBanks().");
            }
            return result;
        }
        #endregion

        #region Exceptions TabPage Section
        /// <summary>
        /// This routine displays the exceptions created by the service in the Exception tabpage
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>.
        /// <example> Refer testcases </example>
        private Result LoadExceptions()
        {
            Result result = Result.Success;
            IDirectDebitRun objDirectDebitRun = CompList.GetByID(m_DIRECTDEBITRUN) as IDirectDebitRun;
            DataTable objDUExceptions =  GetStateValue(m_SVUSEREXCEPTION) as DataTable;
            IBatchProcessingLogCollection objSysteExceptions = GetStateValue(m_SVSYSTEMEXCEPTION) as IBatchProcessingLogCollection;
            if (objDirectDebitRun != null)
            {
                // The cached user exceptions from state are preferred. Only when none are cached
                // is the table loaded from the run, and that fresh table is not saved.
                if (objDUExceptions != null)
                {
                    result += BindGrid(m_EXCEPTIONSGrid , objDUExceptions);			
                }
                else
                {
                    result += BindGrid(m_EXCEPTIONSGrid , objDirectDebitRun.LoadUserExceptions());	
                }
                // Passing false enables the Continue button.
                result += DisableNavigationButton(m_NAVBAR_ControlId, m_NAVBARContinue_ControlId, false);
                if (result.IsSuccess)
                {
					FreeFormPager pager=BillingCommon.ProcessLog.GetSystemExceptions(objDirectDebitRun.DirectDebitRunKey,UserExceptionProcessType.CreateDirectDebitRun);
					// The handler is attached before binding, so sorting a page of the system
					// exception grid sets the pager's ORDER BY.
					pager.BeforePage+=new EventHandler<PagerEventArgs>(OnBeforeSystemExceptionGridPage);
                    result+=BindGrid(m_SYSYTEMEXCEPTIONGRID,pager);
                }
            }
            else
            {
                result += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,"Null object DirectDebitRun in CompList in LoadExceptions().");
            }
            return result;
        }

		/// <summary>
		/// This routine handles sorting in SystemExceptionGrid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <example> Refer testcases </example>
		public void OnBeforeSystemExceptionGridPage(object sender, PagerEventArgs e)
		{
			Result result = Result.Success;
			try
			{
				// The grid state supplies the column IDs that the requested sort field is checked
				// against.
				GridState grid=GetControlValContaining<GridState>(m_SYSYTEMEXCEPTIONGRID);
				FreeFormPager pager=sender as FreeFormPager;
				// **If ordering is done then
				if (pager != null && pager.CurrentSort != null  && pager.CurrentSort.Length>0)
				{
					// Only the first sort field and its direction are applied.
					string strRequestedOrder=pager.CurrentSort[0].Field;
					// apply the order to the actual data being displayed on pager (grid) OrderBy property
					foreach (GridColumn column in grid.Columns)
					{
						// The ORDER BY clause is built only from a grid column ID equal to the
						// requested field. A field with no matching column leaves the pager's
						// order unchanged.
						if (strRequestedOrder == column.ID)
						{
							if (pager.CurrentSort[0].Direction == OrderByDirection.Ascending)
							{
								pager.OrderBy = String.Format(_SortAsc, column.ID);
								break;
							}
							else
							{
								pager.OrderBy = String.Format(_SortDesc, column.ID);
								break;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure is wrapped in a Result with code -1 and rethrown as ResultException,
				// since this handler has no result to return.
				result=new Result (-1,ResultSeverity.Error,ex);
			}
			if(!result.IsSuccess)
			{
				throw new ResultException(result);
			}
		}

        #endregion
        #endregion

        /// <summary>
        /// This routine is used to Audit the activity.
        /// </summary>
        /// <param name="p_iScheduleKey"></param>
        /// <param name="p_sStatus"></param>
        /// <param name="p_sNote"></param>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result AddTaskLog(int p_iScheduleKey, string p_sStatus, string p_sNote)
        {
            Result result = Result.Success;
            // A new TaskLog component is created for each entry.
            ITaskLog objTaskLog = NewComponent(m_TASKLOGMoniker, CurrentUser) as ITaskLog;
            if (objTaskLog != null)
            {
                result += objTaskLog.AddLog(p_iScheduleKey, p_sStatus, p_sNote);
            }
            else
            {
                result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Unable to Create object TaskLog in AddTaskLog()");
            }
            return result;
        }

        /// <summary>
        /// This is an internal routine, binds a DataTable to the selected grid object.
        /// </summary>
        /// <param name="p_sGridID">grid object to be bind to.</param>
        /// <param name="p_dtDataSource">table to bind </param>
        /// <returns>Success; Otherwise Failed.</returns>
        /// <example> Refer testcases </example>
        private Result BindGridToDataTable(string p_sGridID, ref DataTable p_dtDataSource)
        {
            Result result = Result.Success;

            // Bind the complete set of data to grid.
            Grid grid = FindControl(p_sGridID) as Grid;
            if (grid != null)
            {
                result += grid.AddData(p_dtDataSource);
            }
            else
            {
                // When no Grid control is found, the data is added to the GridState held as the
                // control's value. NOTFOUNDControl is returned only when both are missing.
                GridState gridContent = GetControlValueContaining(p_sGridID) as GridState ;
                if (gridContent != null)
                {
                    result += gridContent.AddData(p_dtDataSource);
                }
                else
                {
                    result += new Result(this,AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Found null Control " + p_sGridID + " in BindGridToDataTable().");	
                }
            }
            return result;
        }

        /// <summary>
        /// This routine displays the required message as pop-up or as css validate error msg.
        /// </summary>
        /// <param name="p_sMessageID">Message to be displayed.</param>
        /// <param name="p_sControlID">Name of the control to disply the message.</param>
        /// <returns>Success; Otherwise Failed.</returns>
        /// <example> Refer testcases </example>
        private Result DisplayMessage(string p_sMessageID, string p_sControlID)
        {
            Result result = Result.Success;
            string strMessage = NullDefault.StringDefault;
            // p_sMessageID is a resource key, and the localized text is what gets shown.
            result += ServerApplication.Strings.LoadLocalString(ref strMessage, this , p_sMessageID);
            if (result.IsSuccess)
            {
                // Open a message box.
                if (p_sControlID.Equals(NullDefault.StringDefault))
                {
                    // A p_sControlID equal to NullDefault.StringDefault shows a pop-up. Any other
                    // ID shows the text as a validation message on that control.
                    result += OpenMessageBox(strMessage, CmdShowMessageBox.MessageBoxType.Stop, "Direct Debit Run");
                }
                else
                {
                    result += Page.AddCommand(new CmdSetValidationMsg(p_sControlID, strMessage));
                }
                if (!result.IsSuccess)
                {
                    result += new Result(this,AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, "Display Message failed in DisplayMessage().");
                }
            }
            else
            {
                result += new Result(this, AppletResultCodes.FAILEDGeneric, ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");
            }
            return result;	
        }

        /// <summary>
        /// This is an internal routine, it is to disable the specified navigation button
        /// </summary>
        /// <param name="p_strNavbar"></param>
        /// <param name="p_strBtnName"></param>
        /// <param name="p_bDisable"></param>
        /// <returns>Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result DisableNavigationButton (string p_strNavbar, string p_strBtnName, bool p_bDisable)
        {
            Result result = Result.Success;
            result += Page.AddCommand(new CmdSetInternalButtonDisabled(p_strBtnName, p_bDisable));
            return result;
        }

        /// <summary>
        /// This routine is responsible for refreshing all the tabs for the selected directdebitrun
        /// </summary>
        /// <returns>(Object) Success; Otherwise Failed</returns>
        /// <example> Refer testcases </example>
        private Result DisplayDirectDebitRunInformation()
        {
            Result result = Result.Success;
            IDirectDebitRun objDirectDebitRun = CompList.GetByID (m_DIRECTDEBITRUN) as IDirectDebitRun;
            if (objDirectDebitRun != null)
            {
                // Exceptions are reloaded and cached before the current tab is rendered, so the
                // Status and Exceptions tabs read current data.
                DataTable userException = objDirectDebitRun.LoadUserExceptions ();
                IBatchProcessingLogCollection systemException = objDirectDebitRun.LoadSystemExceptions ();
                SaveStateValue (m_SVSYSTEMEXCEPTION, systemException);
                SaveStateValue (m_SVUSEREXCEPTION, userException);
                // The tab saved in state is re-rendered into the default tab pane. With no saved
                // tab, or an unknown one, nothing is rendered.
                switch (Converter.CastToString (GetStateValue (m_SVCURRENTTAB)))
                {
                    case m_STATUSTabPage:
                        result += RenderStatusTab();
                        break;
                    case m_PAYMENTBATCHESTabPage:
                        result += RenderPaymentBatchesTab();
                        break;
                    case m_BILLSTabPage:
                        result += RenderBillsTab();
                        break;
                    case m_PRENOTEBANKSTabPage:
                        result += RenderPrenoteBanksTab();
                        break;
                    case m_EXCEPTIONSTabPage:
                        result += RenderExceptionsTab();
                        break;
                    case m_COMMENTSTabPage:
                        result += RenderCommentsTab();
                        break;
					case m_LOGTabPage:
						result+=RenderLogTab();
						break;
					case m_PAYMENTTabPage:
                        result += RenderPaymentTab();
                        break;
                }
            }
			return result;
        }

		/// <summary>
		/// Binds the grid with  the loaded log data
		/// </summary>
		/// <param name="gridName"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private Result BindLogGrid (string gridName, object data)
		{
			Result result = Result.Success;
			Grid grid = FindControl (gridName) as Grid;
			if (grid != null)
			{
				result += grid.AddData (data);
			}
			else
			{
				result += new Result (this,AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Grid control not found in BindGrid().");
			}
			return result;
		}

        /// <summary>
        /// These are the codes carried by the Result objects this applet creates.
        /// </summary>
        public struct AppletResultCodes
        {
            public const long NULLComponent				= 1;
			public static long NOTFOUNDControl			= 0;
            public static long INVALIDDIRECTDEBITRUNKey = 2;
            public const long EXCEPTIONDIRECTDEBITRun	= 3;
            public const long FAILEDGeneric				= 4;
            public const long FAILEDLoad				= 5;
        }
		
		// Enumeration for direct debit run task status
		private enum eDirectDebitRunTaskStatus : int
		{
			/// <summary>
			/// Statuses are compared against the text form of these members, so renaming a member
			/// changes which stored statuses match it.
			/// </summary>
			RUNNING=0,
			CREATEACH=1,
			HALTING=2,
			ACTIVE=3,
			COMPLETE=4,
			ERROR=5
		}
	}
}
