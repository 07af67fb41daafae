/*
 * Numbers control kinds from 1 to 10, so the zero default of this enum matches no named member.
 */
namespace Quaretix.InShop.Modules
{
    public enum EnumControlType
    {
        DEFAULT = 1,
        LABEL = 2,
        TEXTBOX = 3,
        DROPDOWNLIST = 4,
        LISTBOX = 5,
        DUALLISTBOX = 6,
        CHECKBOX = 7,
        CHECKBOXLIST = 8,
        RADIOBUTTON = 9,
        RADIOBUTTONLIST = 10
    }
}
