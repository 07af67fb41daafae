<%@ Control Language="C#" %>
<%@ Register TagPrefix="admin" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<div id="mainbar" class="discussions">
  <h2>Discussions</h2>
  <form runat="server">
    <admin:DrawDiscussionTreeView ID="discussions" runat="server" />
  </form>
</div>
