<%@ Control Language="C#" %>
<div id="mainbar">
</div>
