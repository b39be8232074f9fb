<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stand-in for the Welririx platform: the batch manager calendar's frame for a task's condition. --%>
<html><body><form runat="server">
<wx:UserControlContainer ID="uccTask" runat="server" />
<wx:Button ID="btnSaveTask" runat="server" Text="Save" Handler="OnClickSaveTask" />
</form></body></html>
