/*
 * Holds the node tree of a parsed HTML document: a base node with a parent link, text, whitespace
 * and remark subclasses, and a node list that can clone itself into another document. Nodes answer
 * path queries by parsing the path string into an XPath object and walking ChildNodes one step at
 * a time. They can also build a path back down to a given descendant, using an id, a class or a
 * positional index for each step. Text output escapes a fixed set of characters as named entities.
 * Cloning relies on each subclass's getNew to make a copy of the same kind, then fixes the parent,
 * the owner document and the per-name index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
  public class HtmlNode
  {
    /// <summary>
    /// Plain back-link to the parent, set by Clone and by ChangeParentOfNodes; getNesting and the
    /// '..' step in getNodeByXPath follow it upward.
    /// </summary>
    public HtmlNode parent
    {
      get
      {
        return _parent;
      }
      set
      {
        _parent = value;
      }
    }
    private HtmlNode _parent = null;

    /// <summary>
    /// Defers to the virtual getOuterHtml, so the base node returns ToString, HtmlText returns its
    /// escaped value and HtmlRemark returns its value in comment markers.
    /// </summary>
    public string outerHtml
    {
      get
      {
        return getOuterHtml();
      }
    }

    /// <summary>
    /// identifikace, zda uzel byl nalezen v puovodnim zdroji
    /// </summary>
    public bool wasInSource
    {
      get
      {
        return this._wasInSource;
      }
      internal set
      {
        this._wasInSource = value;
      }
    }

    /// <summary>
    /// Set by the subclass constructors and copied by Clone.
    /// </summary>
    protected HtmlNodeTypeEnum _nodeType;

    protected virtual string getOuterHtml()
    {
      return this.ToString();
    }

    /// <summary>
    /// explicitni XPath pro zadany uzel - je nutne zadat cilovy objekt
    /// </summary>
    /// <returns></returns>
    internal string getXPath(HtmlNode htmlNode, string uid)
    {
      // Builds the path recursively: this node contributes one step, then each child is asked in
      // turn for a path to htmlNode, and the first non-null answer is appended. Null means
      // htmlNode is not in this subtree. A tag with an id gets [@id='...'] and no positional part;
      // otherwise the step may carry [@class='...'] and the caller's uid as a placeholder
      // predicate.
      bool useClass = true;
      string result;
      bool run = true;
      if (this is HtmlTag)
      {
        HtmlTag thisTag = this as HtmlTag;
        result = "/" + thisTag.name;
        string id = thisTag.getAttribute("id");
        if (!string.IsNullOrEmpty(id))
        {
          result += "[@id='" + id + "']";
          run = false;
        }
        else
        {
          if (useClass)
          {
            string classAttr = thisTag.getAttribute("class");
            if (!string.IsNullOrEmpty(classAttr))
            {
              result += "[@class='" + classAttr + "']";
            }
          }
        }
      }
      else
      {
        result = "/HTMLTEXT";
      }
      // The uid is only a placeholder: the parent later replaces "[uid]" with a 1-based position
      // or deletes it, so it must not occur elsewhere in the step text.
      if (run && !string.IsNullOrEmpty(uid))
        result += "[" + uid + "]";
      if (htmlNode == this)
      {
        return result;
      }
      else
      {
        if (this is HtmlTag)
        {
          HtmlTag thisTag = this as HtmlTag;
          for (int i = 0; i < thisTag.ChildNodes.Count; i++)
          {
            // Each child gets its own lazily created Guid, so its placeholder can be found by
            // plain text replacement after the recursive call returns.
            string childGuid = thisTag.ChildNodes[i].getGuid();
            string resChild = thisTag.ChildNodes[i].getXPath(htmlNode, childGuid);
            if (!string.IsNullOrEmpty(resChild))
            {
              // Only children without an id get a position; a child with an id keeps its [@id]
              // step alone, because run was false and no placeholder was written.
              if (string.IsNullOrEmpty(thisTag.ChildNodes[i].getId()))
              {
                // For example, a td that has two earlier td siblings with the same class gets
                // index 2 and the placeholder becomes [3]. Index 0, the first of its kind, drops
                // the placeholder, so that step has no position.
                int index = this.getNameIndex(thisTag.ChildNodes, thisTag.ChildNodes[i], useClass);
                //------------   zamenit td[guid] za td[3]
                if (index > 0)
                {
                  resChild = resChild.Replace("[" + childGuid + "]", "[" + (index + 1) + "]");
                }
                else
                  resChild = resChild.Replace("[" + childGuid + "]", "");
              }
              // Returns on the first child that contains the target, so later siblings are not
              // searched.
              return result + resChild;
            }
          }
        }
        return null;
      }
    }

    /// <summary>
    /// vraci unikatni ID uzlu
    /// </summary>
    /// <returns></returns>
    private string getId()
    {
      // Returns the id attribute for tags and an empty string for other nodes; getXPath uses it to
      // decide whether a positional index is needed.
      if (this is HtmlTag)
      {
        HtmlTag node = this as HtmlTag;
        return node.getAttribute("id");
      }
      return string.Empty;
    }

    Guid? _guid;

    /// <summary>
    /// vraci unikatni identifikator
    /// </summary>
    /// <returns></returns>
    private string getGuid()
    {
      // Created once per node and then kept, so repeated getXPath calls reuse the same
      // placeholder.
      if (!_guid.HasValue)
      {
        _guid = Guid.NewGuid();
      }
      return _guid.ToString();
    }

    /// <summary>
    /// poradi uzlu podle jmena a tridy
    /// </summary>
    private int getNameIndex(HtmlNodeList htmlNodeList, HtmlNode htmlNode, bool useClass)
    {
      // Counts the siblings of the same kind that come before htmlNode and returns that zero-based
      // count. For tags, "same kind" means the same name and, if the target has a class, the same
      // non-empty class. For text nodes it means any HtmlText, which includes whitespace and
      // remarks. For example, in [td.x, td.y, td.x] with the last td.x as target, the result is 1.
      int num = 0;
      HtmlTag node = htmlNode as HtmlTag;
      string currClassValue = string.Empty;
      if (node != null && useClass)
      {
        currClassValue = node.getAttribute("class");
        if (string.IsNullOrEmpty(currClassValue))
          useClass = false;
      }
      for (int i = 0; i < htmlNodeList.Count; i++)
      {
        if (htmlNodeList[i] == htmlNode)
          return num;
        if (htmlNode is HtmlTag)
        {
          if (htmlNodeList[i] is HtmlTag)
          {
            HtmlTag nodeTag = htmlNodeList[i] as HtmlTag;
            if (nodeTag.name == node.name)
            {
              if (!useClass)
                num++;
              else
              {
                string htmlNodeClassValue = nodeTag.getAttribute("class");
                if (currClassValue == htmlNodeClassValue && !string.IsNullOrEmpty(htmlNodeClassValue))
                {
                  num++;
                }
              }
            }
          }
        }
        else
        {
          if (htmlNode is HtmlText)
          {
            if (htmlNodeList[i] is HtmlText)
            {
              num++;
            }
          }
        }
      }
      // Reached only when htmlNode is not in the list.
      return -1;
    }

    internal void addNodesByXPath(XPath xPath, HtmlNodeList list)
    {
      addNodesByXPath(xPath, list, true);
    }

    /// <summary>
    /// Matches this tag against the first step, unless checkTop is false. On the last step the tag
    /// itself is added. Otherwise, when one step remains and the tag has attributes,
    /// addAttributesByName gets that step, and every child is tried against the remaining steps.
    /// Text nodes never add anything.
    /// </summary>
    internal void addNodesByXPath(XPath xPath, HtmlNodeList list, bool checkTop)
    {
      if (this is HtmlTag)
      {
        HtmlTag node = this as HtmlTag;
        bool programSelect = true;
        if (checkTop)
        {
          programSelect = xPath[0].match(node);
        }
        if (programSelect)
        {
          if (xPath.Count == 1)
          {
            list.Add(node);
            return;
          }
          else
          {
            XPath tail = xPath.getTail(1);
            if (tail.Count == 1 && node.attributes != null && node.attributes.Count > 0) 
            {
              node.addAttributesByName(tail[0], list);
            }

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
              HtmlNode htmlNode = node.ChildNodes[i];
              // Uses the overload with checkTop true, so each child must itself match the first
              // step of the tail.
              htmlNode.addNodesByXPath(tail, list);
            }
          }
        }
      }
    }

    /// <summary>
    /// Depth-first search that returns the first hit. An empty path returns the current tag, and a
    /// '..' step moves to the parent and continues with the rest. Children are tried in order: a
    /// matching child whose deeper steps fail lets later siblings be tried. Text children fail the
    /// match because the cast gives null.
    /// </summary>
    internal HtmlNode getNodeByXPath(XPath xPath)
    {
      if (this is HtmlTag)
      {
        HtmlTag node = this as HtmlTag;
        if (xPath.Count == 0)
        {
          return node;
        }
        if (xPath[0].isParent())
        {
          XPath tailParentXpath = xPath.getTail(1);
          return this.parent.getNodeByXPath(tailParentXpath);
        }
        for (int i = 0; i < node.ChildNodes.Count; i++)
        {
          HtmlNode htmlNode = node.ChildNodes[i];
          if (xPath[0].match(htmlNode as HtmlTag))
          {
            XPath tail = xPath.getTail(1);
            HtmlNode result = htmlNode.getNodeByXPath(tail);
            if (result != null)
              return result;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Counts ancestors: a node with no parent gives 0 and its children give 1.
    /// </summary>
    internal int getNesting()
    {
      int result = 0;
      for (HtmlNode node = this.parent; node != null; node = node.parent)
      {
        result++;
      }
      return result;
    }

    internal HtmlNode SelectSingleNode(string xPath)
    {
      // The string is parsed again on every call. getNodeByXPath does not read isRelative, so a
      // leading '/' makes no difference to where the search starts.
      XPath xpathObj = new XPath(xPath);
      return getNodeByXPath(xpathObj);
    }

    /// <summary>
    /// A text node found by the query comes back as null, because only tags are returned.
    /// </summary>
    public HtmlTag SelectSingleTag(string xPath)
    {
      HtmlNode node = this.SelectSingleNode(xPath);
      if (node != null && node is HtmlTag)
      {
        return node as HtmlTag;
      }
      return null;
    }

    /// <summary>
    /// Overridden by each subclass so Clone produces the same concrete type, with the value copied
    /// for text kinds.
    /// </summary>
    protected virtual HtmlNode getNew()
    {
      return new HtmlNode();
    }

    /// <summary>
    /// Makes the copy through getNew and sets only its parent and node type; asXhtmlStrict and
    /// targetDoc are not read here.
    /// </summary>
    internal virtual HtmlNode Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
    {
      HtmlNode result = getNew();
      result.parent = parentNode;
      result._nodeType = this._nodeType;
      return result;
    }

    #region escape entity uvnitr

    /// <summary>
    /// Built once when the type is initialised; it maps each character to the entity name written
    /// between '&amp;' and ';'.
    /// </summary>
    private static Hashtable _entities = loadEntities();

    /// <summary>
    /// povolene entity
    /// </summary>
    private static Hashtable loadEntities()
    {
      Hashtable h = new Hashtable();
      h.Add('&', "amp");
      h.Add('>', "gt");
      h.Add('<', "lt");
      h.Add('\u00a0', "nbsp");
      h.Add('–', "ndash");
      h.Add('—', "mdash");
      return h;
    }

    /// <summary>
    /// Builds the output one character at a time. When withQuotes is true, a double quote becomes
    /// &amp;quot;; otherwise quotes pass unchanged. For example, a&lt;"b with withQuotes gives
    /// a&amp;lt;&amp;quot;b.
    /// </summary>
    protected string encodeEntities(string value, bool withQuotes)
    {
      string s = string.Empty;
      for (int i = 0; i < value.Length; i++)
      {
        if (withQuotes && value[i] == '"')
        {
          if (value[i] == '"')
            s += "&quot;";
        }
        else
        {
          s += encodeEntity(value[i]);
        }
      }
      return s;
    }

    private string encodeEntity(char c)
    {
      // Characters missing from the table are emitted unchanged; for example '&' becomes &amp; and
      // 'x' stays x.
      if (_entities.ContainsKey(c))
      {
        return "&" + (string)_entities[c] + ";";
      }
      else
      {
        return c.ToString();
      }
    }
    #endregion

    public string innerText
    {
      get
      {
        return this.getInnerText();
      }
    }

    /// <summary>
    /// The base returns an empty string; HtmlText returns its raw, unescaped value.
    /// </summary>
    protected virtual string getInnerText()
    {
      return string.Empty;
    }

    /// <summary>
    /// Defaults to true and changes only through the internal setter.
    /// </summary>
    private bool _wasInSource = true;
  }

  public class HtmlNodeList : List<HtmlNode>
  {
    /// <summary>
    /// In strict mode an invalid tag is dropped. If its children are allowed, they are given the
    /// new parent instead and added to the result list. indexInParent is numbered per
    /// tag name, without regard to case, across all the kept tags.
    /// </summary>
    public HtmlNodeList Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
    {
      HtmlNodeList result = new HtmlNodeList();
      // One counter set is shared by the whole call, including lifted descendants, so the per-name
      // numbering continues across them in document order.
      TagCounters counters = new TagCounters();
      foreach (HtmlNode node in this)
      {
        bool add = true;
        HtmlNode newNode = node.Clone(asXhtmlStrict, targetDoc, parentNode);
        if (newNode is HtmlTag)
        {
          HtmlTag newTag = newNode as HtmlTag;
          newTag.ownerDocument = targetDoc;
          if (asXhtmlStrict)
          {
            add = ! XhtmlTag.isInvalidTag(newTag);
            if (add)
            {
              counters.IncTag(newTag.name);
              // The index is the counter for the lowercased name after it has been incremented.
              newTag.indexInParent = counters[newTag.name.ToLower()];
            }
            else
            {
              if (XhtmlTag.ChildrenOfTagAreAllowed(newTag))
              {
                // ChangeParentOfNodes must run first: it re-parents the kept descendants of the
                // dropped tag to parentNode, recursing through further dropped tags.
                // AddLiftedNodes then recognises those descendants by that parent and appends them
                // in place of the dropped tag.
                newTag.ChildNodes.ChangeParentOfNodes(asXhtmlStrict, parentNode, counters);
                newTag.ChildNodes.AddLiftedNodes(parentNode, result);
              }
            }
          }
        }
        if (add)
        {
          // Set again here even though Clone already set it, so that every kept node points at
          // parentNode.
          newNode.parent = parentNode;
          result.Add(newNode);
        }
      }
      return result;
    }

    /// <summary>
    /// Collects nodes already re-parented to newParentNode. It descends only into nodes that were
    /// not re-parented, that is, dropped tags, so the children of kept nodes are never collected.
    /// </summary>
    private void AddLiftedNodes(HtmlNode newParentNode, HtmlNodeList target)
    {
      foreach (HtmlNode node in this)
      {
        if (node.parent == newParentNode)
          target.Add(node);
        else if (node is HtmlTag)
          (node as HtmlTag).ChildNodes.AddLiftedNodes(newParentNode, target);
      }
    }

    private void ChangeParentOfNodes(bool asXhtmlStrict, HtmlNode newParentNode, TagCounters counters)
    {
      foreach (HtmlNode node in this)
      {
        bool add = true;
        if (node is HtmlTag)
        {
          HtmlTag newTag = node as HtmlTag;
          // Outside strict mode every tag is kept and numbered.
          add = !asXhtmlStrict || !XhtmlTag.isInvalidTag(newTag);
          if (add)
          {
            counters.IncTag(newTag.name);
            newTag.indexInParent = counters[newTag.name.ToLower()];
          }
          else
          {
            if (XhtmlTag.ChildrenOfTagAreAllowed(newTag))
            {
              newTag.ChildNodes.ChangeParentOfNodes(asXhtmlStrict, newParentNode, counters);
            }
          }
        }
        if (add)
        {
          node.parent = newParentNode;
        }
      }
    }
  }

  /// <summary>
  /// textovy uzel
  /// </summary>
  class HtmlText : HtmlNode
  {
    /// <summary>
    /// Raw text, stored unescaped; escaping happens only in getOuterHtml.
    /// </summary>
    public string value;

    protected override string getOuterHtml()
    {
      // Escapes the fixed entities but leaves quotes as they are.
      return encodeEntities(this.value, false);
    }

    public HtmlText(string value)
    {
      this.value = value;
      base._nodeType = HtmlNodeTypeEnum.TEXT;
    }

    public override string ToString()
    {
      return "TEXT: " + this.value;
    }

    protected override HtmlNode getNew()
    {
      return new HtmlText(this.value);
    }

    protected override string getInnerText()
    {
      return this.value;
    }
  }

  /// <summary>
  /// bile znaky
  /// </summary>
  class HtmlWhitespace : HtmlText
  {
    public HtmlWhitespace(string value)
      : base(value)
    {
      // Overrides the TEXT type that the base constructor set just before.
      _nodeType = HtmlNodeTypeEnum.WHITESPACE;
    }

    public override string ToString()
    {
      return "WHITESPACE: " + this.value;
    }

    protected override HtmlNode getNew()
    {
      return new HtmlWhitespace(value);
    }
  }

  class HtmlRemark : HtmlText
  {
    public HtmlRemark(string value) : base(value)
    {
      _nodeType = HtmlNodeTypeEnum.REMARK;
    }

    public override string ToString()
    {
      return "<!-- " + this.value + " -->";
    }

    /// <summary>
    /// Bypasses the entity escaping inherited from HtmlText, so remark text is written unchanged.
    /// </summary>
    protected override string getOuterHtml()
    {
      return this.ToString();
    }

    protected override HtmlNode getNew()
    {
      return new HtmlRemark(value);
    }
  }
}
