<%@ Control Language="C#" %>
<div id="mainbar" class="error">
  <h2><shop:GetText TextID="Error" runat="server" /></h2>
</div>
