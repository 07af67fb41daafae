<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: the text tags the catalogue module answers (the layout of the start page is placed too). --%>
<div id="texts">
<p id="textlen"><shop:TextLen Value="Levandule" runat="server" /></p>
<p id="module"><shop:ModuleIsActivated Property="CatalogueModule" runat="server" /></p>
<p id="nomodule"><shop:ModuleIsActivated Property="NoSuchModule" runat="server" /></p>
<p id="evaluate"><shop:Evaluate Parameter1="10" Operator="&lt;" Parameter2="9" runat="server" /></p>
<p id="if"><shop:If Parameter1="abc" Parameter2="ABC" SuccessResult="same" AlternativeResult="different" runat="server" /></p>
<p id="date"><shop:FormatDate Value="2024-03-05" Format="dd.MM.yyyy" runat="server" /></p>
</div>
