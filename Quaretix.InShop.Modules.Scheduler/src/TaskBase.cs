/*
 * Defines the shared task row. TaskBaseAttributes holds a task identifier plus generic slots:
 * three strings, three integers and Universal. TaskBase exposes those slots as persisted
 * properties through the base business object. Every getter calls CheckAttributes with its
 * property name before returning the stored value, and every setter passes through SetAttrribute.
 * The copy constructor and CopyTo duplicate one task's settings into another object without taking
 * its key.
 */
using System;

using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
	public class TaskBaseAttributes: BaseAttributes
	{
		/// <summary>
		/// Primary key returned by GetPrimaryKey; INT_NULL_VALUE means the row has no key yet.
		/// </summary>
		public int IDTaskBase = DBEngine.INT_NULL_VALUE;
		public string TaskIdent = string.Empty;
		public string Str1 = string.Empty;
		public string Str2 = string.Empty;
		public string Str3 = string.Empty;
		public int Num1 = DBEngine.INT_NULL_VALUE;
		public int Num2 = DBEngine.INT_NULL_VALUE;
		public int Num3 = DBEngine.INT_NULL_VALUE;
		public string Universal = string.Empty;
				
		public override int GetPrimaryKey()
		{
			return IDTaskBase;
		}
		
		public override void SetPrimaryKey(int Value)
		{
			IDTaskBase = Value;
		}
		
	}

	/// <summary>
	/// This module is a general core for scheduled tasks. All tasks are derived from here. The main idea is to have everything in one place.
	/// General attributes are made available on every variety.
	/// This in fact is a general business object for scheduled tasks
	/// </summary>
	public class TaskBase: BaseBusinessObject
	{

		/// <summary>
		/// Same instance the Attributes override hands to the base class, so the typed properties
		/// and the base share one store.
		/// </summary>
		private TaskBaseAttributes _Attributes = new TaskBaseAttributes();
		
		protected override BaseAttributes Attributes
		{
			get { return _Attributes ; }
		}
		protected override void CreateAttributes()
		{
			if(_Attributes == null)	_Attributes = new TaskBaseAttributes();
		}

		public TaskBase(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
		{
		}
		
		public TaskBase(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
		{
		}

		/// <summary>
		/// The base ctor, both _Attributes and _BusinessCore are valid when ctor is called
		/// </summary>
		/// <param name="inBusinessCore"></param>
		public TaskBase(BusinessCore inBusinessCore) : base(inBusinessCore)
		{
		}
		
		/// <summary>
		/// Creates an unsaved object on the source's BusinessCore and fills it through CopyTo.
		/// </summary>
		public TaskBase(TaskBase source) : base(source._BusinessCore)
		{
			source.CopyTo(this);	
		}
		
		/// <summary>
		/// Copies TaskIdent, Str1 to Str3 and Num1 to Num3 through the property setters; IDTaskBase
		/// is not copied, so the target keeps its own key.
		/// </summary>
		public void CopyTo(TaskBase target)
		{
			target.TaskIdent = TaskIdent;
			target.Str1 = Str1;
			target.Str2 = Str2;
			target.Str3 = Str3;
			target.Num1 = Num1;
			target.Num2 = Num2;
			target.Num3 = Num3;
		}
		
		#region Attributes

		public int IDTaskBase
		{
			get
			{
				CheckAttributes("IDTaskBase");
				return _Attributes.IDTaskBase;
			}
			set
			{
				_Attributes.IDTaskBase = SetAttrribute(_Attributes.IDTaskBase, value);
			}
		}

		public int Num1
		{
			get
			{
				CheckAttributes("Num1");
				return _Attributes.Num1;
			}
			set
			{
				CheckAttributes();
				_Attributes.Num1 = SetAttrribute(_Attributes.Num1, value);
			}
		}

		public int Num2
		{
			get
			{
				CheckAttributes("Num2");
				return _Attributes.Num2;
			}
			set
			{
				_Attributes.Num2 = SetAttrribute(_Attributes.Num2, value);
			}
		}

		public int Num3
		{
			get
			{
				CheckAttributes("Num3");
				return _Attributes.Num3;
			}
			set
			{
				_Attributes.Num3 = SetAttrribute(_Attributes.Num3, value);
			}
		}

		public string TaskIdent
		{
			get
			{
				CheckAttributes("TaskIdent");
				return _Attributes.TaskIdent;
			}
			set
			{
				_Attributes.TaskIdent = SetAttrribute(_Attributes.TaskIdent, value);
			}
		}

		public string Str1
		{
			get
			{
				CheckAttributes("Str1");
				return _Attributes.Str1;
			}
			set
			{
				_Attributes.Str1 = SetAttrribute(_Attributes.Str1, value);
			}
		}

		public string Str2
		{
			get
			{
				CheckAttributes("Str2");
				return _Attributes.Str2;
			}
			set
			{
				_Attributes.Str2 = SetAttrribute(_Attributes.Str2, value);
			}
		}

		public string Str3
		{
			get
			{
				CheckAttributes("Str3");
				return _Attributes.Str3;
			}
			set
			{
				_Attributes.Str3 = SetAttrribute(_Attributes.Str3, value);
			}
		}
		public string Universal
		{
			get
			{
				CheckAttributes("Universal");
				return _Attributes.Universal;
			}
			set
			{
				_Attributes.Universal = SetAttrribute(_Attributes.Universal, value);
			}
		}


		#endregion Attributes

	}
}
