using System.Reflection;

namespace Quaretix.InShop.BusinessLayer
{
	#region SubjectOptionalFieldAttributes

	/// <summary>
	/// Class for attributes of SubjectOptionalField
	/// </summary>
	public class SubjectOptionalFieldAttributes : InShop.MicroCore.BaseAttributes
	{
		/// <summary>
		/// Return primaryKey of object, this attributes are representing
		/// </summary>
		/// <returns>primaryKey of object</returns>
		public override int GetPrimaryKey()
		{
			// The key lives in IDRow, so the primary key and the IDRow property always read the
			// same field.
			return IDRow;
		}

		/// <summary>
		/// Set primaryKey of object, this attributes are representing
		/// </summary>
		/// <param name='Value'>primaryKey value</param>
		public override void SetPrimaryKey(int Value)
		{
			IDRow = Value;
		}

		// attributes of object SubjectOptionalField
		/// <summary>
		/// IDRow attribute, PRIMARY KEY
		/// </summary>
		public int IDRow = int.MinValue;
		
		/// <summary>
		/// Name attribute 
		/// </summary>
		public string Name = string.Empty;
		
		/// <summary>
		/// Value attribute 
		/// </summary>
		public string Value = string.Empty;
		
		/// <summary>
		/// IDSubject attribute 
		/// </summary>
		public int IDSubject = int.MinValue;
	}

	#endregion

	#region SubjectOptionalField 

	/// <summary>
	/// SubjectOptionalField object
	/// </summary>
	public class SubjectOptionalField : BaseBusinessObject
	{
		#region Attributes

#pragma warning disable 1591

		/// <summary>
		/// IDRow has no setter here; the key is only written through SetPrimaryKey on the
		/// attributes object.
		/// </summary>
		public int IDRow
		{
			get
			{
				// Every getter calls CheckAttributes with its own property name before reading the
				// field, so keep that string in step with the property name when renaming.
				CheckAttributes("IDRow");
				return _Attributes.IDRow;
			}
		}
		
		[ ExchangeAttrs(true)]	
		public string Name
		{
			get
			{
				CheckAttributes("Name");
				return _Attributes.Name;
			}
			// Name can only be changed from inside this assembly, while Value is publicly
			// settable.
			internal set
			{	
				// SetAttrribute receives the old and new value, and its result is stored back into
				// the attribute field.
				_Attributes.Name = SetAttrribute(_Attributes.Name, value);
			}
		}
		
		[ ExchangeAttrs(true)]	
		public string Value
		{
			get
			{
				CheckAttributes("Value");
				return _Attributes.Value;
			}
			set
			{	
				_Attributes.Value = SetAttrribute(_Attributes.Value, value);
			}
		}
		
		/// <summary>
		/// IDSubject is read-only and changes only through the Subject setter, which passes the
		/// field by ref.
		/// </summary>
		public int IDSubject
		{
			get
			{
				CheckAttributes("IDSubject");
				return _Attributes.IDSubject;
			}
		}
        
        /// <summary>
        /// Private Attributes for properties
        /// </summary>
        private SubjectOptionalFieldAttributes _Attributes = new SubjectOptionalFieldAttributes();
#pragma warning restore 1591

        private Subject _Subject = null;
		
        #endregion
	
		#region Constructors

		/// <summary>
		/// Constructor init attributes by PrimaryKey 
		/// </summary>
		/// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
		/// <param name="PrimaryKey">primary key of SubjectOptionalField to be set</param>
		public SubjectOptionalField(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}

		/// <summary>
		/// Contructor inits attributes by Data
		/// </summary>
		/// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
		/// <param name="Data">instance of object data</param>
		/// <param name="Property">property for object</param>
		public SubjectOptionalField(BusinessCore inBusinessCore, InShop.MicroCore.ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{
		}

        /// <summary>
        /// Builds an empty object for use inside this assembly, with all attributes at their
        /// defaults, e.g. IDRow = int.MinValue.
        /// </summary>
        internal SubjectOptionalField(BusinessCore inBusinessCore)
			: base(inBusinessCore)
		{
		}

        public SubjectOptionalField(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{
        }

        public SubjectOptionalField(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{
        }

		#endregion
		#region Properties

		[ ExchangeAttrs(true)]
		public Subject Subject
		{
            get
			{
                // The result of GetPropertyValue is written back to _Subject on every read, so the
                // cached object follows the current IDSubject.
                return _Subject = (InShop.BusinessLayer.Subject)GetPropertyValue("Subject", _Subject, IDSubject);

			}
			internal set
			{
                // A null Subject stores int.MinValue as the key, the same value the attributes use
                // as their unset default.
                _Subject = (InShop.BusinessLayer.Subject)SetProperty(_Subject, value, ref _Attributes.IDSubject, (value != null ? value.IDSubject : int.MinValue ));
			}
		}


		#endregion

        #region Module
		/// <summary>
		/// Return base attributes of object
		/// </summary>
		protected override InShop.MicroCore.BaseAttributes Attributes
		{
			get { return _Attributes; }
		}//BaseAttributes
		#endregion
	}

	#endregion
	
}
