/*
 * Describes one tag parameter with a name, a description, a required flag and a default value,
 * through IInShopModuleTagInfoParam. Setting DefaultValue accepts only a value whose runtime type
 * is exactly string, Int16, Int32, Int64, Boolean, Single, Double or DateTime, and throws
 * EInShopModuleWrongParamTypeException for anything else. The four-argument constructor assigns
 * the field without that check.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of parameters ot tags.
	/// </summary>
	public class InShopModuleTagInfoParam : IInShopModuleTagInfoParam
	{
		private string paramName;
		private string paramDescription;
		private object defaultValue;
		private bool required;

		/// <summary>
		/// Default constructor
		/// </summary>
		public InShopModuleTagInfoParam()
		{ }
		/// <summary>
		/// Overriden constructor
		/// </summary>
		public InShopModuleTagInfoParam(String paramName, String paramDescription, Object defaultValue, bool required)
		{
			this.paramName = paramName;
			this.paramDescription = paramDescription;
			// Bypasses the type check in the setter, so any object, including null, can become the
			// default here.
			this.defaultValue = defaultValue;
			this.required = required;
		}

		#region getters and setters

		public string ParamName
		{
			get
			{
				return paramName;
			}
			set
			{
				paramName = value;
			}
		}
		public string ParamDescription
		{
			get
			{
				return paramDescription;
			}
			set
			{
				paramDescription = value;
			}
		}
		public Object DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				//allow only string, numeric, bool and date param
				Type type = value.GetType();
				// For example a boxed 3.5 (Double) is stored, while 3.5m (Decimal) or a byte
				// throws. Null fails earlier, because calling GetType on it throws
				// NullReferenceException.
				if (type == System.Type.GetType("System.String") ||
					type == System.Type.GetType("System.Int16") ||
					type == System.Type.GetType("System.Int32") ||
					type == System.Type.GetType("System.Int64") ||
					type == System.Type.GetType("System.Boolean") ||
					type == System.Type.GetType("System.Single") ||
					type == System.Type.GetType("System.Double") ||
					type == System.Type.GetType("System.DateTime")
					)
					{
						this.defaultValue = value;
					}
				else throw new EInShopModuleWrongParamTypeException();
			}
		}
		public bool Required
		{
			get
			{
				return required;
			}
			set
			{
				required = value;
			}
		}
		#endregion getters and setters
	}
}
