<%@ Control Language="C#" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%@ Import Namespace="Quaretix.InShop.Modules" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Enquiry" %>
<%-- The poll box (the template "Enquiry" of the IncludeEnquiry tag): the poll the tag loaded, its answers with
     their votes and the vote (the EnquiryVote action on this page); a poll with captcha is voted with the code
     of the picture. --%>
<script runat="server">
  ShopManager SM { get { return ((IInShopBasePage)Page).ShopManager; } }

  /// <summary>A property of the poll, as the tag GetEnquiry gives it.</summary>
  string Poll(string property)
  {
    InShopModuleParametersTable parameters = new InShopModuleParametersTable();
    parameters.Add("Property", property);
    return Convert.ToString(SM.ProcessTag("GetEnquiry", parameters));
  }
</script>
<div class="enquiry" id="enquiry<%= Poll("IDEnquiry") %>">
  <h3><%= HttpUtility.HtmlEncode(Poll("Title")) %></h3>
  <p class="question"><%= HttpUtility.HtmlEncode(Poll("Question")) %></p>
  <p class="message"><%= HttpUtility.HtmlEncode(Poll("Message")) %></p>
  <form method="get" action="<%= Request.Path %>">
    <input type="hidden" name="action" value="EnquiryVote" />
    <input type="hidden" name="enquiryid" value="<%= Poll("IDEnquiry") %>" />
    <ul>
<% for (int i = 1; i <= 10; i++) { string answer = Poll("Answer" + i); if (string.IsNullOrEmpty(answer)) continue; %>
      <li><label><input type="radio" name="answer" value="<%= i %>" /> <%= HttpUtility.HtmlEncode(answer) %></label>
        <span class="votes" id="votes<%= i %>"><%= Poll("FormatedCount" + i) %></span></li>
<% } %>
    </ul>
<% if (Poll("Captcha") == "True") { %>
    <enq:Captcha2 Prefix="enquiry" runat="server" />
    <label><shop:GetText TextID="Enquiry_Code" runat="server" /> <input type="text" name="captchacode" /></label>
<% } %>
    <input type="submit" value='<shop:GetText TextID="Enquiry_Vote" runat="server" />' />
  </form>
</div>
