<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: tags of the tag library on a page of the shop (the layout of the start page is placed too). --%>
<div id="tags">
<p id="text"><shop:GetText TextID="ShopName" runat="server" /></p>
<p id="language"><shop:GetLanguage Property="Code" runat="server" /></p>
<p id="languageselect"><shop:LanguageSelect runat="server" /></p>
<ul id="languages"><shop:LanguageList runat="server"><TagBody><li><shop:GetLanguage Property="Code" runat="server" /></li></TagBody></shop:LanguageList></ul>
<ul id="currencies"><shop:CurrencyList runat="server"><TagBody><li><shop:GetCurrency Property="Code" runat="server" /></li></TagBody></shop:CurrencyList></ul>
<div id="positions"><shop:IncludeHeader runat="server" /><shop:IncludeLeftBar runat="server" /><shop:IncludeMainBar runat="server" /><shop:IncludeFooter runat="server" /></div>
<div id="path"><shop:IncludeTemplate TemplatePath="error" runat="server" /></div>
</div>
