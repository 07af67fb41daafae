<%@ Control Language="C#" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<div id="mainbar" class="enquiry">
  <h2>Poll</h2>
  <form runat="server">
    <admin:DetailDetailsViewForEnquiry ID="enquiry" runat="server">
      <Fields>
        <asp:BoundField DataField="Question" HeaderText="Question" />
        <asp:BoundField DataField="Answer1" HeaderText="Answer 1" />
        <asp:BoundField DataField="Count1" HeaderText="Votes" />
        <asp:BoundField DataField="Answer2" HeaderText="Answer 2" />
        <asp:BoundField DataField="Count2" HeaderText="Votes" />
        <asp:BoundField DataField="Answer3" HeaderText="Answer 3" />
        <asp:BoundField DataField="Count3" HeaderText="Votes" />
      </Fields>
    </admin:DetailDetailsViewForEnquiry>
  </form>
  <admin:DetailGraphEnquiry ID="graph" runat="server" />
</div>
