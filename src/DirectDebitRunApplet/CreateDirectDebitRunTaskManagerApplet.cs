namespace Welririx.Billing
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Collections;
    using System.Text;
    using System.Xml.Serialization;
    using System.IO;

    using Welririx.Core;
    using Welririx.Core.AccessControl;
    using Welririx.Core.BatchProcessing;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;

	/// <summary>
    /// Represents a Create Direct Debit Run Task Manager Applet.
    /// </summary>
    public class CreateDirectDebitRunTaskManagerApplet : ContainedVisualApplet, ICalendarBasedTaskApplet
    {
        #region Member Variables
        private string m_DIRECTDEBITTASKCONDITIONAscx = "CreateDirectDebitRunTaskManager.ascx";
        private DirectDebitRunTaskCondition m_DirectDebitRunConfig = null;
        //Bill type does not exist error code
        public int m_iInvalidBillType = 100;
        //Billing cycle does not exist error code
        public int m_iInvalidBillingCycle = 200;
        //Bill run does not exist error code
        public int m_iInvalidBillRun = 300;
        #endregion

        #region Result Codes
        private struct AppletResultCodes
        {
            public const long NULLComponent = 0L;
            public const long NOTFOUNDControl = 1L;
            public const long FAILEDLoad = 2L;
            public static long UNABLEToReadResourceFile = 4L;
        }
        #endregion

        #region Application Components

        private const string m_BILLTYPEPOPUPAPPLETMoniker = "Welririx.Billing.TransactionLookupBillTypePopupApplet";
        private const string m_DIRECTDEBIT = "Welririx.Billing.DirectDebitRun";
        private const string m_BILLTYPEMoniker = "Welririx.Billing.BillType";
        private const string m_BILLRUNMoniker = "Welririx.Billing.BillRun";
        private const string m_BILLTYPESMoniker = "Welririx.Billing.BillTypeCollection";
        private const string m_BILLINGCYCLEMoniker = "Welririx.Billing.Cycle";
        private const string m_DIRECTDEBITRUNMoniker = "Welririx.Billing.DirectDebitRun";

        private const string m_BILLRUNNUMBERPOPUPApplet = "Welririx.Billing.BillRunNumberPopupApplet";
        #endregion

        #region EditBox Controls
        /// <summary>
        /// ebBillType id in CreateDirectDebitRunTaskManager.
        /// </summary>
        private const string m_BILLTYPEEditBox = "ebBillType";

        /// <summary>
        /// ebBillingCycle id in CreateDirectDebitRunTaskManager.
        /// </summary>
        private const string m_CYCLEEditBox = "ebBillingCycle";

        /// <summary>
        /// ebBillRun id in CreateDirectDebitRunTaskManager.
        /// </summary>
        private const string m_BILLRUNEditBox = "ebBillRun";

        /// <summary>
        /// ebExtractDate id in CreateDirectDebitRunTaskManager.
        /// </summary>
        private const string m_EXTRACTDATEEditBox = "ebExtractDate";

        /// <summary>
        /// ebCommitInterval id in CreateDirectDebitRunTaskManager.
        /// </summary>
        private const string m_COMMITINTERVALEditBox = "ebCommitInterval";
        #endregion

        #region Control IDs
        /// <summary>
        /// Set Control ID.
        /// </summary>
        private const string m_GENERATEFILECheckBox = "chkGenerateFile";
        #endregion

        #region State Values
        private const string m_SVDIRECTDEBITRUNTASKCONDITION = "DirectDebitRunTaskCondition";
        private const string m_SVSHOWDATEFIELDS = "ShowDateFields";
        private const string m_SVREQUIREDATEFIELDS = "RequireDateFields";
        #endregion

        #region Server Configuration
        /// <summary>
        /// Section name passed to GetBillingBatchManagerConfigInfo when reading the server commit
        /// interval.
        /// </summary>
        private const string m_DIRECTDEBITRUNTASKXMLNode = "CreateDirectDebitRunInputs";
        #endregion

        #region Protected Overrides (from BaseApplet)
        /// <summary>
        /// Gets the URL of the source page for this applet.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                // The page is the .ascx file under the applet's PagePath.
                return base.PagePath + "/" + m_DIRECTDEBITTASKCONDITIONAscx;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets and sets the XML string representing the DirectDebitRunConfig.
        /// </summary>
        public string TaskConfig
        {
            get
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DirectDebitRunTaskCondition));
                StringBuilder xmlString = new StringBuilder();
                StringWriter writer = new StringWriter(xmlString);

                Result getTaskConfigResult = Result.Success;
                // The condition is always re-read from state rather than taken from the field. If
                // nothing is in state, an empty string is returned instead of XML.
                getTaskConfigResult = GetDirectDebitRunStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, out m_DirectDebitRunConfig);
                if (getTaskConfigResult.IsSuccess && m_DirectDebitRunConfig != null)
                {
                    serializer.Serialize(writer, m_DirectDebitRunConfig);
                }
                return xmlString.ToString();
            }
            set
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DirectDebitRunTaskCondition));
                StringReader reader = null;

                // An empty string builds a fresh condition with defaults and the server commit
                // interval. A null value throws on Length. In both other cases the condition ends
                // up saved to state.
                if (value.Length > 0)
                {
                    reader = new StringReader(value);
                    m_DirectDebitRunConfig = (DirectDebitRunTaskCondition)serializer.Deserialize(reader);
                }
                else
                {
                    m_DirectDebitRunConfig = new DirectDebitRunTaskCondition();
                    SetDirectDebitRunTaskCondition();
                }
                SaveStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, m_DirectDebitRunConfig);
            }
        }

        /// <summary>
        /// Gets the TaskConfigPage name.
        /// </summary>
        public string TaskConfigPageName
        {
            get
            {
                return m_DIRECTDEBITTASKCONDITIONAscx;
            }
        }
        #endregion

        #region Public Methods (from BaseApplet)
        /// <summary>
        /// A method to clean up all state values used on this applet.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Each state key this applet saves is cleared here. A new state key added above must
            // also be cleared here.
            base.CleanUpStateSettings();
            ClearStateValue(m_SVDIRECTDEBITRUNTASKCONDITION);
            ClearStateValue(m_SVSHOWDATEFIELDS);
            ClearStateValue(m_SVREQUIREDATEFIELDS);
        }
        #endregion

        #region Public Methods (from IAppletControl)
        /// <summary>
        /// This method is used to initialize the View as a whole
        /// and sets up the initial values within the fields.
        /// </summary>		
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig)
        {
            // Uses task key 1 when none is given.
            return InitViewEx(p_Key, p_Id, p_sConfig, 1);
        }

        /// <summary>
        /// This method is used to initialize the View as a whole
        /// and sets up the initial values within the fields.
        /// </summary>		
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig, int taskKey)
        {
            return InitViewEx(p_Key, p_Id, p_sConfig, taskKey, null, true, true);
        }

		/// <summary>
		/// This method takes care of the event when the applet loads, to ensure that all
		/// controls have the initial values set to them.
		/// </summary>		
		/// <returns>Result</returns>
		protected override Result InitialLoad()
		{
			Result rsltInitialLoad = Result.Success;
			if (m_DirectDebitRunConfig != null)
			{
				rsltInitialLoad += SetControlValues();
			}

			// Both flags are unboxed directly, so they must already be saved in state before the
			// first load. A missing value makes the cast throw.
			bool showDateFields = (bool)GetStateValue(m_SVSHOWDATEFIELDS);
			bool requireDateFields = (bool)GetStateValue(m_SVREQUIREDATEFIELDS);

			EditBox extractEditBox = FindControl(m_EXTRACTDATEEditBox) as EditBox;
			if (extractEditBox != null)
			{
				extractEditBox.Visible = showDateFields;
				extractEditBox.Required = requireDateFields;
			}

			return rsltInitialLoad;
		}

        /// <summary>
        /// Performs applet field and logic validations while returning a new instance of
        /// Welririx.Core.Result. This method is implemented to validate input on the browser.
        /// In this applet only validate the bill type, billing cycle, bill run and
        /// extract date values.
        /// </summary>
        /// <returns>
        /// Result Object. isSuccess = true if no server/client error occurred.
        /// Result Object. isSuccess = false if server/client error occurred.        
        /// </returns>
        public override Result OnValidate()
        {
            Result returnedResult = Result.Success;

            // Validation applies only while date fields are shown. Otherwise the method returns
            // success without reading any control.
            bool showDateFields = (bool)GetStateValue(m_SVSHOWDATEFIELDS);
            if (showDateFields == true)
            {
                bool isValidInput = NullDefault.BoolDefault;
                string validationMessage = NullDefault.StringDefault;
                returnedResult += ValidateDirectDebitRun(out isValidInput, out validationMessage);
                // The controls are copied into the task condition only when the input is valid.
                // The assignment replaces rather than adds, so whatever ValidateDirectDebitRun
                // returned is dropped once GetControlValues has run.
                if (returnedResult.IsSuccess && isValidInput != false)
                {
                    returnedResult = GetControlValues();
                }
                else
                {
                    // The reason from ValidateDirectDebitRun is raised as a user error with code
                    // 500. If the Result had already failed, validationMessage may still be
                    // NullDefault.StringDefault.
                    returnedResult += new Result(this, 500, ResultSeverity.UserError, validationMessage);
                }
            }

            return returnedResult;
        }
        #endregion

        #region Support Methods
        /// <summary>
        /// This method retrieves the message description from the resource file.
        /// </summary>
        /// <param name="p_sMsgID">The string identifying which message to load.</param>
        /// <param name="p_sControlID">String ID of the control containing the message to be displayed.</param>
        /// <param name="validationMessage">message description as output parameter.</param>
        /// <returns>A Result object containing the outcome of the call.</returns>
        private Result GetMessage(string p_sMsgID, string p_sControlID, out string validationMessage)
        {
            // default to successful
            Result returnedResult = Result.Success;
            validationMessage = NullDefault.StringDefault;

            // When no string table exists, the message stays NullDefault.StringDefault and success
            // is returned.
            if (ServerApplication.Strings != null)
            {
                returnedResult += ServerApplication.Strings.LoadLocalString(ref validationMessage, this, p_sMsgID, new string[0]);
            }
            return returnedResult;
        }

        /// <summary>
        /// The method that takes the state value out and assigns it to the variable within the parameter
        /// </summary>
        /// <param name="p_sValueType">Key to retrieve info from state values</param>
        /// <param name="p_objStateValue">the task condition to receive the value within the state variable</param>
        /// <returns>Result</returns>
        private Result GetDirectDebitRunStateValue(string p_sValueType, out DirectDebitRunTaskCondition p_objStateValue)
        {
            Result returnedResult = Result.Success;
            DirectDebitRunTaskCondition returnedValue = null;

            object objStateValue = GetStateValue(p_sValueType);
            if (objStateValue != null)
            {
                returnedValue = (DirectDebitRunTaskCondition)objStateValue;
            }
            else
            {
                // A missing state value is an error, and the out parameter is null. A stored value
                // of another type makes the cast throw.
                returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "StateValue NOT FOUND in GetDirectDebitRunStateValue.");
            }

            p_objStateValue = returnedValue;
            return returnedResult;
        }

        /// <summary>
        /// Sets the DirectDebitRun run task property files.
        /// </summary>
        /// <returns>Result. isSuccess = true if no server/client error occurred.
        ///                  isSuccess = false if server/client error occurred.</returns>
        private Result SetDirectDebitRunTaskCondition()
        {
            Result returnedResult = Result.Success;
            if (m_DirectDebitRunConfig != null)
            {
                // Every field is reset to its sentinel so a new task starts empty. Status
                // "active", DirectDebitRunKey 1 and RunBy set to the current user are the only
                // real values.
                m_DirectDebitRunConfig.CommitInterval = NullDefault.IntDefault;
                m_DirectDebitRunConfig.Status = "active";
                m_DirectDebitRunConfig.BillRunKey = NullDefault.IntDefault;
                m_DirectDebitRunConfig.AccountsPrenoted = NullDefault.IntDefault;
                m_DirectDebitRunConfig.AccountsProcessed = NullDefault.IntDefault;
                m_DirectDebitRunConfig.ACHEntriesCreated = NullDefault.IntDefault;
                m_DirectDebitRunConfig.BillingCycle = NullDefault.StringDefault;
                m_DirectDebitRunConfig.BillRunKey = NullDefault.IntDefault;
                m_DirectDebitRunConfig.BillsProcessed = NullDefault.IntDefault;
                m_DirectDebitRunConfig.BillType = NullDefault.IntDefault;
                m_DirectDebitRunConfig.DirectDebitRunKey = 1;
                m_DirectDebitRunConfig.ExtractDate = NullDefault.DateTimeDefault;
                m_DirectDebitRunConfig.GenerateFile = NullDefault.BoolDefault;
                m_DirectDebitRunConfig.PaymentBatchCreated = NullDefault.IntDefault;
                m_DirectDebitRunConfig.RunBy = CurrentUser.Employee.EmployeeID;

                // The server commit interval is fetched before saving so that the stored condition
                // includes it. Its Result becomes this method's result.
                returnedResult = SetDirectDebitRunTaskServerDetail();

                // When done, update the retrieved state value.
                SaveStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, m_DirectDebitRunConfig);
            }
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "DirectDebitRunConfig is NULL in SetDirectDebitTaskCondition().");
            }
            return returnedResult;
        }

        /// <summary>
        /// This is a method to retrieve the CommitInterval value on the server and assign it to the
        /// task condition.
        /// </summary>
        /// <returns>Result object.</returns>
        private Result SetDirectDebitRunTaskServerDetail()
        {
            Result returnedResult = Result.Success;

            IDirectDebitRun directDebitRun = this.NewComponent(m_DIRECTDEBITRUNMoniker, CurrentUser) as IDirectDebitRun;
            if (directDebitRun != null)
            {
                Hashtable htConfigSettings = new Hashtable();

				// m_DIRECTDEBITRUNTASKXMLNode names the configuration section to read.
				returnedResult += directDebitRun.GetBillingBatchManagerConfigInfo(m_DIRECTDEBITRUNTASKXMLNode, ref htConfigSettings);

                // An empty settings table is not an error and leaves CommitInterval at the
                // sentinel. Only a table lacking a CommitNumber value is reported.
                if (htConfigSettings.Count > 0)
                {
                    object commitNumberObj = htConfigSettings["CommitNumber"];
                    if (commitNumberObj != null)
                    {
                        m_DirectDebitRunConfig.CommitInterval = Converter.CastToInt(commitNumberObj);
                    }
                    else
                    {
                        returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "DirectDebit Interval is NULL in GetDirectDebitRunTaskServerDetail.");
                    }
                }
            }
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "DirectDebitRun is NULL in GetDirectDebitRunTaskServerDetail.");
            }
            return returnedResult;
        }

        /// <summary>
        /// The method that sets the control value.  This method takes the control ID within the SetControlValue
        /// method.
        /// </summary>
        /// <returns>Result</returns>
        private Result SetControlValues()
        {
            Result returnedResult = Result.Success;
            returnedResult = GetDirectDebitRunStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, out  m_DirectDebitRunConfig);
            if (returnedResult.IsSuccess && m_DirectDebitRunConfig != null)
            {
                if (returnedResult.IsSuccess)
                {
                    string billTypeDesc = NullDefault.StringDefault;
                    returnedResult += GetBillType(m_DirectDebitRunConfig.BillType, out  billTypeDesc);
                    // An empty description, from an unset key or a key not found, leaves the bill
                    // type box unchanged.
                    if (returnedResult.IsSuccess && !billTypeDesc.Trim().Equals(NullDefault.StringDefault))
                    {
                        returnedResult += SetControlValue(m_BILLTYPEEditBox, billTypeDesc);
                    }
                }

                // Each optional field is written only when it differs from its sentinel, and
                // writing stops at the first failure. The commit interval is written
                // unconditionally, so a sentinel value is shown as it is.
                if (returnedResult.IsSuccess &&
                    m_DirectDebitRunConfig.BillingCycle != NullDefault.StringDefault)
                {
                    returnedResult += SetControlValue(m_CYCLEEditBox, m_DirectDebitRunConfig.BillingCycle);
                }

                if (returnedResult.IsSuccess &&
                    m_DirectDebitRunConfig.BillRunKey != NullDefault.IntDefault)
                {
                    returnedResult += SetControlValue(m_BILLRUNEditBox, m_DirectDebitRunConfig.BillRunKey);
                }

				if (returnedResult.IsSuccess && 
					m_DirectDebitRunConfig.ExtractDate != NullDefault.DateTimeDefault)
                {
                    returnedResult += SetControlValue(m_EXTRACTDATEEditBox, m_DirectDebitRunConfig.ExtractDate);
                }

				if (returnedResult.IsSuccess)
				{
					returnedResult += base.SetControlValue(m_COMMITINTERVALEditBox, m_DirectDebitRunConfig.CommitInterval);
				}
			}
            return returnedResult;
        }

        /// <summary>
        /// Set the bill type description in bill type edit box.
        /// </summary>
        /// <param name="p_iBillTypeKey">Bill type key.</param>
        /// <param name="p_sBillType">Bill type description.</param>
        /// <returns>Result object.</returns>
        private Result GetBillType(int p_iBillTypeKey, out string p_sBillType)
        {
            Result returnedResult = Result.Success;

            string billType = NullDefault.StringDefault;
            // Keys of 1 or less mean "no bill type", matching the key 1 that ValidateBillType
            // stores for a blank box. No lookup is made for them, and the description stays
            // NullDefault.StringDefault.
            if (p_iBillTypeKey > 1)
            {
                IBillType billtypeObj = this.NewComponent(m_BILLTYPEMoniker, CurrentUser) as IBillType;
                if (billtypeObj != null)
                {
                    billtypeObj.BillTypeKey = p_iBillTypeKey;
                    returnedResult += billtypeObj.LoadByKey();
                    if (returnedResult.IsSuccess)
                    {
                        // Make sure that the billtype key was found in the database.
                        if (!returnedResult.IsNoDataFound)
                        {
                            billType = billtypeObj.BillType;
                        }
                    }
                    else
                    {
                        returnedResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "BillType LOAD FAILED in GetBillType.");
                    }
                }
                else
                {
                    returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "BillType is NULL in GetBillType.");
                }
            }
            p_sBillType = billType;
            return returnedResult;
        }
        
        #endregion

        #region Public Methods (from ICalendarBasedAppletControl)

        /// <summary>
        /// This method gets back the current task condition.
        /// </summary>
        /// <returns>Result Object. isSuccess = true if no server/client error occurred.
        /// Result Object. isSuccess = false if server/client error occurred.</returns>
        public Result GetCondition(int scheduleKey, out object condition)
        {
            Result returnedResult = Result.Success;
            condition = null;

            returnedResult = GetControlValues();
            // GetControlValues runs first so that state holds the current form values. The
            // condition is handed out only if both the copy and the re-read succeeded; otherwise
            // it stays null.
            returnedResult += GetDirectDebitRunStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, out  m_DirectDebitRunConfig);
            if (returnedResult.IsSuccess)
            {
                condition = m_DirectDebitRunConfig;
            }
            return returnedResult;
        }
        #endregion

        #region Get Control Values

        /// <summary>
        /// The method that takes the value from the control and assigns it to the class
        /// variable.
        /// </summary>
        /// <returns>Result</returns>
        private Result GetControlValues()
        {
            Result returnedResult = Result.Success;
            // Fields are copied in a fixed order, and each step runs only if every earlier one
            // succeeded. The first failing read or lookup leaves the remaining fields unchanged
            // and skips saving state.
            returnedResult = GetDirectDebitRunStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, out  m_DirectDebitRunConfig);

            string strControlValue = NullDefault.StringDefault;
            int iControlValue = NullDefault.IntDefault;
            DateTime dtControlValue = NullDefault.DateTimeDefault;
            bool blnControlValue = NullDefault.BoolDefault;

            if (returnedResult.IsSuccess && m_DirectDebitRunConfig != null)
            {
                returnedResult += GetFormControlValue(m_BILLTYPEEditBox, ref strControlValue);
                if (returnedResult.IsSuccess)
                {
                    // A blank bill type box stores key 1 rather than the int sentinel.
                    returnedResult += ValidateBillType(strControlValue, ref iControlValue);
                    if (returnedResult.IsSuccess)
                    {
                        m_DirectDebitRunConfig.BillType = iControlValue;
                        // strControlValue is reused and now holds the cycle code. The next block
                        // validates it only if this read succeeded.
                        returnedResult += GetFormControlValue(m_CYCLEEditBox, ref strControlValue);
                    }
                }
                if (returnedResult.IsSuccess)
                {
                    returnedResult += ValidateBillingCycle(strControlValue);
                    if (returnedResult.IsSuccess)
                    {
                        m_DirectDebitRunConfig.BillingCycle = strControlValue;
                        // iControlValue is reused for the commit interval and then for the bill
                        // run key, so each value is stored before the next read overwrites it.
                        returnedResult += GetFormControlValue(m_COMMITINTERVALEditBox, ref iControlValue);
                    }
                }
                if (returnedResult.IsSuccess)
                {
                    m_DirectDebitRunConfig.CommitInterval = iControlValue;
                    returnedResult += GetFormControlValue(m_BILLRUNEditBox, ref iControlValue);
                }
                if (returnedResult.IsSuccess)
                {
                    returnedResult += ValidateBillRun(iControlValue);
                    if (returnedResult.IsSuccess)
                    {
                        m_DirectDebitRunConfig.BillRunKey = iControlValue;
                        returnedResult += GetFormControlValue(m_EXTRACTDATEEditBox, ref dtControlValue);
                    }
                }
                if (returnedResult.IsSuccess)
                {
                    //Logic to ensure that the date has the end time of day on it
					if (dtControlValue != NullDefault.DateTimeDefault)
					{
                        // A picked date arrives at midnight, so adding one day and removing one
                        // second moves it to 23:59:59 of the same day, and the extract covers the
                        // whole chosen day. The unset sentinel is skipped so it is stored
                        // unchanged and still reads as "no date".
                        dtControlValue = dtControlValue.AddDays(1).AddSeconds(-1);
                    }

                    m_DirectDebitRunConfig.ExtractDate = dtControlValue;

                    returnedResult += GetFormControlValue(m_GENERATEFILECheckBox, ref blnControlValue);
                }
                if (returnedResult.IsSuccess)
                {
                    m_DirectDebitRunConfig.GenerateFile = blnControlValue;
                    // RunBy is reset to the current user on every save, so the last user to edit
                    // the task is recorded as its runner.
                    m_DirectDebitRunConfig.RunBy = CurrentUser.Employee.EmployeeID;

                    // Update the retrieved state value.
                    SaveStateValue(m_SVDIRECTDEBITRUNTASKCONDITION, m_DirectDebitRunConfig);
                }
            }
            return returnedResult;
        }

        /// <summary>
        /// Method to get the value of the integer control value.
        /// </summary>
        /// <param name="p_sControlID">Integer control ID.</param>
        /// <param name="p_iControlValue">Control value as output parameter.</param>
        /// <returns>Result object.</returns>
        private Result GetFormControlValue(string p_sControlID, ref int p_iControlValue)
        {
            Result returnedResult = Result.Success;

            int controlValue = NullDefault.IntDefault;
            object strControlValue = GetControlValue(GetDecoratedName(p_sControlID));
            if (strControlValue != null)
            {
                // A missing control is reported as an error and yields NullDefault.IntDefault.
                // Conversion of a present value is left to Converter.CastToInt.
                controlValue = Converter.CastToInt(strControlValue);
            }
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Control " + p_sControlID + " NOT FOUND in GetFormControlValue.");
            }
            p_iControlValue = controlValue;
            return returnedResult;
        }

        /// <summary>
        /// Method to get the value of the string control value.
        /// </summary>
        /// <param name="p_sControlID">string control ID.</param>
        /// <param name="p_sControlValue">Control value as output parameter.</param>
        /// <returns>Result object.</returns>
        private Result GetFormControlValue(string p_sControlID, ref string p_sControlValue)
        {
            Result returnedResult = Result.Success;

            string strControlValue = NullDefault.StringDefault;
            object controlValue = GetControlValue(GetDecoratedName(p_sControlID));
            if (controlValue != null)
            {
                strControlValue = Converter.CastToString(controlValue);
            }
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Control " + p_sControlID + " NOT FOUND in GetFormControlValue.");
            }
            p_sControlValue = strControlValue;
            return returnedResult;
        }

        /// <summary>
        /// Method to get the value of the boolean control value.
        /// </summary>
        /// <param name="p_sControlID">boolean control ID.</param>
        /// <param name="p_bControlValue">Control value as output parameter.</param>
        /// <returns>Result object.</returns>
        private Result GetFormControlValue(string p_sControlID, ref bool p_bControlValue)
        {
            Result returnedResult = Result.Success;

            bool blnControlValue = NullDefault.BoolDefault;
            object controlValue = GetControlValue(GetDecoratedName(p_sControlID));
            if (controlValue != null)
            {
                // A non-null control value must be a boxed bool, because any other type makes this
                // cast throw.
                blnControlValue = (bool)controlValue;
            }
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Control " + p_sControlID + " NOT FOUND in GetFormControlValue.");
            }
            p_bControlValue = blnControlValue;
            return returnedResult;
        }

        /// <summary>
        /// Method to get the value of the DateTime control value.
        /// </summary>
        /// <param name="p_sControlID">DateTime control ID.</param>
        /// <param name="p_dtControlValue">Control value as output parameter.</param>
        /// <returns>Result object.</returns>
        private Result GetFormControlValue(string p_sControlID, ref DateTime p_dtControlValue)
        {
            Result returnedResult = Result.Success;
            DateTime dtControlValue = NullDefault.DateTimeDefault;
            object controlValue = GetControlValue(GetDecoratedName(p_sControlID));
            if (controlValue != null)
            {
				// An empty text value is treated as "no date" and keeps the sentinel. Any other
				// value must already be a boxed DateTime.
				if (controlValue.ToString().Length > 0)
				{
					dtControlValue = (DateTime)controlValue;
				}
			}
            else
            {
                returnedResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Control " + p_sControlID + " NOT FOUND in GetFormControlValue.");
            }
            p_dtControlValue = dtControlValue;
            return returnedResult;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Validation method for Bill Type.
        /// </summary>
        /// <param name="p_sControlValue">Bill type string.</param>
        /// <param name="p_iBillTypeKey">Bill type key.</param>
        /// <returns>Result object.</returns>
        private Result ValidateBillType(string p_sControlValue, ref int p_iBillTypeKey)
        {
            Result returnedResult = Result.Success;

            // A blank box yields key 1 without any lookup, and callers treat 1 as "not entered".
            int billTypeKey = 1;
            if (p_sControlValue.Trim() != NullDefault.StringDefault)
            {
                // Get the bill type collection component from the system.
                IBillTypeCollection billTypeCollection = this.NewComponent(m_BILLTYPESMoniker, CurrentUser) as IBillTypeCollection;
                if (billTypeCollection != null)
                {
                    returnedResult = billTypeCollection.LoadBillTypes(p_sControlValue, "ACTIVE");

                    // Make sure the bill types were loaded.
                    if (returnedResult.IsSuccess)
                    {
                        // Has a billType been retrieved?
                        if (returnedResult.IsNoDataFound)
                        {
                            // An unknown bill type is reported as a user error under
                            // m_iInvalidBillType with a localized message, not as a load failure.
                            returnedResult += ShowErrorMessage(m_iInvalidBillType, "INVALIDBillType");
                        }
                        else
                        {
                            // When several active bill types match the entered text, the first one
                            // loaded is used.
                            IBillType billType = billTypeCollection[0];
                            if (billType != null)
                            {
                                billTypeKey = billType.BillTypeKey;
                            }
                            else
                            {
                                returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "BillType is NULL in ValidateBillType.");
                            }
                        }
                    }
                    else
                    {
                        returnedResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "BillTypes LOAD FAILED in ValidateBillType.");
                    }
                }
                else
                {
                    returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "BillTypes is NULL in ValidateBillType.");
                }
            }
            p_iBillTypeKey = billTypeKey;
            return returnedResult;
        }

        /// <summary>
        /// Validation method for Billing Cycle.
        /// </summary>
        /// <param name="p_sControlValue">Billing cycle.</param>
        /// <returns>Result object.</returns>
        private Result ValidateBillingCycle(string p_sControlValue)
        {
            Result returnedResult = Result.Success;
            // A blank cycle code skips the lookup and passes.
            if (p_sControlValue.Trim() != NullDefault.StringDefault)
            {
                ICycle cycleObj = this.NewComponent(m_BILLINGCYCLEMoniker, CurrentUser) as ICycle;
                if (cycleObj != null)
                {
                    cycleObj.Code = p_sControlValue;
                    returnedResult = cycleObj.LoadByKey();
                    if (returnedResult.IsSuccess)
                    {
                        // Check that billing cycle existed in database.
                        if (returnedResult.IsNoDataFound)
                        {
                            // An unknown cycle code is reported as a user error under
                            // m_iInvalidBillingCycle.
                            returnedResult += ShowErrorMessage(m_iInvalidBillingCycle, "InvalidBillingCyle");
                        }
                    }
                    else
                    {
                        returnedResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "BillingCyle LOAD FAILED in ValidateBillingCycle.");
                    }
                }
                else
                {
                    returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "BillingCycle is NULL in ValidateBillingCycle.");
                }
            }
            return returnedResult;
        }

        /// <summary>
        /// Validation method for Bill Run.
        /// </summary>
        /// <param name="p_iControlValue">Bill run.</param>
        /// <returns>Result object.</returns>
        private Result ValidateBillRun(int p_iControlValue)
        {
            Result returnedResult = Result.Success;
            // The int sentinel skips the lookup and passes. Any other key must load a bill run, or
            // a user error under m_iInvalidBillRun is added.
            if (p_iControlValue != NullDefault.IntDefault)
            {
                IBillRun billRunObj = this.NewComponent(m_BILLRUNMoniker, CurrentUser) as IBillRun;
                if (billRunObj != null)
                {
                    billRunObj.BillRunKey = p_iControlValue;
                    returnedResult = billRunObj.LoadByKey();
                    if (returnedResult.IsSuccess)
                    {
                        // Check that bill run existed in database.
                        if (returnedResult.IsNoDataFound)
                        {
                            returnedResult += ShowErrorMessage(m_iInvalidBillRun, "InvalidBillRun");
                        }
                    }
                    else
                    {
                        returnedResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error, "BillRun LOAD FAILED in ValidateBillRun.");
                    }
                }
                else
                {
                    returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "BillRun is NULL in ValidateBillRun.");
                }
            }
            return returnedResult;
        }
        #endregion
        /// <summary>
        /// Return an error message back to the user.
        /// </summary>
        /// <param name="p_iErrorCode">Error code defined in this class.</param>
        /// <param name="p_sMessageId">Message key name in the System.resx.</param>
        /// <returns>Result object.</returns>
        private Result ShowErrorMessage(int p_iErrorCode, string p_sMessageId)
        {
            Result returnedResult = Result.Success;
            if (ServerApplication.Strings != null)
            {
                // p_sMessageId is both the lookup key and the ref target, so after a successful
                // load it holds the localized text instead of the key. When
                // ServerApplication.Strings is null, the key itself becomes the user message.
                returnedResult += ServerApplication.Strings.LoadLocalString(ref p_sMessageId, this, p_sMessageId, new string[0]);
            }
            if (returnedResult.IsSuccess)
            {
                // The message is raised as a user error under the caller's code, and only when
                // loading the text succeeded.
                returnedResult += new Result(p_iErrorCode, ResultSeverity.UserError, p_sMessageId);
            }
            return returnedResult;
        }

        /// <summary>
        /// Performs additional validations on the applet based on the selection on the client side which include
        /// calling methods to update the Bill Type hide control and the various calendars on the applets.
        /// </summary>
        /// <param name="p_bIsValidInput">OUT boolean value: True: valid input False: invalid input.</param>
        /// <param name="validationMessage">If the OUT parameter isValidInput is false, the validationMessage
        /// is the reason why.</param>
        /// <returns> Result Object. isSuccess = true if no server/client error occurred.
        /// Result Object. isSuccess = false if server/client error occurred. </returns>
        private Result ValidateDirectDebitRun(out bool p_bIsValidInput, out string validationMessage)
        {
            // Default to successful.
            Result returnedResult = Result.Success;
            validationMessage = NullDefault.StringDefault;
            bool isValid = false;

            // Starts true, and only the AlreadyScheduled and CriteriaNotEntered branches set it
            // false. A failed control read or lookup leaves it true and is reported through the
            // returned Result instead.
            p_bIsValidInput = true;

            int billTypeKey = NullDefault.IntDefault;
            int billRunKey = NullDefault.IntDefault;
            string billingCycle = NullDefault.StringDefault;
            string billType = NullDefault.StringDefault;
            DateTime extractDate = NullDefault.DateTimeDefault;

            // Get a new instance of the direct debit run.
            IDirectDebitRun directDebitRun = this.NewComponent<IDirectDebitRun>();

            bool showDateFields = (bool)GetStateValue(m_SVSHOWDATEFIELDS);

            // Retrieve the accounts bill run key value from the related edit box.
            returnedResult += GetFormControlValue(m_BILLRUNEditBox, ref billRunKey);

            // Only load the task if a valid bill run key was retrieved.
            if (billRunKey > 0)
            {
                // Set the bill run to what the user keyed in.
                directDebitRun.BillRun.BillRunKey = billRunKey;
            }
            else
            {
                // There is no information there, so default it.
                directDebitRun.BillRun.BillRunKey = 1;
            }

            // Retrieve the bill type key value from the related edit box.
            if (returnedResult.IsSuccess)
            {
                // The bill run box is read first. A key of zero or less has already been replaced
                // by 1 above, so the criteria test below treats it as not entered.
                returnedResult += GetFormControlValue(m_BILLTYPEEditBox, ref billType);

                // Validate the bill type.
                if (returnedResult.IsSuccess)
                {
                    // Set bill type key.
                    returnedResult += ValidateBillType(billType, ref billTypeKey);
                    if (returnedResult.IsSuccess)
                    {
                        directDebitRun.BillType.BillTypeKey = billTypeKey;
                    }
                }
            }

			// Retrieve the billing cycle key value from the related edit box.
			if (returnedResult.IsSuccess)
			{
				returnedResult += GetFormControlValue(m_CYCLEEditBox, ref billingCycle);
				if (returnedResult.IsSuccess)
				{
					directDebitRun.BillingCycle.Code = billingCycle;
				}
			}

			// Retrieve the extract date value from the related edit box.
			if (returnedResult.IsSuccess)
			{
				returnedResult += GetFormControlValue(m_EXTRACTDATEEditBox, ref extractDate);

				// Only do the setting if the date is not empty.
				if (returnedResult.IsSuccess && extractDate != NullDefault.DateTimeDefault)
				{
					// Set the true from and through date.
					directDebitRun.ExtractThroughDate = extractDate.AddDays(1).AddSeconds(-1);  // Changes date from mm/dd/yyyy 0:0:0 to mm/dd/yyyy
				}

				// IF the user has populated anything on the applet 
				if (directDebitRun.BillRun.BillRunKey > 1
                    || directDebitRun.BillType.BillTypeKey > 1
                    || directDebitRun.BillingCycle.Code != NullDefault.StringDefault)
				{
					// IF the showDateFields is true..
					if (showDateFields == true)
					{
						// Reached only when at least one criterion was entered. Bill run key 1 and
						// bill type key 1 are what this method and ValidateBillType substitute for
						// a blank box, so only keys above 1 count as entered. The duplicate check
						// runs only while date fields are shown.
						IDirectDebitRunCollection directDebitRunCollection = ServerApplication.NewComponent<IDirectDebitRunCollection>();

						returnedResult += directDebitRunCollection.CheckBeforeAddDirectDebitRun(directDebitRun, ref isValid);
						if (returnedResult.IsSuccess)
						{
							// A true isValid from CheckBeforeAddDirectDebitRun is turned into the
							// AlreadyScheduled message and the input is rejected. The Result
							// itself stays successful, so the caller decides through
							// p_bIsValidInput.
							if (isValid == true)
							{
								returnedResult += GetMessage("AlreadyScheduled", NullDefault.StringDefault, out validationMessage);
								p_bIsValidInput = false;
							}
						}
					}
				}
				else
				{
					// No bill run, bill type or billing cycle was entered, so the run is rejected
					// with CriteriaNotEntered instead of being scheduled with no criteria.
					returnedResult += GetMessage("CriteriaNotEntered", NullDefault.StringDefault, out validationMessage);
					p_bIsValidInput = false;
				}
			}
			return returnedResult;
        }

        /// <summary>
        /// Shows the bill type popup for the bill type edit box.
        /// </summary>
        /// <returns>Result Object. isSuccess = true if no server/client error occurred.
        /// Result Object. isSuccess = false if server/client error occurred.
        /// </returns>
        public Result OnClickBillTypePopup()
        {
            Result returnedResult = Result.Success;

            string billType = NullDefault.StringDefault;
            returnedResult = GetFormControlValue(m_BILLTYPEEditBox, ref billType);

            if (returnedResult.IsSuccess)
            {
                // Show the bill type popup
                returnedResult = returnedResult + CallChildApplet(m_BILLTYPEPOPUPAPPLETMoniker, new EventDelegate(OnBillTypePopupClose)
                    , billType);
            }
            return returnedResult;
        }

        /// <summary>
        /// Method to retrieve the selected bill type and populate the applet.
        /// </summary>
        /// <param name="p_arrBillType">Out parameter: bill type grid.</param>
        /// <returns>A Result object containing the outcome of the call.</returns>
        public Result OnBillTypePopupClose(params object[] p_arrBillType)
        {
            // Default to success
            Result returnedResult = Result.Success;
            // A null or empty argument list returns success without changes. A first argument that
            // is not a GridState is reported as an error.
            if (p_arrBillType != null && p_arrBillType.Length > 0)
            {
                GridState gridState = p_arrBillType[0] as GridState;
                if (gridState != null)
                {
                    if (gridState.SelectedRows.Count > 0)
                    {
                        // Only the first selected row is used, and its BillType column text fills
                        // the bill type box. Focus is then moved back to that box. No selection
                        // leaves the form unchanged and returns success.
                        returnedResult = SetControlValueContaining(m_BILLTYPEEditBox, Converter.CastToString(gridState.SelectedRows[0].Cells.GetByInternalColumnID("BillType").Value));
                        if (returnedResult.IsSuccess)
                        {
                            // Set the focus to the bill type.
                            returnedResult += this.Page.AddCommand(new CmdSetFocus(this.GetDecoratedName(m_BILLTYPEEditBox)));
                        }
                    }
                }
                else
                {
                    returnedResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "GridState NOT FOUND in OnBillTypePopupClose.");
                }
            }

            return returnedResult;
        }

        /// <summary>
        /// Method to refresh the applet if the user click on the Bill Run Number popup.
        /// </summary>
        /// <returns>A Result object containing the outcome of the call.</returns>
        public Result OnClickBillRunNumberPopup()
        {
            // Default to success
            Result returnedResult = Result.Success;
            object controlValue = GetControlValueContaining(m_BILLRUNEditBox);
            // When the bill run box has no value, the popup is not opened and success is returned.
            if (controlValue != null)
            {
                int accountsBillRun = Converter.CastToInt(controlValue);

                // Show the bill run number popup.
                returnedResult = returnedResult + CallChildApplet(m_BILLRUNNUMBERPOPUPApplet, new EventDelegate(OnBillRunNumberPopupClosed)
                    , accountsBillRun);
            }
            return returnedResult;
        }

        /// <summary>
        /// Method to populate the applet if the user clicks on the Bill Run Number popup.
        /// </summary>
        /// <param name="p_SelectedBillRunInfo">Out parameter: bill run number grid.</param>
        /// <returns>A Result object containing the outcome of the call.</returns>
        public Result OnBillRunNumberPopupClosed(params object[] p_SelectedBillRunInfo)
        {
            // Default to success
            Result returnedResult = Result.Success;
            if (p_SelectedBillRunInfo != null && p_SelectedBillRunInfo.Length > 0)
            {
                GridState gridState = p_SelectedBillRunInfo[0] as GridState;
                if (gridState != null && gridState.SelectedRows.Count > 0)
                {
                    GridState.GridRow selectedRow = gridState.SelectedRows[0];
                    // The key comes from the "BillRun.BillRunKey" column of the first selected row
                    // and is written to the control named by VContext.SourceID. A missing grid or
                    // an empty selection leaves the form unchanged.
                    int billRunKey = Converter.CastToInt(selectedRow.Cells["BillRun.BillRunKey"].Value);
                    returnedResult = SetControlValue(VContext.SourceID, billRunKey);
                }
            }
            return returnedResult;
        }        
    }
}
