<%@ Control Language="C#" %>
<div id="footer">
</div>
