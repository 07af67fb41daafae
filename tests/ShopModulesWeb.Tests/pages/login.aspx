<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: logs the session's visitor in, as the shop's login would (no login action is in the tree). --%>
<script runat="server">
  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    ShopManager.BusinessCore.LogOut();
    ShopManager.UpdateSessionParams(ShopManager.BusinessCore.Login(Request.QueryString["username"], Request.QueryString["password"]));
  }
</script>
<pre id="account"><%= ShopManager.BusinessCore.UserSession.UserAccount.Username %></pre>
