<%@ Control Language="C#" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%-- The layout of every page (usage type LAYOUT of the page identifier "layout"): the page head, the
     shop's name in the active language and the active currency. The positions' templates (header.ascx,
     leftbar.ascx, the main bar of the page, footer.ascx) are placed by the Include tags of the tag library. --%>
<script runat="server">
  ShopManager SM { get { return ((IInShopBasePage)Page).ShopManager; } }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
  <title><%= SM.GetTextValue("ShopName") %></title>
</head>
<body>
  <div id="layout" data-language="<%= SM.BusinessCore.ActiveLanguage.Code %>" data-currency="<%= SM.BusinessCore.PriceModule.ActiveCurrency.Code %>">
  </div>
</body>
</html>
