<%@ Control Language="C#" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<div id="mainbar" class="news">
  <h2>News</h2>
  <form runat="server">
    <admin:DrawDataGridViewForNews ID="news" runat="server">
      <Columns>
        <asp:BoundField DataField="intNewsID" HeaderText="ID" />
        <asp:BoundField DataField="strText" HeaderText="Text" />
        <asp:BoundField DataField="datVisibilityFrom" HeaderText="From" />
        <asp:BoundField DataField="datVisibilityTo" HeaderText="To" />
      </Columns>
    </admin:DrawDataGridViewForNews>
  </form>
</div>
