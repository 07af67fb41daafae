/*
 * Blank user control, listed in the task list as GenerateAvailabilityFeed's editor.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public partial class GenerateAvailabilityFeedTaskEdit : UserControl
	{
		public GenerateAvailabilityFeedTaskEdit()
		{
			InitializeComponent();
		}
	}
}
