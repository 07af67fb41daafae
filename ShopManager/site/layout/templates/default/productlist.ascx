<%@ Control Language="C#" %>
<%-- The product list of a level (action DoChangeLevel): the level's name and sub-levels, its products with
     their catalogue number and price with VAT, each a link to the product's detail. --%>
<div id="mainbar">
  <h2 id="level"><shop:GetLevel Property="Name" runat="server" /></h2>
  <ul id="sublevels"><shop:LevelList runat="server"><TagBody><li><shop:LevelUrl runat="server"><shop:GetLevel Property="Name" runat="server" /></shop:LevelUrl></li></TagBody></shop:LevelList></ul>
  <shop:ProductList FormDisabled="true" Size="20" runat="server">
    <TagHeader><table id="products"></TagHeader>
    <TagBody><tr class="product"><td class="name"><shop:Link runat="server"><shop:GetProduct Property="Name" runat="server" /></shop:Link></td><td class="number"><shop:GetProduct Property="CatalogueNumber" runat="server" /></td><td class="price"><shop:GetProduct Property="RoundedCustomerPriceWithVat" runat="server" /> <shop:GetCurrency Property="Symbol" runat="server" /></td></tr></TagBody>
    <TagFooter></table></TagFooter>
    <Empty><p id="noproducts">-</p></Empty>
  </shop:ProductList>
</div>
