<%@ Control Language="C#" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%-- The form of a new item in a product's discussion (action ShowDiscForm, and AddItemToDiscussion when it
     refuses the item, page identifier "discform"): the product, the message of a refused item, and the
     entries the action AddItemToDiscussion reads. --%>
<script runat="server">
  ShopManager SM { get { return ((IInShopBasePage)Page).ShopManager; } }
</script>
<div id="mainbar">
  <h2 id="name"><shop:GetProduct Property="Name" runat="server" /></h2>
  <p class="message"><%= HttpUtility.HtmlEncode(Convert.ToString(SM.SystemMessage)) %></p>
  <form method="post" action="scripts/shop.aspx">
    <input type="hidden" name="action" value="AddItemToDiscussion" />
    <input type="hidden" name="ProductID" value='<shop:GetProduct Property="IDProduct" runat="server" />' />
    <p><label><shop:GetText TextID="Disc_Name" runat="server" /> <input type="text" name="Name" /></label></p>
    <p><label><shop:GetText TextID="Disc_Email" runat="server" /> <input type="text" name="Email" /></label></p>
    <p><label><shop:GetText TextID="Disc_Subject" runat="server" /> <input type="text" name="Subject" /></label></p>
    <p><label><shop:GetText TextID="Disc_Body" runat="server" /> <textarea name="Body" rows="5" cols="40"></textarea></label></p>
    <input type="submit" value='<shop:GetText TextID="Disc_Send" runat="server" />' />
  </form>
</div>
