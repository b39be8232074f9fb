<%@ Control Language="C#" %>
<wx:EditBox ID="ebBillRunKey" runat="server" DataType="Integer" CommonID="BillRun.BillRunKey" />
<wx:Grid ID="gdBillRun" runat="server" From="BillRun LEFT JOIN BillType ON BillType.BillTypeKey = BillRun.BillTypeKey">
  <wx:GridColumn ID="gcBillRunKey" runat="server" HeaderText="Bill run" CommonID="BillRun.BillRunKey" />
  <wx:GridColumn ID="gcRunDate" runat="server" HeaderText="Run date" CommonID="BillRun.RunDate" />
  <wx:GridColumn ID="gcBillType" runat="server" HeaderText="Bill type" CommonID="BillType.BillType" />
  <wx:GridColumn ID="gcCycle" runat="server" HeaderText="Cycle" CommonID="BillRun.CycleCode" />
</wx:Grid>
