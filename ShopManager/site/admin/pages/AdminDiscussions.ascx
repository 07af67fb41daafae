<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- The discussion items of the product forum for the merchant (AdminDiscussions action; its settings: order,
     shown items, filter), newest thread first. --%>
<div id="mainbar" class="admindiscussions">
  <h2>Discussions</h2>
  <disc:GetAdminDiscussions runat="server">
    <TagHeader><table><tr><th>Subject</th><th>Author</th><th>Added</th></tr></TagHeader>
    <TagBody><tr><td><disc:GetDiscItem Property="Subject" runat="server" /></td><td><disc:GetDiscItem Property="Author" runat="server" /></td><td><disc:GetDiscItem Property="Added" runat="server" /></td></tr></TagBody>
    <TagFooter></table></TagFooter>
    <Empty><p>No discussion items.</p></Empty>
  </disc:GetAdminDiscussions>
</div>
