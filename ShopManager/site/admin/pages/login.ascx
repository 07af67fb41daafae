<%@ Control Language="C#" %>
<%-- Shown by WebAdmin to a visitor who is not an administrator or merchant: the shop's login, then WebAdmin again. --%>
<div id="mainbar" class="login">
  <h2>Web administration: log in</h2>
  <p>Only an administrator or a merchant may administer the shop.</p>
  <p class="error"><shop:ErrorMessages Property="UserError" runat="server" /></p>
  <form method="post" action="scripts/shop.aspx">
    <input type="hidden" name="action" value="Login" />
    <input type="hidden" name="nextaction" value="WebAdmin" />
    <label>User name <input type="text" name="username" /></label>
    <label>Password <input type="password" name="password" /></label>
    <input type="submit" value="Log in" />
  </form>
</div>
