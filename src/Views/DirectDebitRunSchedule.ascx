<%@ Control Language="C#" %>
<wx:GroupArea ID="gaDirectDebitRunSchedule" runat="server">
  <wx:EditBox ID="ebBillRun" runat="server" PopupHandler="OnClickBillRunNumberPopup" />
  <wx:EditBox ID="ebBillType" runat="server" PopupHandler="OnClickBillTypePopup" DataMember="DirectDebitRun" DataField="BillType.BillType" />
  <wx:EditBox ID="ebBillingCycle" runat="server" DataMember="DirectDebitRun" DataField="BillingCycle.Code" />
  <wx:EditBox ID="ebExtractDate" runat="server" DataType="Date" DataMember="DirectDebitRun" DataField="ExtractThroughDate" />
  <wx:CheckBox ID="chkGenerateFile" runat="server" Text="Generate ACH file" />
  <wx:RadioButtonList ID="rbProcessingMethod" runat="server" Handler="OnProcessingMethodChange">
    <asp:ListItem Value="0" Text="Process now" Selected="True" />
    <asp:ListItem Value="1" Text="Process at the start date time" />
  </wx:RadioButtonList>
  <wx:EditBox ID="ebDirectDebitRunStartDateTime" runat="server" DataType="DateTime" Enabled="false" DataMember="DirectDebitRun" DataField="Schedule.TimeSchedule.StartingDate" />
</wx:GroupArea>
