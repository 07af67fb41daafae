/*
 * Exposes a built filter together with the control that edits it.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer {
	public interface IFilterConstructor {
		Filter Filter { get; }
		UserControl Control { get; }
	}
}
