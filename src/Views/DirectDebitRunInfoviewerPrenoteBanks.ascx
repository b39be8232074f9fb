<%@ Control Language="C#" %>
<wx:Grid ID="gdPrenotesBanks" runat="server">
  <wx:GridColumn ID="gcIdentityBankingKey" runat="server" HeaderText="Key" />
  <wx:GridColumn ID="gcIdentity" runat="server" HeaderText="Identity" />
  <wx:GridColumn ID="gcBankName" runat="server" HeaderText="Bank" />
  <wx:GridColumn ID="gcBankBranch" runat="server" HeaderText="Branch" />
  <wx:GridColumn ID="gcBankAccountName" runat="server" HeaderText="Name on account" />
  <wx:GridColumn ID="gcBankAccountNo" runat="server" HeaderText="Account number" />
</wx:Grid>
