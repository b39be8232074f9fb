/*
 * Drives a web page flow that creates a direct debit run for a chosen bill run, starts it as a
 * batch task, polls its progress and ends on a summary page. One IDirectDebitRun component is
 * created in SetDefaultValues and stored in CompList under the ID "DirectDebitRun"; every handler
 * fetches it again by that ID instead of holding a field. The state value "CurrentPage" records
 * which page is shown: InitView and RenderCreateDirectDebitRun set it to the create page, and
 * CalculateCompletedValues sets it to the summary page. InitialLoad branches on it, either loading
 * the schedule user control or filling the summary labels. Generate runs setup, validation and
 * save in that order, then swaps in the progress control. Each Refresh reloads the run, saves
 * elapsed and completion time to state, and picks the summary, error or progress display from the
 * schedule's last invocation status.
 */
using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.BatchProcessing;

using System.Web;

namespace Welririx.Billing
{
	/// <summary>
	/// Applet for the create-direct-debit-run pages; its public OnClick and On...Change methods are
	/// the page event handlers.
	/// </summary>
	public class CreateDirectDebitRunApplet : VisualApplet

	{
		/// <summary>
		/// Relative page path; PageUrl prefixes it with PagePath, and the same string is saved as
		/// the "CurrentPage" state value and compared in InitialLoad.
		/// </summary>
		private const string m_Page = @"/CreateDirectDebitRun.aspx";

		/// <summary>
		/// User control paths that SwapView loads into the schedule and progress containers named
		/// by m_UCCSCHEDULE and m_UCCSPROGRESS.
		/// </summary>
		private const string m_DIRECTDEBITRUNSCHEDULEUC = @"/DirectDebitRunSchedule.ascx";
		private const string m_DIRECTDEBITRUNPROCESSUC = @"/DirectDebitRunProgress.ascx";

		private const string m_SUMMARY_Page = @"/DirectDebitRunSummary.aspx";

		/// <summary>
		/// Moniker passed to NewComponent in SetDefaultValues to build the shared run component.
		/// </summary>
		private const string m_DIRECTDEBITRUNMoniker = "Welririx.Billing.DirectDebitRun";

		private const string m_BILLTYPEPOPUPAPPLET_Moniker = "Welririx.Billing.TransactionLookupBillTypePopupApplet";

		private const string m_INFOVIEWERAPPLET_Moniker = "Welririx.Billing.DirectDebitRunInfoviewerApplet";

		private const string m_BILLRUNNUMBERPOPUPApplet = "Welririx.Billing.BillRunNumberPopupApplet";



		/// <summary>
		/// Key under which the run component is stored in CompList; every handler retrieves it with
		/// GetByID using this key.
		/// </summary>
		private const string m_DIRECTDEBITRUN = "DirectDebitRun";
		/// <summary>
		/// Node name passed to GetBillingBatchManagerConfigInfo to select the configuration
		/// settings handed to CreateDirectDebitRun.
		/// </summary>
		private const string m_TASKNAME_XMLNode = "CreateDirectDebitRunInputs";

		/// <summary>
		/// State keys: ElapsedTime and CompletionTime are written on each refresh by
		/// CalculateElapsedTime and read back on the summary page; CurrentPage tracks the shown
		/// page; CleanUpStateSettings clears all three.
		/// </summary>
		private const string m_SVELAPSEDTIME = "ElapsedTime";
		private const string m_SVCOMPLETIONTIME = "CompletionTime";
		private const string m_SVCURRENTPAGE = "CurrentPage";

		private const string m_UCCSCHEDULE = @"uccDirectDebitSchedule";
		private const string m_UCCSPROGRESS = @"uccDirectDebitRunProgress";
		
		private const string m_BILLTYPE_ControlId = "ebBillType";
		private const string m_NAVBAR_ControlId = "NavBar";
		
		private const string m_NAVGENERATEButton = "btnGenerate";
		private const string m_NAVCANCELButton = "btnCancel";

		private const string m_PROCESSEDBILLSNO_ControlId = "lblProcessedBillsNo";
		private const string m_PERCENTPROGRESS_ControlId = "lblPercentageProgress";
		private const string m_TOTALBILLS_ControlId = "lblTotalBill";
		private const string m_TOTALACCOUNTS_ControlId = "lblTotalAccounts";
		private const string m_TOTALPRENOTEDACCOUNTS_ControlId = "lblTotalPrenotedAccounts";
		private const string m_PRENOTEDACCOUNTS_ControlId = "lblPrenotedAccounts";
		private const string m_ACCOUNTSPROCESSED_ControlId = "lblAccountsProcessed";
		private const string m_CREATEACHFILECheckBox = "chkGenerateFile";

