<%@ Control Language="C#" Inherits="Welririx.Billing.DirectDebitRunInfoviewerStatus" %>
<wx:GroupArea ID="gaDirectDebitRunStatus" runat="server">
  <wx:GroupArea ID="gaDirectDebitRunDetails" runat="server">
    <wx:TextTemplate ID="ttTotalAccountsAndBills" runat="server"><wx:Label ID="lblTotalAccountsAndBills" runat="server" /></wx:TextTemplate>
    <wx:GroupArea ID="gaDirectDebitRunException" runat="server">
      <wx:TextTemplate ID="ttTotalException" runat="server"><wx:Label ID="lblTotalException" runat="server" /></wx:TextTemplate>
    </wx:GroupArea>
    <wx:Label ID="lblPayment" runat="server" />
    <wx:TextTemplate ID="ttAchCaption" runat="server" Visible="false"><wx:Label ID="lblAchCaption" runat="server" /></wx:TextTemplate>
    <wx:TextTemplate ID="ttServer" runat="server" Visible="false"><wx:Label ID="lblServer" runat="server" /></wx:TextTemplate>
    <wx:TextTemplate ID="ttACHPath" runat="server" Visible="false"><wx:Label ID="lblACHFilePath" runat="server" /></wx:TextTemplate>
    <wx:TextTemplate ID="ttFile" runat="server" Visible="false"><wx:Label ID="lblFile" runat="server" /></wx:TextTemplate>
  </wx:GroupArea>
  <wx:GroupArea ID="gaDirectDebitRunParameters" runat="server">
    <wx:EditBox ID="ebBillRun" runat="server" DataMember="DirectDebitRun" DataField="BillRun.BillRunKey" />
    <wx:EditBox ID="ebBillType" runat="server" DataMember="DirectDebitRun" DataField="BillType.BillType" />
    <wx:EditBox ID="ebCycle" runat="server" DataMember="DirectDebitRun" DataField="BillingCycle.Code" />
    <wx:SearchRange ID="srExtractDateRange" runat="server">
      <wx:EditBox ID="srExtractDateFrom" runat="server" />
      <wx:EditBox ID="srExtractDateTo" runat="server" />
    </wx:SearchRange>
  </wx:GroupArea>
  <wx:UserControlContainer ID="uccDirectDebitRunProgress" runat="server" />
  <wx:GroupArea ID="gaDirectDebitRunActivityStatus" runat="server" />
  <wx:GroupArea ID="gaDirectDebitRunActivity" runat="server">
    <wx:CheckBox ID="chkReRun" runat="server" Text="Run direct debit again" />
    <wx:CheckBox ID="chkRecreateACHFile" runat="server" Text="Recreate ACH file" />
    <wx:RadioButtonList ID="rbProcessingMethod" runat="server" Handler="OnProcessingMethodChange">
      <asp:ListItem Value="0" Text="Process now" Selected="True" />
      <asp:ListItem Value="1" Text="Process at the start date time" />
    </wx:RadioButtonList>
    <wx:EditBox ID="ebDirectDebitRunStartDateTime" runat="server" DataType="DateTime" Enabled="false" />
  </wx:GroupArea>
</wx:GroupArea>
