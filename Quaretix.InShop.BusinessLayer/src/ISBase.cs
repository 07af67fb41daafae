/*
 * Defines three small holders with no logic of their own: an attribute that carries one
 * IsClassParam flag, a record pairing a property name with an EnumSaveState, and a plain list of
 * those records.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class SaveAttribute : Attribute
    {
        public bool IsClassParam = false;
        public SaveAttribute(bool isClassParam)
        {
            IsClassParam = isClassParam;
        }
    }
    public class SaveInfo
    {
        public string Property;
        public EnumSaveState SaveState;

        public SaveInfo() { }
        public SaveInfo(string property, EnumSaveState state)
        {
            this.Property = property;
            this.SaveState = state;
        }
    }

    public class SaveInfos : System.Collections.Generic.List<SaveInfo>
    {
        public SaveInfos() { }
    }
}
