<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunLookup" %>
<wx:GroupArea ID="gaDirectDebitRunLookupOptions" runat="server">
  <wx:EditBox ID="ebDirectDebitRunKey" runat="server" DataType="Integer" CommonID="DirectDebitRun.DirectDebitRunKey" PopupHandler="OnClickDirectDebitRunPopup" />
  <wx:EditBox ID="ebBillRunKey" runat="server" DataType="Integer" CommonID="DirectDebitRun.BillRunKey" PopupHandler="OnClickBillRunNumberPopup" />
  <wx:EditBox ID="ebBillType" runat="server" CommonID="BillType.BillType" PopupHandler="OnClickBillTypePopup" />
  <wx:EditBox ID="ebBillingCycle" runat="server" CommonID="DirectDebitRun.CycleCode" />
  <wx:SearchRange ID="srExtractDateRange" runat="server">
    <wx:EditBox ID="srExtractDateFrom" runat="server" DataType="Date" CommonID="DirectDebitRun.ExtractThroughDate" Lower="true" />
    <wx:EditBox ID="srExtractDateTo" runat="server" DataType="Date" CommonID="DirectDebitRun.ExtractThroughDate" Upper="true" />
  </wx:SearchRange>
  <wx:SearchRange ID="srRunDate" runat="server">
    <wx:EditBox ID="srRunDateFrom" runat="server" DataType="Date" CommonID="DirectDebitRun.StartDateTime" Lower="true" />
    <wx:EditBox ID="srRunDateTo" runat="server" DataType="Date" CommonID="DirectDebitRun.StartDateTime" Upper="true" />
  </wx:SearchRange>
</wx:GroupArea>
<wx:GroupArea ID="gaDirectDebitRunResult" runat="server">
  <wx:Grid ID="gdDirectDebitRun" runat="server" From="DirectDebitRun LEFT JOIN BillType ON BillType.BillTypeKey = DirectDebitRun.BillTypeKey">
    <wx:GridColumn ID="gcDirectDebitRunKey" runat="server" HeaderText="Run" CommonID="DirectDebitRun.DirectDebitRunKey" />
    <wx:GridColumn ID="gcRunDate" runat="server" HeaderText="Run date" CommonID="DirectDebitRun.StartDateTime" />
    <wx:GridColumn ID="gcBillType" runat="server" HeaderText="Bill type" CommonID="BillType.BillType" />
    <wx:GridColumn ID="gcBillingCycle" runat="server" HeaderText="Cycle" CommonID="DirectDebitRun.CycleCode" />
    <wx:GridColumn ID="gcNoOfBills" runat="server" HeaderText="Bills" CommonID="DirectDebitRun.NumberOfBills" />
    <wx:GridColumn ID="gcNoOfBillingAccounts" runat="server" HeaderText="Billing accounts" CommonID="DirectDebitRun.NumberOfAccounts" />
    <wx:GridColumn ID="gcNoOfPrenoteBankAccounts" runat="server" HeaderText="Prenote bank accounts" CommonID="DirectDebitRun.PreNoteBankAccountCount" />
    <wx:GridColumn ID="gcNoOfACHEntries" runat="server" HeaderText="ACH entries" CommonID="DirectDebitRun.ACHEntryCount" />
    <wx:GridColumn ID="gcTotalACHAmount" runat="server" HeaderText="Total ACH amount" CommonID="DirectDebitRun.ACHEntryAmount" />
  </wx:Grid>
</wx:GroupArea>
