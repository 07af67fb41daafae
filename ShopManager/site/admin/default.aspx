<%@ Page Language="C#" %>
<%-- The web administration's address the Designer opens ("Správa objednávek na webu", <shop>/inshop/admin/default.aspx):
     it leads to the shop's web administration. --%>
<% Response.Redirect("~/scripts/shop.aspx?action=WebAdmin"); %>
