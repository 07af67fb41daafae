/*
 * Holds the persisted fields of TagProperties as public fields, with IDTagProperties as the
 * primary key read and written by GetPrimaryKey and SetPrimaryKey.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Seznam atributù tøídy TagProperties.
    /// </summary>
    public class TagPropertiesAttributes: BaseAttributes
    {

        public override int  GetPrimaryKey()
        {
        	return IDTagProperties;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTagProperties = Value;
        }
        
        /// <summary>
        /// int.MinValue marks an integer that is not set, strings start empty, and DefaultValue
        /// starts null, which StrDefaultValue shows as empty.
        /// </summary>
        public int IDTagProperties = int.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public string Type = string.Empty;
        public int IDTag = int.MinValue;
        public object DefaultValue = null;
        public string PossibleValues = string.Empty;
        public string PossibleTexts = string.Empty;
        public int Priority = int.MinValue;
        public int Hidden = int.MinValue;
        public string TextID = string.Empty;
        public int Using = int.MinValue;
        public bool LangDependant = false;
        public bool ManagerHidden = false;
    }
}
