<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunInfoviewerPaymentBatches" %>
<wx:GroupArea ID="gaPaymentBatches" runat="server">
  <wx:Grid ID="gdPaymentBatches" runat="server">
    <wx:GridColumn ID="gcPaymentBatchKey" runat="server" HeaderText="Batch" />
    <wx:GridColumn ID="gcPaymentBatchNo" runat="server" HeaderText="Number" />
    <wx:GridColumn ID="gcExtractDate" runat="server" HeaderText="From" />
    <wx:GridColumn ID="gcBatchAmount" runat="server" HeaderText="Amount" />
    <wx:GridColumn ID="gcNoOfPaymentBatch" runat="server" HeaderText="Payments" />
    <wx:GridColumn ID="gcPosted" runat="server" HeaderText="Posted" />
  </wx:Grid>
</wx:GroupArea>
