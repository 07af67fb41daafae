<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<%-- Test page: the web administration's polls grid with a delete button on each row. --%>
<form runat="server">
  <admin:DrawDataGridViewForEnquiry ID="enquiries" runat="server">
    <Columns>
      <asp:BoundField DataField="IDEnquiry" HeaderText="ID" />
      <asp:ButtonField CommandName="Delete" Text="Delete" />
    </Columns>
  </admin:DrawDataGridViewForEnquiry>
</form>
