<%@ Control Language="C#" %>
<%-- The layout of the catalogue's pages (usage type LAYOUT of the page identifiers productlist_catalogue,
     productlist_pricelist and productdetailsimple): the page head with the schema's style sheet and the
     positions, whose templates the Include tags place: the common header and footer, the catalogue's left
     bar (catalogueleftbar.ascx) and the page's main bar (productlist.ascx, productdetail.ascx). --%>
<!DOCTYPE html>
<html>
<head runat="server">
  <title><shop:GetText TextID="ShopName" runat="server" /></title>
  <shop:SchemaCSSLink Title="InShop" runat="server" />
</head>
<body>
  <div id="layout">
    <shop:IncludeHeader runat="server" />
    <p id="home"><a href='<shop:ShopUrl runat="server" />'><shop:GetText TextID="ShopName" runat="server" /></a></p>
    <shop:IncludeLeftBar runat="server" />
    <shop:IncludeMainBar runat="server" />
    <shop:IncludeFooter runat="server" />
  </div>
</body>
</html>
