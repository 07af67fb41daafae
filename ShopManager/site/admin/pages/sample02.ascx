<%@ Control Language="C#" %>
<div id="mainbar" class="sample">
  <h2>Test editor</h2>
  <textarea name="text" rows="10" cols="60"></textarea>
</div>
