/*
 * Bundles property records. A property combines ISObject data, its property base,
 * language-dependent text and its own attributes, and a property group combines ISObject data,
 * language text and group attributes.
 */
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
    public struct PropertyBaseData
    {
        public PropertyBaseAttributes PropertyBase;
    }
	public struct PropertyData
	{
		public ISObjectData ISObjectData;
		public PropertyBaseData PropertyBaseData;
		public LangDependantData LanguageDependantData;
		public Quaretix.InShop.MicroCore.Catalogue.Properties.PropertyAttributes Property;
	}

	public struct PropertyGroupData
	{
		public ISObjectData ISObjectData;
		public LangDependantData LanguageDependantData;
		public PropertyGroupAttributes PropertyGroup;
	}
}
