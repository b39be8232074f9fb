<%@ Control Language="C#" %>
<wx:Grid ID="gdExceptions" runat="server">
  <wx:GridColumn ID="gcExceptionDate" runat="server" HeaderText="Date" DataField="ExceptionDate" />
  <wx:GridColumn ID="gcAccount" runat="server" HeaderText="Account" DataField="Account" />
  <wx:GridColumn ID="gcDescription" runat="server" HeaderText="User exception" DataField="Description" />
</wx:Grid>
<wx:Grid ID="grdSystemExceptions" runat="server">
  <wx:GridColumn ID="gcLogDate" runat="server" HeaderText="Date" />
  <wx:GridColumn ID="gcSeverity" runat="server" HeaderText="Severity" />
  <wx:GridColumn ID="gcMessage" runat="server" HeaderText="System exception" />
</wx:Grid>
