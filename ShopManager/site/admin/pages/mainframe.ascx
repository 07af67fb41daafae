<%@ Control Language="C#" %>
<%-- The layout of the discussions' administration (AdminDiscussions action): its main bar template. --%>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Discussions administration</title>
</head>
<body>
  <div id="admin">
    <shop:IncludeTemplate TemplatePosition="MAINBAR" runat="server" />
  </div>
</body>
</html>
