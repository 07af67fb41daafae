<%@ Control Language="C#" %>
<div id="leftbar">
  <ul>
    <li><a href="scripts/shop.aspx?action=WebAdmin">Main page</a></li>
    <li><a href="scripts/shop.aspx?action=WebAdmin&amp;SubAction=DiscussionList">Discussions</a></li>
    <li><a href="scripts/shop.aspx?action=WebAdmin&amp;SubAction=EnquiryList">Polls</a></li>
    <li><a href="scripts/shop.aspx?action=WebAdmin&amp;SubAction=NewsList">News</a></li>
    <li><a href="scripts/shop.aspx?action=WebAdmin&amp;SubAction=PartnersList">Partners</a></li>
  </ul>
</div>
