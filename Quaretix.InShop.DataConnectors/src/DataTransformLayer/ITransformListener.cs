/*
 * Receives callbacks before and after an XSL transformation, and for messages raised by
 * xsl:message during one.
 */
using System.Xml.Xsl;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public interface ITransformListener
    {
        void BeforeTransformHandler(object sender, TransformEventArgs e);
        void AfterTransformHandler(object sender, TransformEventArgs e);
        void XsltMessageEncounteredHandler(object sender, XsltMessageEncounteredEventArgs e);
    }
}
