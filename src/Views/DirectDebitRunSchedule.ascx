<%@ Control Language="C#" %>
<wx:GroupArea ID="gaDirectDebitRunSchedule" runat="server">
  <wx:EditBox ID="ebBillRun" runat="server" PopupHandler="OnClickBillRunNumberPopup" />
  <wx:EditBox ID="ebBillType" runat="server" PopupHandler="OnClickBillTypePopup" />
  <wx:EditBox ID="ebBillingCycle" runat="server" />
  <wx:EditBox ID="ebExtractDate" runat="server" DataType="Date" />
  <wx:CheckBox ID="chkGenerateFile" runat="server" Text="Generate ACH file" />
  <asp:RadioButtonList ID="rbProcessingMethod" runat="server">
    <asp:ListItem Value="0" Text="Process now" Selected="True" />
    <asp:ListItem Value="1" Text="Process at the start date time" />
  </asp:RadioButtonList>
  <wx:EditBox ID="ebDirectDebitRunStartDateTime" runat="server" DataType="DateTime" />
</wx:GroupArea>
