<%@ Control Language="C#" %>
<div id="header">
  <h1>Web administration</h1>
</div>
