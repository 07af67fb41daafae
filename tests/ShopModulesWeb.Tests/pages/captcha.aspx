<%@ Page Language="C#" %>
<%-- Test page: the code the captcha picture of a challenge shows (what the visitor reads off captcha2.ashx). --%>
<pre id="code"><%= new EVBENIAAntiBot().Decrypt(Request.QueryString["challenge"]) %></pre>
