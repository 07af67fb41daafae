<%@ Control Language="C#" %>
<div id="header">
  <h1>InShop</h1>
</div>