		private const string m_BILLRUN_ControlId = "ebBillRun";
		private const string m_BILLINGCYCLE_ControlId = "ebBillingCycle";
		private const string m_EXTRACTDATE_ControlId = "ebExtractDate";
		private const string m_STARTDATETIME_ControlId = "ebDirectDebitRunStartDateTime";
		/// <summary>
		/// Radio list whose value 0 means instant processing; OnProcessingMethodChange and
		/// SaveDirectDebitRun both parse its value as an int.
		/// </summary>
		private const string m_PROCESSMETHOD_ControlID = "rbProcessingMethod";

		/// <summary>
		/// Hours and minutes from the most recent CalculateElapsedTime call; each refresh
		/// overwrites them.
		/// </summary>
		public double m_dHours = NullDefault.DoubleDefault;
		public double m_dMinutes = NullDefault.DoubleDefault;

		/// <summary>
		/// Codes attached to the Critical results this applet returns; NULLComponent is used
		/// whenever the run component cannot be found in CompList.
		/// </summary>
		private struct AppletResultCodes
		{
			public const long NULLComponent = 0;
			public const long NOTFOUNDControl = 1;
			public const long EXCEPTIONDirectDebitRun = 2;
            public const long NOTFOUNDData = 3;
            public static long UNABLEToReadResourceFile = 4;
            public static long FAILEDLoad = 5;
        }

