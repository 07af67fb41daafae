/*
 * Describes one action parameter: its name, its description, whether it is required, and a default
 * value. The DefaultValue setter limits defaults to string, Int16, Int32, Int64, Boolean, Single,
 * Double or DateTime and throws EInShopModuleWrongParamTypeException otherwise. The four-argument
 * constructor writes the field directly and skips that check.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of parameters oof actions.
	/// </summary>
	public class InShopModuleActionInfoParam : IInShopModuleActionInfoParam
	{
		private string paramName;
		private string paramDescription;
		private object defaultValue;
		/// <summary>
		/// A plain flag with no link to DefaultValue, so a required parameter may still carry a
		/// default.
		/// </summary>
		private bool required;

		/// <summary>
		/// Default constructor
		/// </summary>
		public InShopModuleActionInfoParam()
		{ }
		/// <summary>
		/// Overriden constructor
		/// </summary>
		public InShopModuleActionInfoParam(String paramName, String paramDescription, Object defaultValue, bool required)
		{
			this.paramName = paramName;
			this.paramDescription = paramDescription;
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
		public object DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				//allow only string, numeric, bool and date param
				Type type = value.GetType();
				// Each test compares the exact runtime type, so a boxed Int32 such as 5 passes
				// while a byte or decimal fails even though it could be converted. A null value
				// throws NullReferenceException at GetType before this test is reached.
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
