/*
 * Pair of type and value strings, both set once in the constructor and exposed only through
 * read-only properties.
 */
using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Datova trida pro nastaveni typu validace
	/// </summary>
	public class InshopConfigItem
	{
		#region private vars

		private string _Type;
		private string _Value;

		#endregion

		#region constructors

		public InshopConfigItem(string inType, string inValue)
		{
			_Type=inType;
			_Value=inValue;
		}

		#endregion

		#region Public property

		public string Type
		{
			get{return _Type;}
		}

		public string Value
		{
			get{return _Value;}
		}

		#endregion


	}
}
