<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Enquiry" %>
<%-- Test page: a shop page with the poll box on it, as a template places it (IncludeEnquiry). --%>
<enq:IncludeEnquiry runat="server" />
