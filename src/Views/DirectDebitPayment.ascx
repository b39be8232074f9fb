<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitPayment" %>
<wx:GroupArea ID="gaLookupResults" runat="server">
  <wx:Grid ID="grdSearch" runat="server" DataMember="PaymentCollection">
    <wx:GridColumn ID="gcPaymentKey" runat="server" HeaderText="Payment" DataField="PaymentKey" />
    <wx:GridColumn ID="gcPaymentBatch" runat="server" HeaderText="Batch" DataField="PaymentBatch" />
    <wx:GridColumn ID="gcAcctKey" runat="server" HeaderText="Account" DataField="Account" />
    <wx:GridColumn ID="gcPaymentDate" runat="server" HeaderText="Date" DataField="PaymentDate" />
    <wx:GridColumn ID="gcAmount" runat="server" HeaderText="Amount" DataField="Amount" />
    <wx:GridColumn ID="gcStatus" runat="server" HeaderText="Status" DataField="Status" />
  </wx:Grid>
</wx:GroupArea>
