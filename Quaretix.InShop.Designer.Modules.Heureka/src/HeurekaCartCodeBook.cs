using System.IO;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// The cart's codebooks on the Heureka side: delivery types, payment types and order states the
    /// shop's delivery methods, payment methods and order states are bound to. Read from the XML the
    /// assembly carries (HeurekaCartCodeBook.xml).
    /// </summary>
    [XmlRoot("codebook")]
    public class HeurekaCartCodeBook
    {
        public CodeList delivery = new CodeList();
        public CodeList payment = new CodeList();
        public CodeList order_state = new CodeList();

        public static HeurekaCartCodeBook Load()
        {
            using (Stream stream = typeof(HeurekaCartCodeBook).Assembly.GetManifestResourceStream("Quaretix.InShop.Designer.Modules.Heureka.HeurekaCartCodeBook.xml"))
            {
                return (HeurekaCartCodeBook)new XmlSerializer(typeof(HeurekaCartCodeBook)).Deserialize(stream);
            }
        }
    }

    public class CodeList
    {
        [XmlArrayItem("code")]
        public Code[] codes = new Code[0];

        /// <summary>The name of a code, or the code itself when the codebook lacks it.</summary>
        public string GetName(string code)
        {
            foreach (Code c in codes)
                if (c.code == code)
                    return c.name;
            return code;
        }
    }

    public class Code
    {
        [XmlAttribute]
        public string code;
        [XmlAttribute]
        public string name;
    }
}
