<%@ Control Language="C#" Inherits="DirectDebitRunApplet.CreateDirectDebitRunTaskManager" %>
<wx:EditBox ID="ebBillType" runat="server" PopupHandler="OnClickBillTypePopup" />
<wx:EditBox ID="ebBillingCycle" runat="server" />
<wx:EditBox ID="ebBillRun" runat="server" PopupHandler="OnClickBillRunNumberPopup" />
<wx:EditBox ID="ebExtractDate" runat="server" DataType="Date" />
<wx:EditBox ID="ebCommitInterval" runat="server" DataType="Integer" />
<wx:CheckBox ID="chkGenerateFile" runat="server" Text="Generate ACH file" />
