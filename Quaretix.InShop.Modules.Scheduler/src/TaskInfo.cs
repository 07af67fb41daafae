/*
 * Describes one task kind for display and editing: an identifier, an optional label and
 * description, and the type of control used to edit the task.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler
{
	public class TaskInfo
	{

		private string _taskIdent;
		public string TaskIdent
		{
			get { return _taskIdent; }
			set { _taskIdent = value; }
		}
		private string _label;
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}
		private string _description;
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		private Type _editControlType;
		public Type EditControlType
		{
			get { return _editControlType; }
			set { _editControlType = value; }
		}
		
		public TaskInfo(string taskIdent)
		{
			TaskIdent = taskIdent;
		}		

		public TaskInfo(string taskIdent, Type editControl)
		{
			TaskIdent = taskIdent;
			EditControlType = editControl;
		}		
		
		public override string ToString()
		{
			// Lists show the label when it has text and fall back to the identifier otherwise,
			// including when Label is null.
			if(!string.IsNullOrEmpty(Label))
				return Label;
			return TaskIdent;
		}
		
	}
}
