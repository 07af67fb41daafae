/*
 * Holds one error-recognition rule read from an XML node: a marker text with a flag saying whether
 * it is a regex, a caption, an error type, parameter regex and labels, and an id2 pattern.
 */
using System.Xml;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
  internal class ErrorIdent {
    public string marker;
    public bool markerIsRegular = false;
    public ErrorTypeEnum resultingType;
    public string caption;
    public string strType;
    public string regular;
    public string labels;
    public string id2Regex;

    internal void load(XmlNode node) {
      marker = Functions.getNodeValue(node, "marker");
      this.markerIsRegular = Functions.AsBool(Functions.getNodeValue(node, "marker/@regex"));
      caption = Functions.getNodeValue(node, "caption");
      strType = Functions.getNodeValue(node, "type");
      // Must run after strType is read, because the enum value is derived from that text.
      resultingType = ErrorItem.getErrorType(this.strType);
      regular = Functions.getNodeValue(node, "params/regex");
      labels = Functions.getNodeValue(node, "params/labels");
      id2Regex = Functions.getNodeValue(node, "id2");
    }
  }
}
