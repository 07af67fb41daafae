/*
 * Contract for one order number piece: its kind, a config string read and saved round trip, its
 * formatted text, and two untyped holders.
 */
namespace Quaretix.InShop.Modules
{
    public interface IOrderNumberElement
    {
        OrderNumberElementType ElementType
        {
            get;
        }

        bool ReadConfig(string s);

        string SaveConfig();

        string Format();

        object Tag
        {
            get;
            set;
        }

        object SettingsTab
        {
            get;
            set;
        }
    }
}
