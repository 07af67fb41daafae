<%@ Control Language="C#" %>
<div id="mainbar" class="mainpage">
  <h2>Web administration</h2>
  <p>Choose what to administer in the menu.</p>
</div>
