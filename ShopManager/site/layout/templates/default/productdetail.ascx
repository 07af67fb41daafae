<%@ Control Language="C#" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%@ Import Namespace="Quaretix.InShop.Modules" %>
<%-- The detail of a product (action DoViewProductDetail): its name, catalogue number and description, the
     catalogue price and the price after discounts (with and without VAT) in the active currency, the day it
     was added and whether it is in stock; links to the product's discussion and to the form of a new item. --%>
<script runat="server">
  ShopManager SM { get { return ((IInShopBasePage)Page).ShopManager; } }

  /// <summary>Whether the product's amount in store is more than 0.</summary>
  bool InStock()
  {
    InShopModuleParametersTable parameters = new InShopModuleParametersTable();
    parameters.Add("Property", "AmountInStore");
    return Convert.ToDecimal(SM.ProcessTag("GetProduct", parameters)) > 0;
  }
</script>
<div id="mainbar">
  <h2 id="name"><shop:GetProduct Property="Name" runat="server" /></h2>
  <p id="number"><shop:GetProduct Property="CatalogueNumber" runat="server" /></p>
  <p id="description"><shop:GetProduct Property="Description" runat="server" /></p>
  <p id="catalogueprice"><shop:GetProduct Property="CataloguePriceWithVat" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="price"><shop:GetProduct Property="RoundedCustomerPriceWithVat" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="pricewithoutvat"><shop:GetProduct Property="RoundedCustomerPrice" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="added"><shop:FormatDate Value='shop:GetProduct(Property="AddedOn")' Format="yyyy-MM-dd" runat="server" /></p>
  <p id="stock"><% if (InStock()) { %><shop:GetText TextID="Product_InStock" runat="server" /><% } else { %><shop:GetText TextID="Product_NotInStock" runat="server" /><% } %></p>
  <p id="discussion"><a href='scripts/shop.aspx?action=GetDiscussions&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'><shop:GetText TextID="Product_Discussion" runat="server" /></a>
    <a href='scripts/shop.aspx?action=ShowDiscForm&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'><shop:GetText TextID="Disc_NewItem" runat="server" /></a></p>
</div>
