<%@ Control Language="C#" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<div id="mainbar" class="enquiries">
  <h2>Polls</h2>
  <form runat="server">
    <admin:DrawDataGridViewForEnquiry ID="enquiries" runat="server">
      <Columns>
        <asp:BoundField DataField="IDEnquiry" HeaderText="ID" />
        <asp:TemplateField HeaderText="Question">
          <ItemTemplate><a href="scripts/shop.aspx?action=WebAdmin&amp;SubAction=EnquiryDetail&amp;ide=<%# Eval("IDEnquiry") %>"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Question"))) %></a></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="VisibilityFrom" HeaderText="From" />
        <asp:BoundField DataField="VisibilityTo" HeaderText="To" />
        <asp:ButtonField CommandName="ResetCount" Text="Reset the votes" />
      </Columns>
    </admin:DrawDataGridViewForEnquiry>
  </form>
</div>
