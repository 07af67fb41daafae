/*
 * Plain field store for one scheduled task row, read and written through ScheduledTask's
 * properties. ID fields start at INT_NULL_VALUE until a key or link is set, and IDScheduledTask
 * serves as the primary key for the base class.
 */
using System.Xml.Serialization;

using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
	public class ScheduledTaskAttributes: BaseAttributes
	{
		public int IDScheduledTask = DBEngine.INT_NULL_VALUE;
		public int IDTaskBase = DBEngine.INT_NULL_VALUE;
		public int IDTaskTiming = DBEngine.INT_NULL_VALUE;
		public string RunOnPC = string.Empty;
		public string Name  = string.Empty;
		public bool SendEmail = false;
		public int LastRunID = DBEngine.INT_NULL_VALUE;
		
		public override int GetPrimaryKey()
		{
			return IDScheduledTask;
		}
		
		public override void SetPrimaryKey(int Value)
		{
			IDScheduledTask = Value;
		}
		
	}
}
