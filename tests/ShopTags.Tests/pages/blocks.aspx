<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%-- Test page: a block given as the tag's inner markup, placed by InsertBlock. --%>
<shop:DefineBlock BlockName="note" runat="server"><b>Note</b></shop:DefineBlock>
<p id="block"><shop:InsertBlock BlockName="note" runat="server" /></p>
