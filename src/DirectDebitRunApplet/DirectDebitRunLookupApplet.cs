/*
 * Runs the direct debit run lookup search screen. It points the search base class at the lookup
 * page, and on first load it sets the tab title and hides the select button. Each search is
 * limited to runs whose key is greater than 1. Three popup pairs let the user pick a bill type, a
 * direct debit run or a bill run: each OnClick method reads the current edit box value and opens a
 * child applet with a close callback, and that callback copies a value from the first selected
 * grid row back into a control. Failures are gathered into Result values with += rather than
 * thrown.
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
    public class DirectDebitRunLookupApplet : SearchApplet
    {
        #region Constants

        /// <summary>
        /// This file name is appended to PagePath by PageUrl.
        /// </summary>
        private const string m_DIRECTDEBITRUNLOOKUPPAGE = "DirectDebitRunLookup.ascx";
        /// <summary>
        /// The monikers here and below name the child applets opened through CallChildApplet.
        /// </summary>
        private const string m_DIRECTDEBITRUNKEYSEARCHAPPLETMoniker = "Welririx.Billing.DirectDebitRunKeySearchApplet";
        private const string m_BILLRUNNUMBERPOPUPApplet = "Welririx.Billing.BillRunNumberPopupApplet";
        private const string m_BILLTYPESEARCHAPPLETMoniker = "Welririx.Billing.TransactionLookupBillTypePopupApplet";

        /// <summary>
        /// These control IDs are what GetControlValueContaining and SetControlValueContaining are
        /// given.
        /// </summary>
        private const string m_DIRECTDEBITRUNKEYEditBox = "ebDirectDebitRunKey";
        private const string m_BILLTYPEEditBox = "ebBillType";

        /// <summary>
        /// Product family passed to the filter in PerformSearch.
        /// </summary>
        private const string m_PRODUCTFAMILY = "Billing";

        #endregion

        #region Properties

        protected override string PageUrl
        {
            get
            {
                // For example, a PagePath of "Pages" yields "Pages/DirectDebitRunLookup.ascx".
                return base.PagePath + @"/" + m_DIRECTDEBITRUNLOOKUPPAGE;
            }
        }

        #endregion

        #region Result Codes

        /// <summary>
        /// NOTFOUNDControl is raised when the navigation bar is missing, and NULLObject when a
        /// selected bill type cell is null.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NOTFOUNDControl = 0;
            public const long NULLObject = 1;
        };

        #endregion

        #region Methods

        protected override void CleanUpStateSettings()
        {
            // Only forwards to the base; this applet keeps no extra state to clear.
            base.CleanUpStateSettings();
        }

        //***********************
        public override Result InitView()
        {
            //***********************
            var r = Result.Success;

            r += this.InitView(false, this.PageUrl);

            return r;
        }

        //***********************
        protected override Result InitialLoad()
        {
            //***********************
            var r = Result.Success;

            r += base.InitialLoad();
            // The later steps run only while earlier ones succeeded, so a failed base load leaves
            // the title and buttons untouched.
            if (r.IsSuccess)
            {
                r += this.SetViewTabTitle("Lookup Direct Debit Run");
            }

            if (r.IsSuccess)
            {
                //  Change the ok button to not be visible since there's no information to select
                r += this.SetNavigationBarButtons();
            }

            return r;
        }

        //***********************
        public override Result PerformSearch()
        {
            //***********************
            var r = Result.Success;

            // Exclude the Core Reserved Records
            var objCoreReservedFilter = new DBOperativeCollection();
            // With GreaterThan 1, a run with key 1 is dropped and key 2 is returned.
            objCoreReservedFilter.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "DirectDebitRun.DirectDebitRunKey", ComparisonOperator.GreaterThan, 1));
            r += this.PerformSearch(objCoreReservedFilter, false);

            return r;
        }

        //**********************
        public Result OnClickBillTypePopup()
        {
            //**********************
            Result res = Result.Success;

            // The current edit box text is passed to the popup as its argument.
            string strBillType = Converter.CastToString(this.GetControlValueContaining(m_BILLTYPEEditBox));

            // OnBillTypePopupClose runs when the popup closes.
            res += this.CallChildApplet(m_BILLTYPESEARCHAPPLETMoniker, new EventDelegate(this.OnBillTypePopupClose), strBillType);

            return res;
        }

        //**********************
        public Result OnBillTypePopupClose(params object[] p_BillType)
        {
            //**********************
            Result res = Result.Success;

            // A null or empty argument list, a first item that is not a GridState, or no selected
            // rows all return Success without changing anything.
            if ((p_BillType != null) && (p_BillType.Length > 0) && (p_BillType[0] is GridState))
            {
                var objGridState = p_BillType[0] as GridState;

                if (objGridState.SelectedRows.Count > 0)
                {
                    // Only the first selected row is used.
                    object value = objGridState.SelectedRows[0].Cells["BillType.BillType"].Value;

                    if (value != null)
                    {
                        res += this.SetControlValueContaining(m_BILLTYPEEditBox, Converter.CastToString(value));
                    }
                    else
                    {
                        // A null cell leaves the edit box as it was and returns an Error result.
                        res += new Result(this, ResultCodesApplet.NULLObject, ResultSeverity.Error, "NULL objBillType object in OnBillTypePopupClose().");
                    }
                }
            }

            return res;
        }

        //**********************
        public Result OnClickDirectDebitRunPopup()
        {
            //**********************
            Result res = Result.Success;

            string strDirectDebitRunKey = Converter.CastToString(this.GetControlValueContaining(m_DIRECTDEBITRUNKEYEditBox));

            // OnCloseDirectDebitRunPopup receives the popup's selection.
            res += this.CallChildApplet(m_DIRECTDEBITRUNKEYSEARCHAPPLETMoniker, new EventDelegate(this.OnCloseDirectDebitRunPopup), strDirectDebitRunKey);

            return res;
        }

        //**********************
        public Result OnCloseDirectDebitRunPopup(params object[] p_objDirectDebitRun)
        {
            //**********************
            Result res = Result.Success;

            // The first argument must be a GridState; otherwise Success is returned unchanged.
            if (p_objDirectDebitRun.Length > 0 && p_objDirectDebitRun[0] is GridState)
            {
                var objGridState = p_objDirectDebitRun[0] as GridState;
                if (objGridState != null && objGridState.SelectedRows.Count > 0)
                {
                    var objSelectedRow = objGridState.SelectedRows[0];
                    // The key is cast to int and written to the control whose ID is
                    // VContext.SourceID, not to ebDirectDebitRunKey by name.
                    int intDirectDebitRunKey = Converter.CastToInt(objSelectedRow.Cells["DirectDebitRun.DirectDebitRunKey"].Value);

                    //  set DirectDebitRunKey
                    res += this.SetControlValue(VContext.SourceID, intDirectDebitRunKey);
                }
            }

            return res;
        }

        /*************************************************
        '  Purpose:		Show a popup screen that allows
        '              the user to select from the valid
        '              Bill Run Numbers
        '  Assumptions:	None
        '  Effects:		None
        '  Inputs:		None
        '  Returns:
        **************************************************/
        public Result OnClickBillRunNumberPopup()
        {
            //**********************
            Result res = Result.Success;

            var value = GetControlValueContaining("ebBillRunKey");

            // If the bill run key box gives null, no popup opens and Success is returned.
            if (value != null)
            {
                var intBillRunKey = Converter.CastToInt(value);
                // The current key is converted to int before it is passed to the popup.
                res += this.CallChildApplet(m_BILLRUNNUMBERPOPUPApplet, new EventDelegate(this.OnBillRunNumberPopupClosed), intBillRunKey);
            }

            return res;
        }

        /*************************************************
        '  Purpose:		Takes the Bill Run selected in the
        '              Bill Run Number popup
        '  Assumptions:	None
        '  Effects:		None
        '  Inputs:
        '  Returns:
        **************************************************/
        public Result OnBillRunNumberPopupClosed(params object[] p_SelectedBillRunInfo)
        {
            //**********************
            Result res = Result.Success;

            if (p_SelectedBillRunInfo != null && p_SelectedBillRunInfo.Length > 0)
            {
                // The as cast yields null for non-GridState items, so the null check below also
                // rejects wrong types.
                var objGridState = p_SelectedBillRunInfo[0] as GridState;
                if (objGridState != null && objGridState.SelectedRows.Count > 0)
                {
                    var objSelectedRow = objGridState.SelectedRows[0];

                    //  set BillRunKey
                    int intBillRunKey = Converter.CastToInt(objSelectedRow.Cells["BillRun.BillRunKey"].Value);
                    // Plain assignment replaces res; since res is still Success here, the outcome
                    // is just SetControlValue's result.
                    res = this.SetControlValue(VContext.SourceID, intBillRunKey);
                }
            }

            return res;
        }

        #endregion

        #region Private Methods

        //*********************
        private Result SetNavigationBarButtons()
        {
            //*********************
            var r = Result.Success;

            var barObject = this.FindControl("SearchDefaultNavBar") as NavigationBar;

            if (barObject != null)
            {
                // Each child of the bar is treated as a Button; only the one with ID
                // SearchSelectButton is hidden.
                foreach (Button btn in barObject.Controls)
                {
                    if (btn.ID.Equals("SearchSelectButton"))
                    {
                        btn.Visible = false;
                    }
                }
            }
            else
            {
                // A missing bar becomes an Error that InitialLoad adds to its own result.
                r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Navigation Bar control [SearchDefaultNavBar] could not be referenced in SetNavigationBarButtons().");
            }

            return r;
        }

        #endregion

    }
}
