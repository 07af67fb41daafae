/*
 * Holds one option of an attribute column as a persisted business object. An option has a link to
 * its column through IDAttributeColumn, a Position, a Value with a matching InShopValue, and a
 * Description. Each property reads and writes a field of a private AttributeColumnOptionAttributes
 * holder, which the base class reaches through the Attributes override. Getters call
 * CheckAttributes with the field name before reading, and setters store whatever SetAttrribute
 * returns for the old and new value.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
	public class AttributeColumnOption: BaseBusinessObject
	{
		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes()
		{
			// A new holder is created only when the field is null, so a holder that already
			// carries values is kept.
			if (_Attributes == null) _Attributes = new AttributeColumnOptionAttributes();
		}

		#region "-- public - attributes zapisujici se do databaze ---------------------------------------------"
		public int IDAttributeColumn
		{
			get
			{
				CheckAttributes("IDAttributeColumn");
				return _Attributes.IDAttributeColumn;
			}
			set { _Attributes.IDAttributeColumn = SetAttrribute(_Attributes.IDAttributeColumn, value); }
		}

		public Int32 Position
		{
			get
			{
				CheckAttributes("Position");
				return _Attributes.Position;
			}
			set { _Attributes.Position = SetAttrribute(_Attributes.Position, value); }
		}

		public string Value
		{
			get
			{
				CheckAttributes("Value");
				return _Attributes.Value;
			}
			set { _Attributes.Value = SetAttrribute(_Attributes.Value, value); }
		}

		public string InShopValue
		{
			get
			{
				CheckAttributes("InShopValue");
				return _Attributes.InShopValue;
			}
			set { _Attributes.InShopValue = SetAttrribute(_Attributes.InShopValue, value); }
		}

		public string Description
		{
			get
			{
				CheckAttributes("Description");
				return _Attributes.Description;
			}
			set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
		}
		#endregion

		private AttributeColumnOptionAttributes _Attributes = new AttributeColumnOptionAttributes();

		/// <summary>
		/// The three constructors pass straight to the base: an empty object, one given a primary
		/// key, or one filled from ObjectData under the given property name.
		/// </summary>
		public AttributeColumnOption(BusinessCore inBusinessCore) : base(inBusinessCore) { }
		public AttributeColumnOption(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
		public AttributeColumnOption(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

	}
}
