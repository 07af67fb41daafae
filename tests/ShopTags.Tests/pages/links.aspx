<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: linked images with extra query parameters, with and without a link address. --%>
<p id="withurl"><shop:IncludeLinkedImage ImageUrl="layout/img/1px.gif" NavigateUrl="shop.aspx?action=a" OtherQueryParams="p=1" runat="server" /></p>
<p id="withouturl"><shop:IncludeLinkedImage ImageUrl="layout/img/1px.gif" OtherQueryParams="p=1" runat="server" /></p>
