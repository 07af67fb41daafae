<%@ Control Language="C#" %>
<%-- The header of every page: the shop's name, a link to the start page, the choice of the language
     (links of the profile's languages) and of the currency (the currencies of the active language), and the
     search of products by their name (action DoSearch). --%>
<div id="header">
  <h1><a href='<shop:ShopUrl runat="server" />'><shop:GetText TextID="ShopName" runat="server" /></a></h1>
  <div id="languages"><shop:LanguageSelect runat="server" /></div>
  <div id="currencies"><shop:CurrencySelect runat="server" /></div>
  <form id="search" method="get" action="scripts/shop.aspx"><div>
    <input type="hidden" name="action" value="DoSearch" /><input type="text" name="ProductName" /> <input type="submit" value='<shop:GetText TextID="Search" runat="server" />' />
  </div></form>
</div>
