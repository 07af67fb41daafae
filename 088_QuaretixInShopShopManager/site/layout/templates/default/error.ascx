<%@ Control Language="C#" %>
<div id="mainbar" class="error">
  <h2>Error</h2>
</div>
