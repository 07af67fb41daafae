/*
 * Attribute record for a skin, where IDSkin is the primary key that GetPrimaryKey and
 * SetPrimaryKey read and write. Every reference ID starts at Int32.MinValue until it is set.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class SkinAttributes : ISObjectBaseAttributes
    {

        public override int GetPrimaryKey()
        {
            return IDSkin;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDSkin = Value;
        }
        public int IDSkin = Int32.MinValue;
        public int IDTemplateSet = Int32.MinValue;
        public int IDSchema = Int32.MinValue;
        public int IDDefaultTemplateSet = Int32.MinValue;
        public int IDDefaultSchema = Int32.MinValue;
    }
}
