/*
 * Holds one product property as a serializable attribute object keyed by IDProperty, covering its
 * unit, choice flags, date and number ranges with steps, defaults and parametric search settings.
 */
using System;
using Quaretix.InShop.DatabaseLayer;


using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	[Serializable]
	public class PropertyAttributes: ISObjectBaseAttributes
	{
		public int IDProperty = Int32.MinValue;
		public string Unit = String.Empty;
		public bool MustChoose = true;
		public bool AllowOwnTextValue = false;
		public bool WriteToOrder = false;
		public int IDLanguageDependant = Int32.MinValue;
		/// <summary>
		/// Like the numeric fields set to Int32.MinValue, the dates start at
		/// DBEngine.DATETIME_NULL_VALUE; MustChoose is the only flag that starts true.
		/// </summary>
		public DateTime DateFrom = DBEngine.DATETIME_NULL_VALUE;
		public DateTime DateTo = DBEngine.DATETIME_NULL_VALUE;
		public double DateStep = Int32.MinValue;
		public double NumberFrom = Int32.MinValue;
		public double NumberTo = Int32.MinValue;
		public double NumberStep = Int32.MinValue;
		public DateTime DefaultDate = DBEngine.DATETIME_NULL_VALUE;
		public double DefaultNumber = Int32.MinValue;
		public int IDDefaultPropertyTextValue = Int32.MinValue;
		public bool DefaultBool = false;
		public short Type = 0;

		public bool ParamSearchDisabled = false; 
		public short ParamSearchControlType = 0; 

		/// <summary>
		/// GetPrimaryKey and SetPrimaryKey read and write IDProperty.
		/// </summary>
		public override int GetPrimaryKey() {
			return IDProperty;
		}

		public override void SetPrimaryKey(int Value) {
			IDProperty = Value;
		}
	}
}
