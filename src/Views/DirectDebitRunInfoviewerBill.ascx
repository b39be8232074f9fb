<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunInfoviewerBill" %>
<wx:GroupArea ID="gaDirectDebitRunBills" runat="server">
  <wx:Grid ID="gdBills" runat="server" DataMember="BillCollection">
    <wx:GridColumn ID="gcBillKey" runat="server" HeaderText="Bill" DataField="BillKey" />
    <wx:GridColumn ID="gcAccount" runat="server" HeaderText="Account" DataField="Account" />
    <wx:GridColumn ID="gcBillType" runat="server" HeaderText="Bill type" DataField="BillType" />
    <wx:GridColumn ID="gcExtractDate" runat="server" HeaderText="Bill date" DataField="BillDate" />
    <wx:GridColumn ID="gcIsPaid" runat="server" HeaderText="Paid" DataField="IsPaid" />
  </wx:Grid>
</wx:GroupArea>
