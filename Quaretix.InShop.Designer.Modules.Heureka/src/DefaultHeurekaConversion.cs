/*
 * Reads the Heureka conversion key and enabled flag from the language-independent "ConversionKey"
 * and "ConversionEnabled" values of the infrastructure's default Heureka tag, and writes them back
 * to the same values. The result is one pair of settings shared by all languages.
 */
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    public class DefaultHeurekaConversion : HeurekaConversion
    {
        public override void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (string) infrastructure.DefaultHeurekaSetting.GetTagValue("ConversionKey");
            Enabled = (bool) infrastructure.DefaultHeurekaSetting.GetTagValue("ConversionEnabled");
        }

        public override void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagValue("ConversionKey", Key);
            infrastructure.DefaultHeurekaSetting.SetTagValue("ConversionEnabled", Enabled);
        }      
    }
}