		public CreateDirectDebitRunApplet() { }

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + m_Page;
			}
		}

		/// <summary>
		/// Runs the base defaults first and creates the run component only if they succeeded; if
		/// NewComponent does not yield an IDirectDebitRun, nothing is stored and a Critical result
		/// is added.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result += base.SetDefaultValues();

			if ( result.IsSuccess )
			{
				IDirectDebitRun objDirectDebitRun = NewComponent( m_DIRECTDEBITRUNMoniker, CurrentUser ) as IDirectDebitRun;

				if ( objDirectDebitRun != null )
				{
					CompList.Add( objDirectDebitRun, m_DIRECTDEBITRUN );
				}
				else
				{
					result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
						"Direct Debit Run component is null in SetDefaultValues()" );
				}
			}

			return result;
		}

		/// <summary>
		/// Clears this applet's three state values after the base cleanup, so a later use of the
		/// applet does not see an old page or old times.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			this.ClearStateValue( m_SVELAPSEDTIME );
			this.ClearStateValue( m_SVCURRENTPAGE );
			this.ClearStateValue( m_SVCOMPLETIONTIME );
		}
        /// <summary>
        /// Opens the bill run number popup only when the bill run control has a value, passing that
        /// value cast to an int; the popup's selection comes back through
        /// OnBillRunNumberPopupClosed.
        /// </summary>
        public Result OnClickBillRunNumberPopup()
        {
            Result result = Result.Success;

            object oBillRun = GetControlValueContaining(m_BILLRUN_ControlId);

            if (oBillRun != null)
            {
                int iBillRunKey = Converter.CastToInt(oBillRun);
                result += CallChildApplet(m_BILLRUNNUMBERPOPUPApplet, new EventDelegate(OnBillRunNumberPopupClosed), iBillRunKey);
            }
            return result;
        }

        /// <summary>
        /// Expects a GridState as the first argument and uses only the first selected row. The
        /// BillRun.BillRunKey cell is written to the control that raised the event
        /// (VContext.SourceID). The result is assigned rather than accumulated, so a row that is
        /// found returns SetControlValue's result; with no argument or no selection it returns
        /// Success.
        /// </summary>
        public Result OnBillRunNumberPopupClosed(params object[] p_SelectedBillRunInfo)
        {
            Result result = Result.Success;

            if (p_SelectedBillRunInfo != null && p_SelectedBillRunInfo.Length > 0)
            {
                GridState selectedRows = p_SelectedBillRunInfo[0] as GridState;

                if (selectedRows != null && selectedRows.SelectedRows.Count > 0)
                {
                    GridState.GridRow row = selectedRows.SelectedRows[0];
                    int iBillRunKey = Converter.CastToInt(row.Cells["BillRun.BillRunKey"].Value);
                    result = SetControlValue(this.VContext.SourceID, iBillRunKey);
                }
            }

            return result;
        }


        /// <summary>
        /// Shows the create page and records it as the current page only when SetViewPage
        /// succeeded, so InitialLoad then loads the schedule control.
        /// </summary>
        public override Result InitView()
		{
			Result result = Result.Success;

			result += SetViewPage( PageUrl );

			if ( result.IsSuccess )
			{
				this.SaveStateValue( m_SVCURRENTPAGE, m_Page );
			}

			return result;
		}
		/// <summary>
		/// After a successful base load, branches on the saved current page. The create page loads
		/// the schedule user control into its container, and a missing container gives a Critical
		/// result. The summary page copies saved times into its labels, and any other value does
		/// nothing more.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result += base.InitialLoad();

			if ( result.IsSuccess )
			{
				string sCurrentPage = Converter.CastToString( this.GetStateValue( m_SVCURRENTPAGE ) );

				if ( sCurrentPage.Equals( m_Page ) )
				{
					UserControlContainer uccSchedule = FindControl( m_UCCSCHEDULE ) as UserControlContainer;

					if ( uccSchedule != null )
					{
						result += SwapView( m_UCCSCHEDULE, this.PagePath + m_DIRECTDEBITRUNSCHEDULEUC );
					}
					else
					{
						result += new Result( this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Critical,
							"ucc Direct Debit Run Schedule not found in InitialLoad" );
					}
				}
				else if ( sCurrentPage.Equals( m_SUMMARY_Page ) )
				{
					result += SetDirectDebitRunCompletionTime();
				}
			}

			return result;
		}

		/// <summary>
		/// Passes the component's current bill type text to the bill type popup as its starting
		/// value; the chosen row is handled by OnBillTypePopupClose.
		/// </summary>
		public Result OnClickBillTypePopup()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( result.IsSuccess )
			{
				result += CallChildApplet( m_BILLTYPEPOPUPAPPLET_Moniker, new EventDelegate( OnBillTypePopupClose ), objDirectDebitRun.BillType.BillType );
			}

			return result;
		}
		/// <summary>
		/// Copies the BillType and BillTypeKey cells of the first selected row into the component's
		/// BillType and queues a focus command for the bill type box. If nothing was passed or no
		/// row is selected, nothing changes and the result is Success.
		/// </summary>
		public Result OnBillTypePopupClose( params object[] p_BillType )
		{
			Result result = Result.Success;

			if ( p_BillType != null && p_BillType.Length > 0 )
			{
				GridState selectedRows = p_BillType[ 0 ] as GridState;

				if ( selectedRows.SelectedRows.Count > 0 )
				{
					IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

					if ( objDirectDebitRun != null )
					{
						objDirectDebitRun.BillType.BillType = Converter.CastToString( selectedRows.SelectedRows[ 0 ].Cells.GetByInternalColumnID( "BillType" ).Value );
						objDirectDebitRun.BillType.BillTypeKey = Converter.CastToInt( selectedRows.SelectedRows[ 0 ].Cells.GetByInternalColumnID( "BillTypeKey" ).Value );

						result += Page.AddCommand( new CmdSetFocus( m_BILLTYPE_ControlId ) );
					}
					else
					{
						result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
							"Direct Debit Run component is null in OnBillTypePopupClose()" );
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Runs only if the page validators pass. On a successful, valid create it disables
		/// Generate, enables Cancel and swaps in the progress control. Once that swap succeeds, it
		/// disables the bill type, bill run, billing cycle, extract date, ACH file and start date
		/// inputs, so the launched run cannot be edited from the page.
		/// </summary>
		public Result OnClickGenerate()
		{
			Result result = Result.Success;

			if ( ValidatePageControls() )
			{
				bool bAreInputsValid = true;

				result += CreateDirectDebitRun( out bAreInputsValid );

				if ( result.IsSuccess )
				{
					if ( bAreInputsValid )
					{
						result += DisableNavigationButton( m_NAVBAR_ControlId, m_NAVGENERATEButton, true );
						result += DisableNavigationButton( m_NAVBAR_ControlId, m_NAVCANCELButton, false );

						result += SwapView( m_UCCSPROGRESS, this.PagePath + m_DIRECTDEBITRUNPROCESSUC );

						if ( result.IsSuccess )
						{
							result += DisableControlAttribute( m_BILLTYPE_ControlId, false );
							result += DisableControlAttribute( m_BILLRUN_ControlId, false );
							result += DisableControlAttribute( m_BILLINGCYCLE_ControlId, false );
							result += DisableControlAttribute( m_EXTRACTDATE_ControlId, false );
							result += DisableControlAttribute( m_CREATEACHFILECheckBox, false );
                            result += DisableControlAttribute(m_STARTDATETIME_ControlId, false);
						}
					}
				}

				//Re-enable generation when the inputs did not pass validation
				if (!bAreInputsValid)
				{
					// CreateDirectDebitRun reports false for a missing component and for setup or
					// save that did not end valid, so this also runs after failures and leaves
					// Cancel disabled.
					result += DisableNavigationButton(m_NAVBAR_ControlId, m_NAVGENERATEButton, false);
					result += DisableNavigationButton(m_NAVBAR_ControlId, m_NAVCANCELButton, true);
				}
			}
			return result;
		}

		/// <summary>
		/// Called to poll the run; each call reloads it from the store and updates the progress or
		/// summary display.
		/// </summary>
		public Result OnClickRefresh()
		{
			Result result = Result.Success;

			result += RefreshDirectDebitRun();

			return result;
		}

		/// <summary>
		/// Starts over for a new run by clearing the shared component and returning to the create
		/// page.
		/// </summary>
		public Result OnClickAddAnotherDirectDebitRun()
		{
			Result result = Result.Success;

			result += RenderCreateDirectDebitRun();

			return result;
		}

		/// <summary>
		/// Opens the info viewer for the current run's key with no close callback, so nothing on
		/// this page changes when it closes.
		/// </summary>
		public Result OnClickDirectDebitRunInfoviewer()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				result += CallChildApplet( m_INFOVIEWERAPPLET_Moniker, null, objDirectDebitRun.DirectDebitRunKey );
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in OnClickDirectDebitRunInfoviewer()." );
			}

			return result;
		}
        /// <summary>
        /// Radio value 0 (instant processing) disables the start date and time field and any other
        /// value enables it; int.Parse throws if the control value is not an integer string.
        /// </summary>
        public Result OnProcessingMethodChange()
        {
           Result result = Result.Success;
            if (int.Parse(base.GetControlValue(base.GetDecoratedName(m_PROCESSMETHOD_ControlID)).ToString()) == 0)
            {
                result += base.SetControlAttribute(base.GetDecoratedName(m_STARTDATETIME_ControlId), "Enabled", @"enabled", "False");
            }
            else
            {
                result += base.SetControlAttribute(base.GetDecoratedName(m_STARTDATETIME_ControlId), "Enabled", @"enabled", "True");
            }
            return result;    
        }
		#region Private Methods
		//-----------------------------------------------------
		// Private Method
		//		CreateDirectDebitRun
		//-----------------------------------------------------

		private Result CreateDirectDebitRun( out bool p_AreInputsValid )
		{
			// Setup runs first, and save runs only when setup succeeded and reported valid inputs.
			// The out flag takes the value from the last of these steps reached and is false when
			// the component is missing.
			Result result = Result.Success;

			bool bAreInputsValid = false;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				result += SetupDirectDebitRun( out bAreInputsValid );

				//--------------------------------------------------------
				// Validation
				//--------------------------------------------------------
				if ( result.IsSuccess )
				{
					if ( bAreInputsValid )
					{
						result += SaveDirectDebitRun( out bAreInputsValid );
					}
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in CreateDirectDebitRun()" );
			}

			p_AreInputsValid = bAreInputsValid;
			return result;
		}
		/// <summary>
		/// The flag starts false and can become true only through ValidateBillType;
		/// ValidateDirectDebitRun may then set it false again and supply a message ID. The
		/// LoadByKey and SetExtractThroughDate results are accumulated, so validation is skipped if
		/// either failed. A missing component returns Success with the flag false.
		/// </summary>
		private Result SetupDirectDebitRun( out bool p_AreInputsValid )
		{
			Result result = Result.Success;

			bool bAreInputsValid = false;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				//Step 1: BillRun Key
				object oBillRun = GetControlValue( m_BILLRUN_ControlId );
				objDirectDebitRun.BillRun.BillRunKey = Converter.CastToInt( oBillRun );

				//Step 2: Load By Key				
				result += objDirectDebitRun.LoadByKey();

				//Step 3: SetExtractThruDate
				result += objDirectDebitRun.SetExtractThroughDate();

				//Step 4: Validate Billtype
				if ( result.IsSuccess )
				{
					result += objDirectDebitRun.ValidateBillType( ref bAreInputsValid );
				}

				//Step 5: Validate Direct Debit Run--if Billtype is valid
				if ( result.IsSuccess )
				{
					if ( bAreInputsValid )
					{
						// sError is treated as a message ID: DisplayMessage loads its localized
						// text and shows it in a message box when validation failed with a
						// non-blank ID.
						string sError = StringDefault;

						result += objDirectDebitRun.ValidateDirectDebitRun( ref sError, ref bAreInputsValid );

						if ( result.IsSuccess && ( bAreInputsValid == false && sError.Trim() != StringDefault ) )
						{
							result += DisplayMessage( sError, StringDefault );
						}
					}
				}
			}

			p_AreInputsValid = bAreInputsValid;
			return result;
		}
		/// <summary>
		/// Copies the ACH file choice into the component, reads the batch configuration and creates
		/// the run. Instant runs are queued to the batch manager at once. Then either the returned
		/// message ID is shown, or the scheduled-success text is shown with the schedule's starting
		/// date. The out flag is whatever CreateDirectDebitRun reported, or false if it was never
		/// called.
		/// </summary>
		private Result SaveDirectDebitRun( out bool p_AreInputsValid )
		{
			Result result = Result.Success;

			bool bAreInputsValid = false;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;
            bool bIsInstantProcessing = false;
			if ( objDirectDebitRun != null )
			{
				string sResultMsg = StringDefault;

				//Setup CreateACHFile
				bool bCreateACHFile = (bool)GetControlValueContaining( GetDecoratedName( m_CREATEACHFILECheckBox ));
				objDirectDebitRun.CreateACHFile = bCreateACHFile;

				//--------------------------------------------------------
				// Get All Configuration Settings available
				//--------------------------------------------------------
				System.Collections.Hashtable htConfigInfo = new System.Collections.Hashtable();

				result += objDirectDebitRun.GetBillingBatchManagerConfigInfo( m_TASKNAME_XMLNode, ref htConfigInfo );
				if ( result.IsSuccess && htConfigInfo != null )
				{
                    // The assignment in the condition records instant processing (radio value 0)
                    // for later; such a run gets an Inactive schedule status, and other methods
                    // keep the schedule as configured.
                    if (bIsInstantProcessing = (int.Parse(GetControlValue(GetDecoratedName(m_PROCESSMETHOD_ControlID)).ToString()) == 0))
                    {
                        objDirectDebitRun.Schedule.ScheduleStatus = BatchScheduleStatus.Inactive;
                    }
                    // Start time is set to the server's current date and time for both processing
                    // methods.
                    objDirectDebitRun.StartDateTime = ServerApplication.GetDateNow();
					//--------------------------------------------------------
					// Start the Batch Task
					//--------------------------------------------------------
					result += objDirectDebitRun.CreateDirectDebitRun( htConfigInfo, ref sResultMsg, ref bAreInputsValid );

					if ( result.IsSuccess )
					{
                        if (bIsInstantProcessing && bAreInputsValid)
                        {
                            // Only instant runs that were created as valid are queued here.
                            BatchManagerProxy.EnqueueWelririxBatchTask(objDirectDebitRun.Schedule);
                        }

						if ( bAreInputsValid == false && sResultMsg.Trim() != StringDefault )
						{
							result += DisplayMessage( sResultMsg, StringDefault );
						}

						// The reply is compared in upper case, so any casing of
						// SUCCESSFULLYSCHEDULED matches; the localized text loaded under that ID
						// is followed directly by the schedule's starting date.
						if ( bAreInputsValid && sResultMsg.ToUpper().Equals( @"SUCCESSFULLYSCHEDULED" ) )
						{
							String sMsgIdSuccessfullyScheduled = @"SUCCESSFULLYScheduled";
							result += LoadLocalString( ref sMsgIdSuccessfullyScheduled, sMsgIdSuccessfullyScheduled );

							result += OpenMessageBox( sMsgIdSuccessfullyScheduled + objDirectDebitRun.Schedule.TimeSchedule.StartingDate, CmdShowMessageBox.MessageBoxType.Information );

						}
					}
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in SaveDirectDebitRun()" );
			}

			p_AreInputsValid = bAreInputsValid;
			return result;
		}


		//-----------------------------------------------------
		// Private Method
		//		RefreshDirectDebitRun
		//-----------------------------------------------------

		private Result RefreshDirectDebitRun()
		{
			// Reload and elapsed-time calculation both run and their results are accumulated.
			// Completed, CompletedWithErrors, Failed, Aborted and Halted go to the summary page,
			// and Error and Terminated return a Critical error result. Every other last invocation
			// status enables Cancel and then shows the task's current status.
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				// Load the Direct Debit Run from the DB.
				result += objDirectDebitRun.LoadByKey();
				result += CalculateElapsedTime( ref objDirectDebitRun );

				if ( result.IsSuccess )
				{
					if (objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Completed ||
                         objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.CompletedWithErrors ||
                        objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Failed ||
                        objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Aborted ||
						objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Halted )
					{
						result += CalculateCompletedValues();
					}
					else if ( ( objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Error ) ||
						( objDirectDebitRun.Schedule.LastInvocationStatus == BatchTaskLastInvocationStatus.Terminated ) )
					{
						result += ProcessError();
					}
					else
					{
						result += DisableNavigationButton( m_NAVBAR_ControlId, m_NAVCANCELButton, false );

						if ( result.IsSuccess )
						{
							result += ProcessScheduleStatus();
						}
					}
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in RefreshDirectDebitRun()." );
			}

			return result;
		}
		/// <summary>
		/// Switches to the summary page and records it in state, so the next InitialLoad fills the
		/// elapsed and completion time labels from state.
		/// </summary>
		private Result CalculateCompletedValues()
		{
			Result result = Result.Success;

			result += SetViewPage( this.PagePath + m_SUMMARY_Page );

			if ( result.IsSuccess )
			{
				this.SaveStateValue( m_SVCURRENTPAGE, m_SUMMARY_Page );
			}

			return result;
		}

		/// <summary>
		/// Disables Cancel and returns a Critical result asking the user to close and restart,
		/// since the run ended in error or was terminated.
		/// </summary>
		private Result ProcessError()
		{
			Result result = Result.Success;

			result += DisableNavigationButton( m_NAVBAR_ControlId, m_NAVCANCELButton, true );

			result += new Result( this, AppletResultCodes.EXCEPTIONDirectDebitRun, ResultSeverity.Critical,
						"Error occurred in Direct Debit Run process. Close and restart DirectDebitRun." );

			return result;
		}

		/// <summary>
		/// A running task shows live counters from CalculateRunningValues. Otherwise a status text
		/// is shown and every counter is set to NullDefault.IntDefault. Scheduled, Aborted and
		/// Unscheduled show " ...Scheduled.", Stopping and Terminating show "Halting...", and any
		/// other status leaves the text at StringDefault.
		/// </summary>
		private Result ProcessScheduleStatus()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				if ( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Running )
				{
					result += CalculateRunningValues();

				}
				else
				{
					string sStatus = StringDefault;

					if ( ( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Scheduled ) ||
						( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Aborted ) ||
						( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Unscheduled ) )
					{
						sStatus = @" ...Scheduled.";
					}
					else if ( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Aborted )
					{
						sStatus = @"Intializing...";
					}
					else if ( ( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Stopping ) ||
						( objDirectDebitRun.Schedule.TaskStatus == BatchTaskStatus.Terminating ) )
					{
						sStatus = @"Halting...";
					}

					result += SetControlValueContaining( GetDecoratedName( m_PERCENTPROGRESS_ControlId ), sStatus );
					result += SetControlValueContaining( m_PROCESSEDBILLSNO_ControlId, NullDefault.IntDefault );
					result += SetControlValueContaining( m_TOTALBILLS_ControlId, NullDefault.IntDefault );
					result += SetControlValueContaining( GetDecoratedName( m_PRENOTEDACCOUNTS_ControlId ), NullDefault.IntDefault );
					result += SetControlValueContaining( GetDecoratedName( m_ACCOUNTSPROCESSED_ControlId ), NullDefault.IntDefault );
					result += SetControlValueContaining( GetDecoratedName( m_TOTALACCOUNTS_ControlId ), NullDefault.IntDefault );
					result += SetControlValueContaining( GetDecoratedName( m_TOTALPRENOTEDACCOUNTS_ControlId ), NullDefault.IntDefault );
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"BillRun component is null in ProcessScheduleStatus" );
			}

			return result;
		}

		/// <summary>
		/// Reads the task condition for this run's key. Until at least one account is processed it
		/// shows "Gathering Data...". After that it fills the counters and a percentage of bills
		/// processed, rounded up. For example, 45 of 120 bills gives 37.5, shown as "38 %". A bill
		/// count equal to IntDefault shows 100. A condition status of CREATEACH, in any case, shows
		/// the ACH message instead of the percentage. Any exception, such as a missing condition,
		/// becomes a Critical result.
		/// </summary>
		private Result CalculateRunningValues()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				try
				{
					DirectDebitRunTaskCondition objDDRCondition = objDirectDebitRun.Schedule.Task.GetCondition<DirectDebitRunTaskCondition>( objDirectDebitRun.DirectDebitRunKey );
					String sGatheringData = @"Gathering Data...";
					if (objDDRCondition.AccountsProcessed > 0)
					{
						result += SetControlValueContaining(GetDecoratedName(m_PROCESSEDBILLSNO_ControlId), objDDRCondition.BillsProcessed);
						result += SetControlValueContaining(GetDecoratedName(m_TOTALBILLS_ControlId), objDirectDebitRun.NumberOfBills);

						result += SetControlValueContaining(GetDecoratedName(m_PRENOTEDACCOUNTS_ControlId), objDDRCondition.AccountsPrenoted);

						result += SetControlValueContaining(GetDecoratedName(m_ACCOUNTSPROCESSED_ControlId), objDDRCondition.AccountsProcessed);
						result += SetControlValueContaining(GetDecoratedName(m_TOTALACCOUNTS_ControlId), objDirectDebitRun.NumberOfAccounts);
						result += SetControlValueContaining(GetDecoratedName(m_TOTALPRENOTEDACCOUNTS_ControlId), objDirectDebitRun.PreNoteBankAccountCount);

                        double dPercentProgress = NullDefault.DoubleDefault;

						if (objDirectDebitRun.NumberOfBills > 0)
						{
							dPercentProgress = (Converter.CastToDouble(objDDRCondition.BillsProcessed)
							/ Converter.CastToDouble(objDirectDebitRun.NumberOfBills)) * 100;
						}
						else if (objDirectDebitRun.NumberOfBills.Equals(NullDefault.IntDefault))
						{
							dPercentProgress = 100;
						}
                        if (objDDRCondition.Status.ToUpper().Equals("CREATEACH"))
                        {
                            result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESS_ControlId), "Generating Ach...");
                        }
                        else
                        {
                            result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESS_ControlId), Math.Ceiling(dPercentProgress)
                            + @" %");
                        }
					}
					else
					{
						result += SetControlValueContaining(GetDecoratedName(m_PERCENTPROGRESS_ControlId), sGatheringData);
					}

				}
				catch ( Exception ex )
				{
					result += new Result( this, AppletResultCodes.EXCEPTIONDirectDebitRun, ResultSeverity.Critical, ex );
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"BillRun component is null in ProcessScheduleStatus" );
			}

			return result;
		}

		/// <summary>
		/// Loads the run if it is not yet loaded, then asks it to halt. bHalt starts true; when
		/// HaltThisRun sets it false and returns a non-blank status, that status is shown as a
		/// localized message ID.
		/// </summary>
		public Result HaltDirectDebitRun()
		{
			Result result = Result.Success;

			string sStatus = StringDefault;
			bool bHalt = true;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				if ( !objDirectDebitRun.IsLoaded )
				{
					result += objDirectDebitRun.LoadByKey();
				}

				result += objDirectDebitRun.HaltThisRun( ref sStatus, ref bHalt );

				if ( result.IsSuccess && ( bHalt == false && sStatus.Trim() != StringDefault ) )
				{
					result += DisplayMessage( sStatus, StringDefault );
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in OnClickCancel()." );
			}

			return result;
		}

		/// <summary>
		/// Queues a client command that disables the named button when p_Disable is true and
		/// enables it when false; the button is addressed by name alone.
		/// </summary>
		private Result DisableNavigationButton( string p_Navbar, string p_BtnName, Boolean p_Disable )
		{

			Result result = Result.Success;

			result += Page.AddCommand( new CmdSetInternalButtonDisabled( p_BtnName
						, p_Disable ) );

			return result;
		}

		/// <summary>
		/// p_Attribute is the value set for the control's "enabled" attribute, so passing false
		/// disables the control.
		/// </summary>
		private Result DisableControlAttribute( string p_sControlID, bool p_Attribute )
		{
			Result result = Result.Success;

			result += Page.AddCommand( new CmdSetControlAttribute( GetDecoratedName( p_sControlID ), @"enabled", p_Attribute ) );

			return result;
		}

		/// <summary>
		/// Minutes are rounded up before the split. For example, 135.2 minutes becomes 136, giving
		/// 2 hours (floor of 136/60) and 16 minutes (136 % 60), saved as "2 Hours and 16 Minutes".
		/// The completion time is saved in "hh:mm tt" form, a 12-hour clock with an AM/PM
		/// designator. Both are kept in state for the summary page.
		/// </summary>
		private Result CalculateElapsedTime( ref IDirectDebitRun p_objDirectDebitRun )
		{
			Result result = Result.Success;

			if ( p_objDirectDebitRun != null )
			{
				//----------------------------------------------------------------------
				// Get Total time elapsed thus far
				//----------------------------------------------------------------------
				double dMinutesTotal = NullDefault.DoubleDefault;
				DateTime dtCompletionTime = NullDefault.DateTimeDefault;

				result += p_objDirectDebitRun.GetTotalTimeElapsed( ref dtCompletionTime, ref dMinutesTotal );

				m_dHours = Math.Floor( Math.Ceiling( dMinutesTotal ) / 60 );
				m_dMinutes = Math.Ceiling( dMinutesTotal ) % 60;

				String sElapsedTime = m_dHours + @" Hours and " + m_dMinutes + @" Minutes";
				this.SaveStateValue( m_SVELAPSEDTIME, sElapsedTime );
				this.SaveStateValue( m_SVCOMPLETIONTIME, dtCompletionTime.ToString( @"hh:mm tt" ) );
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in CalculateElapsedTime()" );
			}

			return result;
		}

		/// <summary>
		/// Copies the saved elapsed and completion time strings into the summary labels; labels
		/// that are not found are skipped, and the result stays Success.
		/// </summary>
		private Result SetDirectDebitRunCompletionTime()
		{
			Result result = Result.Success;

			Label lblElapsedTime = FindControl( @"lblElapsedTime" ) as Label;

			if ( lblElapsedTime != null )
			{
				lblElapsedTime.Text = Converter.CastToString( GetStateValue( m_SVELAPSEDTIME ) );
			}

			if ( result.IsSuccess )
			{
				Label lblCompletedTime = FindControl( @"lblCompletedTime" ) as Label;

				if ( lblCompletedTime != null )
				{
					lblCompletedTime.Text = Converter.CastToString( GetStateValue( m_SVCOMPLETIONTIME ) );
				}
			}

			return result;
		}

		/// <summary>
		/// Clears the run component, then shows the create page and records it as current. Each
		/// step runs only if the previous one succeeded, so a missing component leaves the view
		/// unchanged.
		/// </summary>
		private Result RenderCreateDirectDebitRun()
		{
			Result result = Result.Success;

			IDirectDebitRun objDirectDebitRun = CompList.GetByID( m_DIRECTDEBITRUN ) as IDirectDebitRun;

			if ( objDirectDebitRun != null )
			{
				result += objDirectDebitRun.Clear();
			}
			else
			{
				result += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Critical,
					"Direct Debit Run component is null in RenderCreateDirectDebitRun" );
			}

			if ( result.IsSuccess )
			{
				result += SetViewPage( PageUrl );
			}

			if ( result.IsSuccess )
			{
				this.SaveStateValue( m_SVCURRENTPAGE, m_Page );
			}

			return result;
		}
		/// <summary>
		/// p_sMsgID is a resource ID; sMessage starts as that ID and LoadLocalString replaces it
		/// with the localized text. When loading succeeds with text longer than IntDefault, an
		/// empty control ID opens an information box titled "Create Direct Debit Run", and any
		/// other ID sets a validation message on that control. Otherwise a Critical resource-file
		/// result is added.
		/// </summary>
		private Result DisplayMessage( string p_sMsgID, string p_sControlID )
		{
			Result result = Result.Success;

			string sMessage = p_sMsgID;
            result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);

			if ( result.IsSuccess && sMessage != null && sMessage.Length > IntDefault )
			{
				if ( p_sControlID.Equals( StringDefault ) )
				{
					result += OpenMessageBox( sMessage, CmdShowMessageBox.MessageBoxType.Information, @"Create Direct Debit Run", StringDefault, null );
				}
				else
				{
					result += Page.AddCommand( new CmdSetValidationMsg( p_sControlID, sMessage ) );
				}
			}
			else
			{
				result += new Result( this, AppletResultCodes.UNABLEToReadResourceFile, ResultSeverity.Critical, "Unable to read resource file in DisplayMessage()." );
			}

			return result;
		}
		#endregion
	}
}
