/*
 * Defines the operator sets for filter conditions: comparison operators for a single condition,
 * and logical operators for joining conditions.
 */
using Quaretix.InShop.Designer.SettingControls;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer {
	public enum EnumSearchOperator { ISEQUAL, LESS, LESSEQUAL, LIKE, HIGHER, HIGHEREQUAL, NONEQUAL, STARTSWITH, INLIST, OLDER, YOUNGER, NOTDEFINED };
	public enum EnumLogicalOperator { AND, OR, NAND, NOR };
}
