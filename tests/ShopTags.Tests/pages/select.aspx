<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a select with neither a value in the page cache nor a default value. --%>
<form id="form" runat="server"><p id="select"><shop:Select Name="sort" runat="server"><option value="a">A</option></shop:Select></p></form>
