<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a product list of the level whose page size is the tag's ItemsCountOnPage (no Size). --%>
<ul id="list"><shop:ProductList FormDisabled="true" ItemsCountOnPage="1" runat="server"><TagBody><li><shop:GetProduct Property="CatalogueNumber" runat="server" /></li></TagBody></shop:ProductList></ul>
