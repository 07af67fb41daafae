<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.ShopBasePage" %>
<%@ Import Namespace="Quaretix.InShop.ShopManager" %>
<%@ Import Namespace="Quaretix.InShop.Modules" %>
<%-- Test page: the request's ShopManager evaluates the expressions of the query (e1, e2, ...) with its
     Parser and reads the parameters of a tag whose attributes are those of the query (a_Name=value). --%>
<script runat="server">
  /// <summary>A tag as the tag library writes them: its attributes are its properties.</summary>
  public class ProbeTag : System.Web.UI.Control
  {
    public string Text { get; set; }
    public string Caption { get; set; }
    public int Count { get; set; }
    public bool Enabled { get; set; }
  }

  string Results()
  {
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    for (int i = 1; Request.QueryString["e" + i] != null; i++)
    {
      object result;
      try { result = new Parser(ShopManager).Evaluate(Request.QueryString["e" + i]); }
      catch (Exception ex) { result = "error " + ex.GetType().Name; }
      sb.AppendFormat("e{0}={1}\n", i, result);
    }
    ProbeTag tag = new ProbeTag();
    foreach (string key in Request.QueryString.AllKeys)
      if (key.StartsWith("a_"))
        ShopManager.SetPropertyValue(tag, key.Substring(2), Request.QueryString[key]);
    InShopModuleParametersTable parameters = ShopManager.GetTagParams(tag);
    if (parameters != null)
      foreach (string key in new string[] { "Text", "Caption", "Count", "Enabled" })
        if (parameters.ContainsKey(key))
          sb.AppendFormat("p.{0}={1}:{2}\n", key, parameters[key].GetType().Name, parameters[key]);
    return sb.ToString();
  }
</script>
<pre id="results">
<%= Results() %></pre>
