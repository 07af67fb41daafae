<%@ Control Language="C#" %>
<%-- The detail of a product (action DoViewProductDetail): its name, catalogue number and description, the
     catalogue price and the price after discounts (with and without VAT) in the active currency, the day it
     was added and whether it is in stock; links to the product's discussion and to the form of a new item. --%>
<div id="mainbar">
  <h2 id="name"><shop:GetProduct Property="Name" runat="server" /></h2>
  <p id="number"><shop:GetProduct Property="CatalogueNumber" runat="server" /></p>
  <p id="description"><shop:GetProduct Property="Description" runat="server" /></p>
  <p id="catalogueprice"><shop:GetProduct Property="CataloguePriceWithVat" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="price"><shop:GetProduct Property="RoundedCustomerPriceWithVat" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="pricewithoutvat"><shop:GetProduct Property="RoundedCustomerPrice" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></p>
  <p id="added"><shop:FormatDate Value='shop:GetProduct(Property="AddedOn")' Format="yyyy-MM-dd" runat="server" /></p>
  <p id="stock"><shop:If Parameter1='shop:GetProduct(Property="AmountInStore")' Operator=">" Parameter2="0" SuccessResult="In stock" AlternativeResult="Not in stock" runat="server" /></p>
  <p id="discussion"><a href='scripts/shop.aspx?action=GetDiscussions&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'>Discussion</a>
    <a href='scripts/shop.aspx?action=ShowDiscForm&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'>New item</a></p>
</div>
