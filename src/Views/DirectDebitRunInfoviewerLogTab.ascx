<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunInfoviewerLogTab" %>
<wx:GroupArea ID="gaBatchLog" runat="server">
  <wx:Grid ID="grdBatchLog" runat="server">
    <wx:GridColumn ID="gcLogDate" runat="server" HeaderText="Date" />
    <wx:GridColumn ID="gcStatus" runat="server" HeaderText="Status" />
    <wx:GridColumn ID="gcNote" runat="server" HeaderText="Note" />
  </wx:Grid>
</wx:GroupArea>
