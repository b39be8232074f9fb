<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stand-in for the Welririx platform: the search frame that search applets are shown in. --%>
<html><body><form runat="server">
<wx:NavigationBar ID="SearchDefaultNavBar" runat="server">
  <wx:Button ID="SearchButton" runat="server" Text="Search" Handler="PerformSearch" />
  <wx:Button ID="SearchSelectButton" runat="server" Text="Select" Handler="Select" />
</wx:NavigationBar>
<wx:UserControlContainer ID="uccSearch" runat="server" />
</form></body></html>
