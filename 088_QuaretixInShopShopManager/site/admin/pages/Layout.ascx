<%@ Control Language="C#" %>
<%-- The web administration's layout (WebAdmin action): the header, left bar, main bar and footer templates
     the action chose. --%>
<!DOCTYPE html>
<html>
<head>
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
