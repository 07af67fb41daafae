<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a check box that keeps its state in the shop's view state. --%>
<form id="form" runat="server"><shop:CheckBox Name="news" runat="server" /></form>
