<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a shop page whose action's errors are listed (the discussion form shows them to the visitor). --%>
<script runat="server">
  string Errors()
  {
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    Quaretix.InShop.Modules.Error error = ShopManager.GetLastError();
    if (error != null)
      sb.Append(error.LastException.GetType().Name).Append('\n');
    return sb.ToString();
  }
</script>
<pre id="errors"><%= Errors() %></pre>
