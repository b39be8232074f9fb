<%@ Control Language="C#" %>
<wx:EditBox ID="ebBillType" runat="server" CommonID="BillType.BillType" />
<wx:Grid ID="gdBillType" runat="server" From="BillType">
  <wx:GridColumn ID="BillType" runat="server" HeaderText="Bill type" CommonID="BillType.BillType" />
  <wx:GridColumn ID="BillTypeKey" runat="server" HeaderText="Key" CommonID="BillType.BillTypeKey" />
  <wx:GridColumn ID="Status" runat="server" HeaderText="Status" CommonID="BillType.Status" />
</wx:Grid>
