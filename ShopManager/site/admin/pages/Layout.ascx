<%@ Control Language="C#" %>
<%-- The web administration's layout (WebAdmin action): the header, left bar, main bar and footer templates
     the action chose. The page gives the head the shop's base address, which the pages' links are relative to. --%>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Web administration</title>
</head>
<body>
  <div id="admin">
    <shop:IncludeTemplate TemplatePosition="HEADER" runat="server" />
    <shop:IncludeTemplate TemplatePosition="LEFTBAR" runat="server" />
    <shop:IncludeTemplate TemplatePosition="MAINBAR" runat="server" />
    <shop:IncludeTemplate TemplatePosition="FOOTER" runat="server" />
  </div>
</body>
</html>
