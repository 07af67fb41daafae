<%@ Page Language="C#" %>
<%-- Test page: a tag on a page that is not a shop page (no IInShopBasePage); the tag makes its own ShopManager. --%>
<p id="label"><shop:Label runat="server">Text</shop:Label></p>
