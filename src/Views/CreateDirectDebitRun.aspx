<%@ Page Language="C#" Inherits="Welririx.Billing.CreateDirectDebitRun" %>
<html><head><title>Create Direct Debit Run</title></head><body><form runat="server">
<wx:NavigationBar ID="NavBar" runat="server">
  <wx:Button ID="btnGenerate" runat="server" Text="Generate" Handler="OnClickGenerate" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="HaltDirectDebitRun" Enabled="false" />
</wx:NavigationBar>
<wx:UserControlContainer ID="uccDirectDebitSchedule" runat="server" />
<wx:UserControlContainer ID="uccDirectDebitRunProgress" runat="server" />
</form></body></html>
