/*
 * Reads CSS update commands from an XML file and collects the results of applying them. LoadList
 * picks each command element under the root commands element and has LoadFromXml fill one
 * CssUpdateCommand from its attributes and from the child elements of its parameter node, stored
 * as lowercased string entries. The typed getters then read those entries by lowercased name and
 * convert them to text, arrays or flags. UpdateCommandResult holds one outcome, and
 * BatchUpdateCommandResult sums such outcomes and turns their remarks into prefixed lines.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  public class CssUpdateCommand
  {
    private string styleName, elementName, commandName, id;
    private bool oneTime;
    private System.Collections.Generic.Dictionary<string, object> parameters;
    /// <summary>
    /// Nazev stylu pro ktery se zmena provadi
    /// </summary>
    public string StyleName { get => styleName; set => styleName = value; }
    /// <summary>
    /// nepovinny element pro jehoz styl se mzna provadi, jinak se meni T
    /// </summary>
    public string ElementName { get => elementName; set => elementName = value; }
    /// <summary>
    /// nazev prikazu
    /// </summary>
    public string CommandName { get => commandName; set => commandName = value; }
    /// <summary>
    /// Pokud se jedna o opakovany prikaz (napriklad E), pak zde je mozne do nej nastavit ID
    /// </summary>
    public string Id { get => id; set => id = value; }
    /// <summary>
    /// Set by LoadFromXml to true only for an onetime attribute of "1" or "true" in any case; a
    /// missing or other value gives false.
    /// </summary>
    public bool OneTime { get => oneTime; set => oneTime = value; }
    /// <summary>
    /// identifikovatelne parametry s ktrymi prikaz pracuje
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> Parameters { get => parameters; set => parameters = value; }

    /// <summary>
    /// true pokud je zadany parametr typu System.Array nebo string obsahujici ';' jako oddelovac hodnot
    /// </summary>
    public bool isParamArray(string name)
    {
      // A missing parameter is null and fails both tests, so it gives false; "a" gives false while
      // "a;b" gives true.
      Object o = this.GetParam(name);
      if (o is System.Array) return true;
      if (o is string)
      {
        string s = o.ToString();
        if (!string.IsNullOrEmpty(s) && s.Contains(";")) return true;
      }
      return false;
    }

    /// <summary>
    /// Není case-sensitive
    /// </summary>
    public Object GetParam(string name)
    {
      // Parameters must already be set, as LoadFromXml does. Keys added through the setter match
      // only if they are lowercase.
      if (this.Parameters.ContainsKey(name.ToLower()))
        return this.Parameters[name.ToLower()];
      return null;
    }

    public string GetSParam(string name)
    {
      Object o = this.GetParam(name);
      if (o != null) return o.ToString();
      return null;
    }
    public string[] GetArrayParam(string name)
    {
      Object o = this.GetParam(name);
      if (o == null) return null;
      // Values loaded from XML are always strings, so a string[] arrives only through the
      // Parameters setter; any other type gives null.
      if (o is string[]) return (string[])o;
      if (o is string)
      {
        string s = o as string;
        // Empty pieces are kept, so "a;b;" gives three entries, the last one empty.
        if (s.Contains(";")) return s.Split(';');
        else return new string[] { s };
      }
      return null;
    }
    public bool GetBoolParam(string name, bool defValue)
    {
      Object o = this.GetParam(name);
      if (o is bool) return (bool)o;
      if (o == null) return defValue;
      else {
        string s = o.ToString();
        if(string.IsNullOrEmpty(s)) return defValue;
        
        // Any other non-empty text gives false rather than defValue, so "yes" gives false while ""
        // gives defValue.
        if (s == "1" || s.ToLower() == "true") return true;
        else return false;
      }
    }

    /// <summary>
    /// Pokud je nutne brat z více alternativnich atributu na vstupu je mozne pouzit oddelovac '|'
    /// </summary>
    private static string getAttr(XmlNode node, string name)
    {
      // Alternatives are tried left to right and the first non-empty value wins; an alternative
      // present but empty is passed over.
      if (name.Contains("|"))
      {
        string[] names = name.Split('|');
        foreach (string subName in names)
        {
          string value = getAttr(node, subName);
          if (!string.IsNullOrEmpty(value)) return value;
        }
      }
      // Attributes is null for nodes that are not elements.
      if (node.Attributes != null && node.Attributes[name] != null) { return node.Attributes[name].Value; }
      return null;
    }

    public static List<CssUpdateCommand> LoadList(string fileName)
    {
      List<CssUpdateCommand> list = new List<CssUpdateCommand>();
      // A missing file gives an empty list instead of an error.
      if (System.IO.File.Exists(fileName))
      {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(fileName);
        // Commands keep their document order in the returned list.
        XmlNodeList nodes = doc.SelectNodes("/commands/command");
        CssUpdateCommand cmd;
        foreach (XmlNode node in nodes)
        {
          cmd = new CssUpdateCommand();
          cmd.LoadFromXml(node);
          list.Add(cmd);
        }
      }
      return list;
    }
    public void LoadFromXml(XmlNode node)
    {
      StyleName = getAttr(node, "style");
      ElementName = getAttr(node, "element");
      // The command attribute is taken first, with name as the fallback.
      CommandName = getAttr(node, "command|name");
      Id = getAttr(node, "id");
      string ot = getAttr(node, "onetime");
      if (!string.IsNullOrEmpty(ot) && (ot == "1" || ot.ToLower() == "true")) { this.OneTime = true; } else this.OneTime = false;
      this.Parameters = new Dictionary<string, object>();
      // The XPath union returns whichever parameters or params child comes first in document
      // order.
      XmlNode paramNode = node.SelectSingleNode("parameters|params");
      if (paramNode != null) {
        XmlNodeList nodes = paramNode.SelectNodes("*");
        Object o;
        foreach (XmlNode n in nodes) {
          o = n.InnerText;
          // Dictionary.Add throws on a second child with the same name in any case, which stops
          // the load.
          this.Parameters.Add(n.Name.ToLower(), o);
        }
      }
    }
  }

  public class UpdateCommandResult
  {
    public bool Result;
    public string Remark;
    public int AffectedItems = 0;
  }
  public class BatchUpdateCommandResult:UpdateCommandResult
  {
    public List<string> Remarks = new List<string>();

    /// <summary>
    /// The batch starts from the given value, and Append can only turn it to false.
    /// </summary>
    public BatchUpdateCommandResult(bool result) { this.Result = result; }
    internal void Append(UpdateCommandResult item, string styleName, BaseElement element, CssUpdateCommand command)
    {
      AffectedItems += item.AffectedItems;
      if (!item.Result) Result = false;
      if (!string.IsNullOrEmpty(item.Remark))
      {
        string location = string.Empty;
        if (!string.IsNullOrEmpty(styleName))
        { location = styleName + ":"; }
        if (element != null)
        { location += element.Name; }
        string commandPrefix = string.Empty;
        if (command != null) { commandPrefix = command.CommandName + "["; }
        // Example: command SetColor, style Main, element Title and remark x give
        // "SetColor[Main:Title]=x". With no command the location is followed straight by the
        // remark, with no separator.
        if(!string.IsNullOrEmpty(location) && !string.IsNullOrEmpty(commandPrefix)) location +="]=";
        Remarks.Add(commandPrefix+location + item.Remark);
      }
    }
  }
}
