<%@ Page Language="C#" Inherits="Welririx.Billing.DirectDebitRunInfoviewer" %>
<html><head><title>Direct Debit Run</title></head><body><form id="form1" runat="server">
<wx:GroupArea ID="gaDirectDebitRun" runat="server">
  <wx:TabPane ID="tpDirectDebitRun" runat="server">
    <wx:TabPage ID="tbpStatus" runat="server" Title="Status" Handler="OnClickStatusTab" />
    <wx:TabPage ID="tbpPaymentBatches" runat="server" Title="Payment Batches" Handler="OnClickPaymentBatchesTab" />
    <wx:TabPage ID="tbpPayments" runat="server" Title="Payments" Handler="OnClickPaymentTab" />
    <wx:TabPage ID="tbpBills" runat="server" Title="Bills" Handler="OnClickBillsTab" />
    <wx:TabPage ID="tbpPrenoteBanks" runat="server" Title="Prenote Banks" Handler="OnClickPrenoteBanksTab" />
    <wx:TabPage ID="tbpExceptions" runat="server" Title="Exceptions" Handler="OnClickExceptionTab" />
    <wx:TabPage ID="tbpComments" runat="server" Title="Comments" Handler="OnClickCommentsTab" />
    <wx:TabPage ID="tbpLog" runat="server" Title="Log" Handler="OnClickLogTab" />
  </wx:TabPane>
</wx:GroupArea>
<wx:NavigationBar ID="nbDirectDebitRunLookupInfoviewer" runat="server">
  <wx:Button ID="btnContinue" runat="server" Text="Continue" Handler="OnClickContinue" />
  <wx:Button ID="btnGenerate" runat="server" Text="Generate" Handler="OnClickGenerate" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnClickCancel" />
</wx:NavigationBar>
</form></body></html>
