using System;
using System.Collections;
using System.Linq;
using HtmlAgilityPack;

namespace Quaretix.InShop.Misc.General
{
    /// <summary>
    /// Static helpers that work on HTML strings. Some parse with HtmlAgilityPack and some only
    /// apply regular expressions, so the two kinds of helper can produce different results for the
    /// same input.
    /// </summary>
    public static class SafeHtml
    {
        /// <summary>
        /// This is a whitelist checked after lowercasing, and it is split on whitespace. Any
        /// element not named here is dropped together with all of its children. An added name must
        /// be lowercase and separated by a space.
        /// </summary>
        private const string AllowedElements = "a img b i cite strong em p br code blockquote";

        private const string AllowedUrlProtocols = "http:// https:// ftp:// mailto: news:";

        /// <summary>
        /// These are the only attributes kept on img besides src. Every other element keeps only
        /// href on a, and nothing else.
        /// </summary>
        private const string AllowedImgAttributes = "alt title width height";
        /// <summary>
        /// Jde jednoduchá detekce zda je text HTMLCode
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsHtml(string text)
        {
            // This is true whenever the text contains anything from "<" up to the next ">". "a < b
            // > c" therefore counts as HTML, and a bare "<" with no closing ">" does not. A null
            // text throws.
            return System.Text.RegularExpressions.Regex.IsMatch(text, @"<[^>]*>", System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        /// <summary>
        /// Metoda rozpozna zda je text html tag a následovaný atributy (bez ukončení tagu)
        /// </summary>
        /// <param name="text">Text k vyhodnocení</param>
        /// <returns>Je-li text HTML Tag s atributy</returns>
        public static bool IsHtmlTagAttrValue(string text)
        {
            // The pattern matches text that ends inside an unfinished attribute value, for example
            // "<a href=\"x\" title=\"". It expects a tag name and at least one name= pair, with
            // every earlier pair quoted, and the final "=" may be followed by one or more quote
            // characters.
            return System.Text.RegularExpressions.Regex.IsMatch(text, @"<\w+[ \t\r\n]+(\w+[ \t\r\n]*=[ \t\r\n]*((""[^""]*"")|('[^']*'))[ \t\r\n]+)*\w+[ \t\r\n]*=[ \t\r\n]*[""']*$", System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        #region “pseudo” text rendering

        /// <summary>
        /// This function created filtering without parsing.
        /// </summary>
        /// <returns>resulting HTML code</returns>
        /// <param name="text">Zdrojový text</param>
        /// <param name="doHtmlParagraph">Je-li True, každý nevyplněný řádek bude označen jako odstavec html značkou p jinak jako odřádkování html značkou br.</param>
        public static string SimpleFilter(string text, bool doHtmlParagraph)
        {
            // A null or empty string is returned unchanged rather than as an empty string.
            if (string.IsNullOrEmpty(text))
                return text;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // All line endings are normalised to "\n" first, so that "\r\n" never yields an extra
            // empty block between "\r" and "\n".
            string processedText = text.Replace("\r\n", "\n").Replace('\r', '\n');

            string[] blocks = processedText.Split('\n');
            string block; // can be null but never string.Empty since we split text by \n
            string template; // can be null, string.Empty or some string
            string trimmedBlock;

            // Input made only of whitespace returns an empty string, not one "<br />" for each
            // line.
            if (!String.IsNullOrEmpty(text.Trim()))
            {
                for (int i = 0; i < blocks.Length; i++)
                {
                    block = blocks[i];
                    if (block == null) block = String.Empty;

                    // Removing spacing characters
                    trimmedBlock = block.Trim(); // string.Empty / block
                    trimmedBlock = trimmedBlock.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
                    // An empty line does not get a "\r\n" separator. Runs of empty lines collapse
                    // into adjacent "<br />" tags glued to the following line.
                    if (trimmedBlock != String.Empty)
                    {
                        // replacing emails for HTML links
                        if (trimmedBlock.Length > 300 || trimmedBlock.Contains("@"))
                            trimmedBlock = System.Text.RegularExpressions.Regex.Replace(trimmedBlock,
                                                                                      @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*",
                                                                                      "<a href=\"mailto:$0\">$0</a>",
                                                                                      System.Text.RegularExpressions.RegexOptions.Compiled);

                        // replacing URLs for HTML links
                        if (trimmedBlock.Length > 300 || trimmedBlock.Contains(":"))
                            trimmedBlock = System.Text.RegularExpressions.Regex.Replace(trimmedBlock,
                                                                                      @"(http|https|ftp)\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(:[a-zA-Z0-9]*)?/?([a-zA-Z0-9\-\._\?\,\'/\\\+&%\$#\=~;])*[^\.\,\)\(\s]",
                                                                                      new System.Text.RegularExpressions.MatchEvaluator(EvaluateHyperlink),
                                                                                      System.Text.RegularExpressions.RegexOptions.Compiled);

                        // With a single block and no line break in the input, the template stays
                        // empty, so the text is returned with no p or br wrapper.
                        template = String.Empty;
                        // není-li prázdný blok, jedná se o odstavec
                        // jinak se jedná o prázdný obsah a proto char HTML pro odřádkování
                        if (blocks.Length > 1)
                        {
                            // uplne posledni radek neni zobrazen
                            if (i == (blocks.Length - 1))
                                template = doHtmlParagraph ? "<p>{0}</p>" : "{0}";
                            else
                                template = doHtmlParagraph ? "<p>{0}</p>" : "{0} <br />";
                        }
                        else
                        {
                            // vime ze blocks.Length je vzdy nejmene 1
                            // je-li 1 znamena to, v zasade ze text je at v jednom chuji osekan
                            // timto zajistime ze orezany text nema odradkovani
                        }

                        // Braces in user text are safe here because the text is passed as an
                        // argument, not as the format string.
                        if (!String.IsNullOrEmpty(template))
                            trimmedBlock = String.Format(template, trimmedBlock);

                        // we append "\r\n" in comparison with other methods of filtering, because we would get incorrect result.
                        // http://www.domain.com<br />
                        // would be transformed into
                        // <a href='http://www.domain.com'>http:/ / www.domain.com</a><br />
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(trimmedBlock);
                    }
                    else
                    {
                        // just empty block - we will use just HTML code of newline
                        sb.Append("<br />");
                    }
                }
            } // if processedText doesn't have any text (even witespaces)

            return sb.ToString();
        } // SimpleFilter

        /// <summary>
        /// By default every non-empty line is wrapped in p.
        /// </summary>
        public static string SimpleFilter(string text)
        {
            return SimpleFilter(text, true);
        }

        /// <summary>
        /// The href and title keep the full URL, and only the visible caption is shortened. For
        /// example, a 75-character URL shows as its first 60 characters followed by "...".
        /// </summary>
        private static string EvaluateHyperlink(System.Text.RegularExpressions.Match M)
        {
            // shorten the caption if the length exceeds 60 symbols
            string caption = M.Value;
            if (caption.Length > 60) caption = caption.Remove(60) + "...";

            return String.Format("<a href=\"{0}\" title=\"{0}\">{1}</a>", M.Value, caption);
        } // EvaluateHyperlink()

        #endregion

        /// <summary>
        /// Zist zda na vstupu je validni html kod a vyfilteruje vse co je nebezpecne (script, iframe, objekty, embeded a atributy events)
        /// </summary>
        /// <param name="Text">Vstup/vystup - filtrovany HTML kod</param>
        /// <param name="WasModified">Predavany parametr rika zda hstup obashoval nepovolene znacky</param>
        public static void AdvancedFilter(ref string Text, ref bool WasModified)
        {
            // After this call, Text holds the filtered markup, and WasModified is true if an
            // attribute was dropped, a URL was blocked or an element was removed. Removing a
            // comment does not set it.
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(Text);
            // XML output mode changes how InnerHtml serialises the result, so void tags such as br
            // come back as XML-style markup.
            doc.OptionOutputAsXml = true;

            WasModified = false;
            // The list is copied first because ProcessElement can remove nodes from the collection
            // being walked.
            foreach (var c in doc.DocumentNode.ChildNodes.ToList())
            {
                ProcessElement(c, ref WasModified);
            }
            Text = doc.DocumentNode.InnerHtml;
        }

        /// <summary>
        /// Zparsuje poskytnuty HTML kod, netyka se to body casti
        /// </summary>
        /// <param name="Text">Plny HTML kod obsahujici jak tag html tak head</param>
        public static Hashtable ParseHtml(string Text)
        {
            // The returned table holds the keys "title", "metas" and "links". A key is added only
            // when at least one tag of that kind was found.
            Hashtable Collection = new Hashtable();

            HtmlDocument doc = new HtmlDocument();

            doc.LoadHtml(Text);
            doc.OptionOutputAsXml = true;
            System.Web.UI.HtmlControls.HtmlTitle title = null;
            System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlMeta> metas = null;
            System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlLink> links = null;

            // Only the children of the first top-level node are read. If the text starts with
            // whitespace or a doctype, that first node is not the element holding the tags, and
            // nothing is collected. An empty document throws.
            foreach (var itm in doc.DocumentNode.ChildNodes[0].ChildNodes)
            {
                switch (itm.Name.ToLower())
                {
                    // When there are several title tags, the last one wins.
                    case "title":
                        title = new System.Web.UI.HtmlControls.HtmlTitle();
                        title.Text = itm.InnerText;
                        break;
                    case "meta":
                        var newMeta = new System.Web.UI.HtmlControls.HtmlMeta();
                        foreach (HtmlAttribute att in itm.Attributes)
                        {
                            switch (att.Name.ToLower())
                            {
                                case "http-equiv":
                                    newMeta.HttpEquiv = att.Value;
                                    break;
                                case "name":
                                    // A value that contains markup is stored as plain text, so
                                    // tags never reach the rendered meta tag.
                                    newMeta.Name = (!IsHtml(att.Value)) ? att.Value : SafeHtml.HTMLToPlainText(att.Value);
                                    break;
                                case "content":
                                    newMeta.Content = IsHtml(att.Value) ? SafeHtml.HTMLToPlainText(att.Value) : att.Value;
                                    break;
                                default:
                              
                                break;

                            }
                        }
                        if (metas == null) metas = new System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlMeta>();
                        metas.Add(newMeta);
                            
                        break;
                    case "link":
                        var link = new System.Web.UI.HtmlControls.HtmlLink();
                        foreach (HtmlAttribute att in itm.Attributes)
                        { link.Attributes.Add(att.Name, att.Value); }
                        if (links == null) links = new System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlLink>();
                        links.Add(link);
                        break;
                    case "base":
                        break;
                    default:
                        break;

                }
            }

            if (title != null)
                Collection.Add("title", title);

            if (metas != null)
                Collection.Add("metas", metas);

            if (links != null)
                Collection.Add("links", links);

            return Collection;
        }


         /// <summary>
        /// Zparsuje poskytnuty HTML kod - server.
        /// </summary>
        /// <param name="Text">Plny HTML kod</param>
        public static Hashtable ParseHtmlHead(string Text)
        {
            // Unlike ParseHtml, this looks one level deeper for a head element under the first
            // top-level node. Inline script tags in head are returned under "others" as raw
            // markup.
            Hashtable Collection = new Hashtable();

            HtmlDocument doc = new HtmlDocument();

            doc.LoadHtml(Text);
            doc.OptionOutputAsXml = true;
            System.Web.UI.HtmlControls.HtmlTitle title = null;
            System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlMeta> metas = null;
            System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlLink> links = null;
            System.Collections.Generic.List<System.Web.UI.LiteralControl> others = null;
            foreach (var itm in doc.DocumentNode.ChildNodes[0].ChildNodes)
            {
                if (itm.Name.ToLower() == "head")
                {
                    foreach (var child in itm.ChildNodes)
                    {
                        AnalyzeHtmlHead(ref title, ref metas, ref links, ref others, child); 
                    }
                }
            }

            if (title != null)
                Collection.Add("title", title);

            if (metas != null)
                Collection.Add("metas", metas);

            if (links != null)
                Collection.Add("links", links);

            if (others != null)
                Collection.Add("others", others);

            return Collection;
        }

        /// <summary>
        /// Analyzuje child node v tagu head v HTML textu.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="metas"></param>
        /// <param name="links"></param>
        /// <param name="others"></param>
        /// <param name="node"></param>
        private static void AnalyzeHtmlHead(ref System.Web.UI.HtmlControls.HtmlTitle title, ref System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlMeta> metas, ref System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlLink> links, ref System.Collections.Generic.List<System.Web.UI.LiteralControl> others, HtmlNode node)
        {
            switch (node.Name.ToLower())
            {
                case "title":
                    title = new System.Web.UI.HtmlControls.HtmlTitle();
                    title.Text = node.InnerText;
                    break;
                case "meta":
                    var newMeta = new System.Web.UI.HtmlControls.HtmlMeta();
                    foreach (HtmlAttribute att in node.Attributes)
                    {
                        switch (att.Name.ToLower())
                        {
                            case "http-equiv":
                                newMeta.HttpEquiv = att.Value;
                                break;
                            case "name":
                                newMeta.Name = (!IsHtml(att.Value)) ? att.Value : SafeHtml.HTMLToPlainText(att.Value);
                                break;
                            case "content":
                                newMeta.Content = IsHtml(att.Value) ? SafeHtml.HTMLToPlainText(att.Value) : att.Value;
                                break;
                            case "property":
                                // Open Graph style "property" attributes are kept only here, not
                                // in ParseHtml.
                                newMeta.Attributes["property"] = IsHtml(att.Value) ? SafeHtml.HTMLToPlainText(att.Value) : att.Value;
                                break;
                            default:
                                break;
                        }
                    }
                    if (metas == null) metas = new System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlMeta>();
                    metas.Add(newMeta);
                    break;
                case "link":
                    var link = new System.Web.UI.HtmlControls.HtmlLink();
                    foreach (HtmlAttribute att in node.Attributes)
                    { link.Attributes.Add(att.Name, att.Value); }
                    if (links == null) links = new System.Collections.Generic.List<System.Web.UI.HtmlControls.HtmlLink>();
                    links.Add(link);
                    break;
                case "script":
                    // The script is passed through verbatim as a literal control. It is not
                    // filtered or encoded.
                    System.Web.UI.LiteralControl litControl = new System.Web.UI.LiteralControl(node.OuterHtml);

                    if (others == null) others = new System.Collections.Generic.List<System.Web.UI.LiteralControl>();
                    others.Add(litControl);
                    break;
                case "base":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wrapper funkce - vraci pouze otfiltrovany text
        /// </summary>
        /// <param name="Text">HTML od filtrovani</param>
        /// <returns>Otiltrovany Vetsup</returns>
        public static string AdvancedFilter(string Text)
        {
            bool WasModified = false;
            AdvancedFilter(ref Text, ref WasModified);
            return Text;
        }

        /// <summary>
        /// This runs recursively over every node. Attributes are handled before the element itself
        /// is judged, so an element that gets removed may already have had WasModified set by its
        /// attributes.
        /// </summary>
        private static void ProcessElement(HtmlNode Node, ref bool WasModified)
        {
            // Names are lowercased so that the whitelist lookups below match "IMG" and "Href" too.
            Node.Name = Node.Name.ToLower();
            foreach (HtmlAttribute att in Node.Attributes.ToList())
            {
                att.Name = att.Name.ToLower();
                if (Node.Name == "a" && att.Name == "href" || Node.Name == "img" && att.Name == "src")
                {
                    // URL
                    if (!ValidateUrl(att.Value))
                    {
                        // The attribute is kept with a harmless anchor value rather than removed,
                        // so the element keeps its shape.
                        att.Value = "#blocked";
                        WasModified = true;
                    }
                }
                else if (Node.Name == "img")
                {
                    // povolene atributy u obrazku
                    if (Array.IndexOf(AllowedImgAttributes.Split(), att.Name) == -1)
                    {
                        Node.Attributes.Remove(att);
                        WasModified = true;
                    }
                }
                else
                {
                    Node.Attributes.Remove(att);
                    WasModified = true;
                }
            }

            // Text nodes pass through this check. Only element nodes are compared against the
            // whitelist.
            if (Node.NodeType == HtmlNodeType.Element && Array.IndexOf(AllowedElements.Split(), Node.Name) == -1)
            {
                // Removing the element also discards its subtree. The recursion below then still
                // walks the detached children, but those changes no longer reach the output.
                Node.ParentNode.RemoveChild(Node);
                WasModified = true;
            }
            else if (Node.NodeType == HtmlNodeType.Comment)
            {
                // pro Comment je vyjimka - protoze ten neni nodetype element ,ale comment, ale neni nutne konotrolovat obsah od webeditoru  
                Node.ParentNode.RemoveChild(Node);
            }

            foreach (HtmlNode child in Node.ChildNodes.ToList())
            {
                ProcessElement(child, ref WasModified);
            }
        }

        private static bool ValidateUrl(string Url)
        {
            Url = Url.ToLower();
            foreach (var itm in AllowedUrlProtocols.Split())
            {
                if (Url.StartsWith(itm))
                {
                    return true;
                }
            }
            return false;
        }

        #region htmltoplaintext methods

        /// <summary>
        /// Metoda odstrani z HTML taky formatovani, neparsuje HTML.
        /// </summary>
        /// <param name="text">Text s HTML znackami.</param>
        /// <returns>Ciste HTML bez formatovani textu.</returns>
        public static string HTMLToPlainTextByRegex(string text)
        {
            try
            {
                // Text that does not look like HTML is returned unchanged, without whitespace
                // normalisation. Any exception returns the original text.
                if (!IsHtml(text))
                    return text;

                // jenom jiste uprava
                string result = RemoveTextFormating(text);

                // Opening and closing tags are normalised to a bare form first, so that one simple
                // pattern can remove each block. The ".*" in the head and style patterns is greedy,
                // so two blocks of those kinds are removed together with everything between them.
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*head([^>])*>",
                                                                    "<head>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"(<( )*(/)( )*head( )*>)",
                                                                    "</head>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                     @"(<head>).*(</head>)",
                                                                     string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*script([^>])*>",
                                                                    "<script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"(<( )*(/)( )*script( )*>)",
                                                                    "</script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                     @"(<script>).*?(</script>)",
                                                                     string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*style([^>])*>",
                                                                    "<style>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"(<( )*(/)( )*style( )*>)",
                                                                    "</style>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                     @"(<style>).*(</style>)",
                                                                     string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <td> with a tab
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*td([^>])*>",
                                                                    "\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <BR> with a newline
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*br( )*>",
                                                                    System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <li> with a newline
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*li( )*>",
                                                                    System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <div> with a newline
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*div([^>])*>",
                                                                    System.Environment.NewLine + System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <tr> with a newline
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*tr([^>])*>",
                                                                    System.Environment.NewLine + System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Replace <p> with a newline
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<( )*p([^>])*>",
                                                                    System.Environment.NewLine + System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Remove all HTML tags
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                    @"<[^>]*>",
                                                                    string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Entities are decoded only after tags are removed, so a decoded "&lt;" cannot be
                // stripped as a tag.
                result = ReplaceSpecialChars(result);
                result = RemoveRedundantWhiteSpaces(result);

                return result;
            }
            catch
            {
                return text;
            }
        }

        /// <summary>
        /// Nahradit nektere HTML Special Chars primo za text.
        /// </summary>
        /// <param name="text">Vstupni/Vystupni textove pole se znackami</param>
        /// <returns>Text bez neznamych escape speciannich HTML znaku</returns>
        private static string ReplaceSpecialChars(string text)
        {
            string result = System.Text.RegularExpressions.Regex.Replace(text,
                                                                @"&nbsp;",
                                                                @" ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&bull;",
                                                                @" * ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&lsaquo;",
                                                                @"<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&rsaquo;",
                                                                @">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&trade;",
                                                                @"(tm)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&frasl;",
                                                                @"/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&lt;",
                                                                @"<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&gt;",
                                                                @">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&copy;",
                                                                @"(c)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            @"&reg;",
                                                            @"(r)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // This runs last and removes any remaining entity of 2-6 characters, such as "&amp;"
            // or "&#169;". The listed replacements must stay above it.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"&(.{2,6});",
                                                                string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return result;
        }

        /// <summary>
        /// Metoda spocte prazdne znaky mezi konci radku a secte vsechny prazdne znaky na jeden.
        /// </summary>
        /// <param name="text">Vstupni textovy vstup</param>
        /// <returns>Textovy vystup s odstranenym velkym mnozstvim "prebytecnych" mezer</returns>
        private static string RemoveRedundantWhiteSpaces(string text)
        {
            // The order matters: spaces and tabs between line breaks are reduced first, so that
            // the final pass can collapse runs of blank lines to a single empty line.
            string result = System.Text.RegularExpressions.Regex.Replace(text,
                                                            string.Format("({0})( )+({0})", System.Environment.NewLine),
                                                            string.Format("{0}{0}", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            @"(\t)( )+(\t)",
                                                            "\t\t",
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            string.Format("(\t)( )+({0})", System.Environment.NewLine),
                                                            string.Format("\t{0}", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            string.Format("({0})( )+(\t)", System.Environment.NewLine),
                                                            string.Format("{0}\t", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            string.Format("({0})(\t)+({0})", System.Environment.NewLine),
                                                            string.Format("{0}{0}", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            string.Format("({0})(\t)+", System.Environment.NewLine),
                                                            string.Format("{0}\t", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            // For example, four newlines in a row become two, which leaves at most one empty line.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                            string.Format("({0})({0})+", System.Environment.NewLine),
                                                            string.Format("{0}{0}", System.Environment.NewLine),
                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return result;
        }
        /// <summary>
        /// Vraci text bez formatovani kodu - odstrani odradkovani.
        /// </summary>
        /// <param name="text">Vstupni text.</param>
        /// <returns>Text bez formatovani.</returns>
        public static string RemoveTextFormating(string text)
        {

            if (String.IsNullOrEmpty(text))
                return text;

            // "\r\n" becomes two spaces, and the run is collapsed to one space below.
            string result = text.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty); // Odstraneni tabulatoru, aby text nebyl rozpadany

            //obstaran cte velke mezery a odradkovani, protoze je to jenom jedna velka mezera
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"( )+",
                                                                @" ", System.Text.RegularExpressions.RegexOptions.Compiled);

            return result;
        }

        /// <summary>
        /// Metoda prevadi text s HTML znackami na ciste textove pole.
        /// </summary>
        /// <param name="text">Text s HTML znackami.</param>
        /// <returns>Ciste HTML bez formatovani textu.</returns>
        /// <remarks>Na metodu nemuzete spoleham, v nekterych pripadech html odstrani a jindy ne.
        /// Nehleda std metodou</remarks>
        public static string HTMLToPlainText(string text)
        {
            try
            {
                // v zadnem pripade ponechame neformatovane HTM lcody jinak bude hdty za celym textem jeste tyto
                // licha zname znaky. Je to vidt nap ri advanced vyhldvavani co bylo doplneno a vraceny vysledek hledani
                // byl v poradku ale text obsahoval divne znaky (i tady co byli doplneny)
                if (!IsHtml(text))
                    // pokud se nejedna o html je text puvodni
                    return text;

                string result = string.Empty;

                HtmlDocument doc = new HtmlDocument();
                // Formatting is removed before parsing, so source line breaks never reach the
                // output. Only br, li, p, div, tr and td create breaks.
                doc.LoadHtml(RemoveTextFormating(text));

                // Output is built by string concatenation in document order. For a large document
                // this grows quadratically.
                foreach (HtmlNode node in doc.DocumentNode.ChildNodes)
                {
                    ProcessNode(node, ref result);
                }

                result = RemoveRedundantWhiteSpaces(result);

                return result;
            }
            catch
            {
                return text;
            }
        }

        private static void ProcessNode(HtmlNode node, ref string result)
        {
            // Nejde to zrovna nejlepsi zpusobem, ale v tomto nemam najeden lepsi. Jde o TAG script, ktery zanorenim nelze automaticky poznat
                    // A tak se namane vyrazy ze skriptu dostanou do vysledku
            string nodeName = node.Name.ToLower();
            // The contents of script and style are skipped so that code does not appear in the
            // text.
            if (nodeName == "script" || nodeName == "style")
                return;
            
            ProcessNodeStart(node, ref result);
            foreach (HtmlNode child in node.ChildNodes)
            {
                ProcessNode(child, ref result);
            }
            ProcessNodeEnd(node, ref result);
        }

        private static void ProcessNodeStart(HtmlNode node, ref string text)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Document:
                    // Nic nedelat. V pripade HTML nikdy nenastane. Bud prijde element html ale jo to se vygeneruje kdyz chybi zacakova a konceova vetsina html kodu.
                    break;
                case HtmlNodeType.Element:
                    // TAG
                    ProcessElementStart(node, ref text);
                    break;
                case HtmlNodeType.Comment:
                    // Komentar
                    break;
                case HtmlNodeType.Text:
                    ProcessText(node, ref text);
                    break;
            }
        }

        private static void ProcessText(HtmlNode node, ref string text)
        {
            // InnerHtml is used and decoded so that entities such as "&amp;" become characters.
            text = text + System.Web.HttpUtility.HtmlDecode(node.InnerHtml);
        }


        private static void ProcessNodeEnd(HtmlNode node, ref string text)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Document:
                    // Nic nedelat. V pripade HTML nikdy nenastane. Bud prijde element html ale jo to se vygeneruje kdyz chybi zacakova a konceova vetsina html kodu.
                    break;
                case HtmlNodeType.Element:
                    // TAG
                    ProcessElementEnd(node, ref text);
                    break;
                case HtmlNodeType.Comment:
                    // Komentar
                    break;
                case HtmlNodeType.Text:
                    break;
            }
        }

        /// <summary>
        /// Breaks are emitted before the element's content. p, div and tr add two newlines, br and
        /// li add one, and td adds a tab.
        /// </summary>
        private static void ProcessElementStart(HtmlNode node, ref string text)
        {
            switch (node.Name.ToLower())
            {
                case ("td"):
                    text = text + "\t";
                    break;
                case ("div"):
                case ("tr"):
                case ("p"):
                    text = text + System.Environment.NewLine + System.Environment.NewLine;
                    break;
                case ("br"):
                case ("li"):
                    text = text + System.Environment.NewLine;
                    break;
            }
        }

        private static void ProcessElementEnd(HtmlNode node, ref string text)
        {
            switch (node.Name.ToLower())
            {
                case ("td"):
                    break;
                case ("div"):
                case ("tr"):
                case ("p"):
                    break;
                case ("br"):
                case ("li"):
                    break;
            }

            
        }
        #endregion

    }

}
