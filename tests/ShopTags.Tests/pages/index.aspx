<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: an index tag whose text holds braces beside a nested tag. --%>
<p id="index"><shop:GetIndexMultiple runat="server">a {b} <shop:GetLanguage Property="Code" runat="server" /></shop:GetIndexMultiple></p>
