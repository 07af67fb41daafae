/*
 * Decides from an XML options file whether images, schemas, tags, tag properties and user texts
 * are shown for given template sets. Load must run first; until a file has loaded, every
 * visibility query answers true. Each query finds a templates attribute on the matching node and
 * splits it on commas or semicolons. It returns true if any listed name matches a used template
 * set, or the given set name, ignoring case. A missing node or attribute also counts as visible.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  public class TemplateOptionsProvider
  {
    /// <summary>
    /// Replaced by a fresh document on every Load call, even when the file does not exist.
    /// </summary>
    private XmlDocument _optionsXml;
    /// <summary>
    /// Set only when a file loads and never cleared, so it stays true across later Load calls.
    /// </summary>
    private bool loaded = false;

    public bool Load(string fileName)
    {
      _optionsXml = new XmlDocument();
      if (File.Exists(fileName))
      {
        // XmlDocument.Load throws on malformed XML, and loaded then keeps its previous value.
        _optionsXml.Load(fileName);
        loaded = true;
      }
      return loaded;
    }

    /// <summary>
    /// Builds an XPath string literal, using single quotes if the value has none and double quotes
    /// if it has no double quotes. Otherwise it uses concat of pieces, so a'b"c becomes
    /// concat('a',"'",'b"c').
    /// </summary>
    private static string toXPathLiteral(string value)
    {
      if (value == null)
        return "''";
      if (value.IndexOf('\'') < 0)
        return "'" + value + "'";
      if (value.IndexOf('"') < 0)
        return "\"" + value + "\"";
      return "concat('" + value.Replace("'", "',\"'\",'") + "')";
    }

    /// <summary>
    /// Compares ignoring case by lowering both sides; a null name or TemplateSet.Name throws.
    /// </summary>
    private bool isUsedTemplate(string name, List<TemplateSet> usedTemplates)
    {
      foreach (TemplateSet templateSet in usedTemplates)
      {
        if (templateSet.Name.ToLower() == name.ToLower())
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the first node whose trimmed name attribute equals name ignoring case, or null. The
    /// XPath lookups below compare untrimmed text case-sensitively instead.
    /// </summary>
    private XmlNode getXmlNodeByNameAttr(XmlNodeList nodes, string name)
    {
      foreach (XmlNode node in nodes)
      {
        XmlNode attrNode = node.SelectSingleNode("@name");
        if (attrNode != null)
        {
          string innerValue = attrNode.InnerText.Trim();
          if (innerValue.ToLower() == name.ToLower())
            return node;
        }
      }
      return null;
    }

    private string[] getImageTemplates(string imageIdentifier)
    {
     return getTemplatesForNode("/TEMPLATE-OPTIONS/IMAGES/IMAGE", imageIdentifier);
    }

    private string[] getSchemaTemplates(string schemaName)
    {
      return getTemplatesForNode("/TEMPLATE-OPTIONS/SCHEMAS/SCHEMA", schemaName);
    }

    private string[] getTemplatesForNode(string nodePath, string name)
    {
      XmlNode imgNode = getXmlNodeByNameAttr(_optionsXml.SelectNodes(nodePath), name);
      if (imgNode != null)
      {
        XmlNode templatesNode = imgNode.SelectSingleNode("@templates");
        if ((templatesNode != null) && (templatesNode.InnerText != null))
        {
          // Commas become semicolons so either separator works; entries are not trimmed here, so
          // "a, b" yields "a" and " b", and callers trim each one.
          string templates = templatesNode.InnerText.Trim().Replace(',', ';');
          return templates.Split(';');
        }
      }
      return null;
    }

    public bool getIsImageVisible(string imageIdentifier, List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;
      // The name match inside this XPath is exact and case-sensitive, unlike the two-argument
      // image overload and the schema lookup.
      XmlNode templatesNode = _optionsXml.SelectSingleNode(
        "/TEMPLATE-OPTIONS/IMAGES/IMAGE[@name=" + toXPathLiteral(imageIdentifier) + "]/@templates"
        );
      if (templatesNode != null)
      {
        string templates = templatesNode.InnerText.Trim();
        string[] templateList = templates.Replace(',', ';').Split(';');
        foreach (string template in templateList)
        {
          if (isUsedTemplate(template.Trim(), usedTemplates))
          {
            return true;
          }
        }
        // A templates list naming none of the used sets hides the image.
        return false;
      }
      else
        return true;
    }

    public bool getIsImageVisible(string imageIdentifier, string templateSetName)
    {
      if (!loaded)
        return true;
      string[] templates = getImageTemplates(imageIdentifier);
      if (templates != null)
      {
        foreach (string template in templates)
        {
          if (templateSetName.ToLower() == template.Trim().ToLower())
          {
            return true;
          }
        }
        return false;
      }
      else
        return true;
    }

    public bool getIsSchemaVisible(string schemaName, string templateSetName)
    {
      if (!loaded)
        return true;
      string[] templates = getSchemaTemplates(schemaName);
      if (templates != null)
      {
        foreach (string template in templates)
        {
          if (templateSetName.ToLower() == template.Trim().ToLower())
          {
            return true;
          }
        }
        return false;
      }
      else
        return true;
    }


    public bool getIsTagPropertyVisible(Tag tag, TagProperties tagProperties,
      List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;
      // Walks group, then tag, then property; tag.TagGroups is dereferenced, so it must not be
      // null.
      XmlNode templatesNode = _optionsXml.SelectSingleNode(
        "/TEMPLATE-OPTIONS/TAGPROPERTIES/GROUP[@name=" + toXPathLiteral(tag.TagGroups.Name) + 
        "]/TAG[@name=" + toXPathLiteral(tag.Name) + "]/PROPERTY[@name=" + toXPathLiteral(tagProperties.Name) + "]/@templates"
        );
      if (templatesNode != null)
      {
        string templates = templatesNode.InnerText.Trim();
        string[] templateList = templates.Replace(',', ';').Split(';');
        foreach (string template in templateList)
        {
          if (isUsedTemplate(template.Trim(), usedTemplates))
          {
            return true;
          }
        }
        return false;
      }
      else
        return true;
    }

    public bool getIsTagVisible(Tag tag, List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;
      XmlNode templatesNode = _optionsXml.SelectSingleNode(
        "/TEMPLATE-OPTIONS/TAGPROPERTIES/GROUP[@name=" + toXPathLiteral(tag.TagGroups.Name) +
        "]/TAG[@name=" + toXPathLiteral(tag.Name) + "]/@templates"
        );
      if (templatesNode != null)
      {
        string templates = templatesNode.InnerText.Trim();
        string[] templateList = templates.Replace(',', ';').Split(';');
        foreach (string template in templateList)
        {
          if (isUsedTemplate(template.Trim(), usedTemplates))
          {
            return true;
          }
        }
        return false;
      }
      else
        return true;
    }

    public bool Loaded
    {
      get { return loaded; }
    }

    public bool getIsUserTextVisible(UserText userText, List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;
      // User texts are matched by their UniqueID attribute, converted to its string form.
      XmlNode templatesNode = _optionsXml.SelectSingleNode(
        "/TEMPLATE-OPTIONS/TEXTS/USERTEXT[@UniqueID=" + toXPathLiteral(Convert.ToString(userText.UniqueID)) + "]/@templates"
        );
      if (templatesNode != null)
      {
        string templates = templatesNode.InnerText.Trim();
        string[] templateList = templates.Replace(',', ';').Split(';');
        foreach (string template in templateList)
        {
          if (isUsedTemplate(template.Trim(), usedTemplates))
          {
            return true;
          }
        }
        return false;
      }
      else
        return true;
    }
  }
}
