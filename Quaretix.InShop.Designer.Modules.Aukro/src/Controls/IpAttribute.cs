/*
 * Contract for editors that build their GUI from an attribute column, load an edited auction
 * item's data, and raise Changed.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    interface IpAttribute
    {
        void UpdateGui(Quaretix.InShop.Modules.Aukro.AttributeColumn column);
        void UpdateGuiData(Quaretix.InShop.Modules.Aukro.IAuctionEditedItem auctionEditedItem);
        event System.EventHandler Changed;
    }
}
