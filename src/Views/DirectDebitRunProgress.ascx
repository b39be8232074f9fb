<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunProgress" %>
<wx:GroupArea ID="gaBillRunProgress" runat="server">
  <wx:Label ID="lblProgress" runat="server" Text="Progress:" />
  <wx:Label ID="lblPercentageProgress" runat="server" />
  <wx:Label ID="lblBillsProcessed" runat="server" Text="Bills processed:" />
  <wx:Label ID="lblProcessedBillsNo" runat="server" />
  <wx:Label ID="lblOutOf" runat="server" Text="of" />
  <wx:Label ID="lblTotalBill" runat="server" />
  <wx:Label ID="lblAccountsProcessed" runat="server" />
  <wx:Label ID="lblTotalAccounts" runat="server" />
  <wx:Label ID="lblPrenotedAccounts" runat="server" />
  <wx:Label ID="lblTotalPrenotedAccounts" runat="server" />
  <wx:Button ID="btnRefresh" runat="server" Text="Refresh" Handler="OnClickRefresh" />
</wx:GroupArea>
