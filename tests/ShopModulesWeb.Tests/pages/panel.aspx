<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<%-- Test page: a panel of the web administration with a paragraph inside. --%>
<form runat="server">
  <admin:Panel ID="box" runat="server"><p>Panel content</p></admin:Panel>
</form>
