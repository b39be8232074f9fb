<%@ Page Language="C#" Inherits="Welririx.Billing.DirectDebitRunSummary" %>
<html><head><title>Direct Debit Run Summary</title></head><body><form runat="server">
<wx:Label ID="lblDirectDebitRun" runat="server" Text="The direct debit run has finished." />
<wx:TextTemplate ID="ttTotalTime" runat="server">
  <wx:Label ID="lblTotalTime" runat="server" Text="Elapsed time:" /> <wx:Label ID="lblElapsedTime" runat="server" />
</wx:TextTemplate>
<wx:TextTemplate ID="ttCompletionTime" runat="server">
  <wx:Label ID="lblCompletiontime" runat="server" Text="Completed at:" /> <wx:Label ID="lblCompletedTime" runat="server" />
</wx:TextTemplate>
<wx:NavigationBar ID="nbCreateDirectDebitRunSummary" runat="server">
  <wx:Button ID="btnAddAnother" runat="server" Text="Add another direct debit run" Handler="OnClickAddAnotherDirectDebitRun" />
  <wx:Button ID="btnInfoviewer" runat="server" Text="View the direct debit run" Handler="OnClickDirectDebitRunInfoviewer" />
</wx:NavigationBar>
</form></body></html>
