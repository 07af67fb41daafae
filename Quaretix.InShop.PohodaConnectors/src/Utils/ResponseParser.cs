/*
 * Reads a response file from the external application into a tree of result objects. Parse first
 * trims small files that hold several concatenated XML documents down to the first one. It then
 * loads the file, reads the pack state and note, and creates one item per responsePackItem with
 * its id, state, note, response state, import details and produced id. XPath prefixes resolve
 * through PohodaXsltContext.Default. ResponsePack.IsValid and GetErrors then judge the parsed
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.IO;

namespace Quaretix.InShop.PohodaConnectors.Utils
{
    class ResponseParser
    {
        public static ResponsePack Parse(string responsePath)
        {
            // This must run before File.Open. XML allows a declaration only at the start of a
            // document, so XPathDocument would fail on a second declaration. The file is rewritten
            // in place, so the stream opened afterwards already sees the trimmed content.
            removeInvalidXmlDeclaration(responsePath);
            ResponsePack pack = new ResponsePack();
            using (Stream stream = File.Open(responsePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XPathDocument doc = new XPathDocument(stream);
                XPathNavigator nav = doc.CreateNavigator();
                XPathExpression exp;
                
                exp = nav.Compile("/rsp:responsePack");
                // Without this context, the rsp and rdc prefixes cannot be resolved, and Select
                // throws an XPathException.
                exp.SetContext(PohodaXsltContext.Default);
                foreach (object obj in nav.Select(exp))
                {
                    XPathNavigator node = (XPathNavigator)obj;
                    // A missing state attribute yields an empty string here, and
                    // ParseResponseResultState then throws.
                    pack.State = ParseResponseResultState(node.GetAttribute("state", ""));
                    pack.Note = node.GetAttribute("note", "");
                }
                
                exp = nav.Compile("/rsp:responsePack/rsp:responsePackItem");
                exp.SetContext(PohodaXsltContext.Default);
                foreach (object obj in nav.Select(exp))
                {
                    XPathNavigator node = (XPathNavigator)obj;

                    ResponsePackItem item = new ResponsePackItem();
                    item.ID = node.GetAttribute("id", "");
                    item.State = ParseResponseResultState(node.GetAttribute("state", ""));
                    item.Note = node.GetAttribute("note", "");

                    // The expression is compiled on nav but evaluated against node, so node()
                    // selects the item's children. Each child's state attribute overwrites
                    // Response.State, and the last child wins.
                    exp = nav.Compile("node()");
                    exp.SetContext(PohodaXsltContext.Default);
                    foreach (object item2 in node.Select(exp))
                    {
                        XPathNavigator rItem = (XPathNavigator)item2;
                        item.Response.State = ParseResponseResultState(rItem.GetAttribute("state", ""));
                    }
                    // Selects rdc:detail elements at any depth below the item's children. Each one
                    // becomes one ImportDetail, kept in document order.
                    exp = nav.Compile("node()//rdc:detail");
                    exp.SetContext(PohodaXsltContext.Default);
                    foreach (XPathNavigator item2 in node.Select(exp))
                    {
                        ImportDetail detail = new ImportDetail();

                        // The detail state is parsed from the element text, not from an attribute.
                        // If several rdc:state elements exist, the last one wins, as it does for
                        // note and errno below.
                        exp = nav.Compile("rdc:state");
                        exp.SetContext(PohodaXsltContext.Default);
                        foreach (object item3 in item2.Select(exp))
                        {
                            XPathNavigator rItem = (XPathNavigator)item3;
                            detail.State = ParseResponseResultState(rItem.Value);
                        }

                        exp = nav.Compile("rdc:note");
                        exp.SetContext(PohodaXsltContext.Default);
                        foreach (object item3 in item2.Select(exp))
                        {
                            XPathNavigator rItem = (XPathNavigator)item3;
                            detail.Note = rItem.Value;
                        }

                        exp = nav.Compile("rdc:errno");
                        exp.SetContext(PohodaXsltContext.Default);
                        foreach (object item3 in item2.Select(exp))
                        {
                            XPathNavigator rItem = (XPathNavigator)item3;
                            detail.Errno = rItem.Value;
                        }

                        item.Response.ImportDetails.Add(detail);
                    }

                    // If several rdc:id elements exist below the item, only the last one is kept
                    // in ProducedDetails.ID.
                    exp = nav.Compile("node()//rdc:id");
                    exp.SetContext(PohodaXsltContext.Default);
                    foreach (object item2 in node.Select(exp))
                    {
                        XPathNavigator rItem = (XPathNavigator)item2;
                        item.Response.ProducedDetails.ID = rItem.Value;
                    }

                    pack.ResponsePackItems.Add(item);
                }
            }
            return pack;
        }

        //Odstraní špatnou XML deklaraci v případě, že Pohoda vrátí více xml souborů v jednom, tj. "<?xml version="1.0" encoding="windows-1250"?><resultPack ...><resultPackItem ..>...</resultPackItem></resultPack><?xml version="1.0" encoding="windows-1250"?><resultPack ....</resultPack>
        //Metoda se volá v metodě Parse, které se poté soubor načítá korektně.
        private static void removeInvalidXmlDeclaration(string responsePath)
        {
            FileInfo fi = new FileInfo(responsePath);
            // Files of 16 × 1024 = 16384 bytes or more are left untouched, so only small responses
            // are trimmed.
            if (fi.Length >= 16 * 1024) return; //je to pro jistotu, aby to nemazalo při větších souborech nesprávně

            string xml;
            Encoding encoding;
            // Windows-1250 is assumed unless a byte order mark says otherwise. CurrentEncoding
            // after ReadToEnd holds the detected encoding, and it is reused for writing so the
            // text keeps its encoding.
            using (StreamReader sr = new StreamReader(responsePath, Encoding.GetEncoding(1250), true))
            { 
                xml = sr.ReadToEnd();
                encoding = sr.CurrentEncoding;
            }

            int ixDeclarationStart = xml.IndexOf("<?xml");
            if (ixDeclarationStart < 0) return;

            // The search starts past "<?" so that the closing "?>" must come after the opening.
            int ixDeclarationEnd = xml.IndexOf("?>", ixDeclarationStart + 2);
            if (ixDeclarationEnd <= 0) return;

            int ixSecondDeclarationStart = xml.IndexOf("<?xml", ixDeclarationEnd + 2);
            if (ixSecondDeclarationStart <= 0) return;

            // For "<?xml …?><a/><?xml …?><a/>", everything from the second "<?xml" on is dropped,
            // leaving "<?xml …?><a/>".
            xml = xml.Substring(0, ixSecondDeclarationStart);

            using (StreamWriter sw = new StreamWriter(responsePath, false, encoding))
            {
                sw.Write(xml);
            }
        }

        /// <summary>
        /// The match ignores case, so "ok" and "OK" give the same member. An empty or unknown value
        /// makes Enum.Parse throw an ArgumentException.
        /// </summary>
        private static ResponseResultState ParseResponseResultState(string state)
        {
            return (ResponseResultState)Enum.Parse(typeof(ResponseResultState), state, true);
        }
    }

    class ResponsePack
    {
        public ResponseResultState State;
        public string Note;
        public List<ResponsePackItem> ResponsePackItems;

        public ResponsePack()
        {
            ResponsePackItems = new List<ResponsePackItem>();
        }

        /// <summary>
        /// Any item in the Error state, or whose response is in the Error state, makes the pack
        /// invalid. With no items, only the pack State decides.
        /// </summary>
        public bool IsValid()
        {
            foreach (ResponsePackItem item in ResponsePackItems)
            {
                if (!item.IsValid())
                    return false;
            }
            return State != ResponseResultState.Error;
        }

        /// <summary>
        /// Collects every non-empty note, in order: first the pack note, then each item's note
        /// followed by that item's detail notes. Notes are added whatever their state, so a valid
        /// pack can still return entries.
        /// </summary>
        public List<ErrorDescribe> GetErrors()
        {
            List<ErrorDescribe> list = new List<ErrorDescribe>();
            if (!string.IsNullOrEmpty(Note))
                list.Add(CreateErrorDescribe(Note));
            foreach (ResponsePackItem item in ResponsePackItems)
            {
                if(!string.IsNullOrEmpty(item.Note))
                    list.Add(CreateErrorDescribe(item.Note));

                foreach (ImportDetail detail in item.Response.ImportDetails)
                {
                    if (!string.IsNullOrEmpty(detail.Note))
                        list.Add(CreateErrorDescribe(detail.Note));
                }
            }

            return list;
        }

        private static ErrorDescribe CreateErrorDescribe(string text)
        {
            ErrorDescribe ed = new ErrorDescribe();
            ed.Describe = text;

            // The match is on the exact note text. Notes that match nothing keep ErrorCode and
            // Solution null.
            switch (text)
            {
                case "Obálku dokumentu se nepodařilo ověřit podle schématu.":
                case "Nepodařila se validace dokumentu podle schématu.":
                    ed.ErrorCode = "InvalidSchema";
                    break;
                case "Tento balíček není určen pro tuto jednotku.":
                    ed.ErrorCode = "InvalidIco";
                    break;
            }

            // This prefix check runs after the switch and overrides its result for any note
            // starting with this text.
            if (text.StartsWith("Neznámá žádost"))
                ed.ErrorCode = "InvalidSchema";

            // Solution is filled in only for the two codes set above.
            switch (ed.ErrorCode)
            {
                case "InvalidSchema":
                    ed.Solution = string.Format("Importní soubor není ve správném formátu. To je pravděpodobně způsobeno jeho špatnou transformací. Zkontrolujte šablonu.");
                    break;
                case "InvalidIco":
                    ed.Solution = "Aktuální ičo z nastavení není totožné s ičo, které je nastaveno v aplikaci Pohoda.";
                    break;
            }

            return ed;
        }
    }

    class ResponsePackItem
    {
        public string ID;
        public ResponseResultState State;
        public string Note;
        public Response Response;

        public ResponsePackItem()
        {
            Response = new Response();
        }

        /// <summary>
        /// The item is invalid when its own state or its response state is Error. Import detail
        /// states are not checked.
        /// </summary>
        public bool IsValid()
        {
            return State != ResponseResultState.Error && Response.State != ResponseResultState.Error;
        }
    }

    class Response
    {
        public ResponseResultState State;
        public List<ImportDetail> ImportDetails;
        /// <summary>
        /// Created empty by the constructor, so Parse can set ID without a null check.
        /// </summary>
        public ProducedDetails ProducedDetails;

        public Response()
        {
            ImportDetails = new List<ImportDetail>();
            ProducedDetails = new ProducedDetails();
        }
    }

    class ImportDetail
    {
        public ResponseResultState State;
        public string Errno;
        public string Note;
    }

    class ProducedDetails
    {
        public string ID;
    }

    public class ErrorDescribe
    {
        public string Describe;
        public string ErrorCode;
        public string Solution;

        public ErrorDescribe()
        {

        }

        /// <summary>
        /// Sets all three fields in one call. The parameterless constructor leaves them null for
        /// CreateErrorDescribe to fill in.
        /// </summary>
        public ErrorDescribe(string describe, string errorCode, string solution)
        {
            this.Describe = describe;
            this.ErrorCode = errorCode;
            this.Solution = solution;
        }
    }
}
