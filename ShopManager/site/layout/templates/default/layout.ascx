<%@ Control Language="C#" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%-- The layout of every page (usage type LAYOUT of the page identifier "layout"): the page head, the
     shop's name in the active language and the active currency, and the positions, whose templates
     (header.ascx, leftbar.ascx, the main bar of the page, footer.ascx) the Include tags of the tag library place. --%>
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
    <shop:IncludeHeader runat="server" />
    <shop:IncludeLeftBar runat="server" />
    <shop:IncludeMainBar runat="server" />
    <shop:IncludeFooter runat="server" />
  </div>
</body>
</html>
