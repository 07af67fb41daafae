<%@ Control Language="C#" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<div id="mainbar" class="partners">
  <h2>Partners</h2>
  <form runat="server">
    <admin:PartnersAdminGrid_ ID="partners" runat="server" />
  </form>
</div>
