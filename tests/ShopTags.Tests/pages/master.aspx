<%@ Page Language="C#" MasterPageFile="~/scripts/tests/site.master" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a link in the content of a master page. --%>
<asp:Content ContentPlaceHolderID="Main" runat="server"><p id="link"><shop:Link Href="~/scripts/shop.aspx" runat="server">Obchod</shop:Link></p></asp:Content>
