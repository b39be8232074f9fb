<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunKeySearch" %>
<wx:SearchGridLayout ID="sglDirectDebitRun" runat="server">
  <wx:EditBox ID="ebDirectDebitRunKey" runat="server" DataType="Integer" CommonID="DirectDebitRun.DirectDebitRunKey" />
  <wx:Grid ID="gdDirectDebitRun" runat="server" From="DirectDebitRun">
    <wx:GridColumn ID="gcDirectDebitRunKey" runat="server" HeaderText="Run" CommonID="DirectDebitRun.DirectDebitRunKey" />
  </wx:Grid>
</wx:SearchGridLayout>
