<%@ Control Language="C#" %>
<wx:EditBox ID="ebComments" runat="server" TextMode="MultiLine" />
