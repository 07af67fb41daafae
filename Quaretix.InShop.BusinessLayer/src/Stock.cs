/*
 * Attributes of a selected product part: the primary key is IDSelectedItem, which starts at
 * int.MinValue, and Count defaults to 1.0. The component variant adds nothing.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using Quaretix.InShop.MicroCore;
    using System;

    [Serializable]
    public class SelectedProductPartAttributes : BaseAttributes
    {
        public int IDSelectedItem = int.MinValue;

        public override int GetPrimaryKey()
        {
            return IDSelectedItem;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDSelectedItem = Value;
        }
        public double Count = 1.0;
    }

    public class SelectedComponentAttributes : SelectedProductPartAttributes
    {
    }
}
