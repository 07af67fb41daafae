<%@ Control Language="C#" %>
<div id="leftbar">
</div>
