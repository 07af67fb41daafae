<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- The discussion of a product (action GetDiscussions, page identifier "discussions"): the product, a link
     to its detail, the items with their subject, author and text, and a link to the form of a new item. --%>
<div id="mainbar">
  <h2 id="name"><a href='scripts/shop.aspx?action=DoViewProductDetail&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'><shop:GetProduct Property="Name" runat="server" /></a></h2>
  <disc:GetDiscussions runat="server">
    <TagHeader><ul id="items"></TagHeader>
    <TagBody><li class="item"><strong class="subject"><disc:GetDiscItem Property="Subject" runat="server" /></strong> <span class="author"><disc:GetDiscItem Property="Author" runat="server" /></span>
      <p class="content"><disc:GetDiscItem Property="Content" runat="server" /></p></li></TagBody>
    <TagFooter></ul></TagFooter>
    <Empty><p id="noitems">-</p></Empty>
  </disc:GetDiscussions>
  <p><a id="newitem" href='scripts/shop.aspx?action=ShowDiscForm&amp;ProductID=<shop:GetProduct Property="IDProduct" runat="server" />'><shop:GetText TextID="Disc_NewItem" runat="server" /></a></p>
</div>
