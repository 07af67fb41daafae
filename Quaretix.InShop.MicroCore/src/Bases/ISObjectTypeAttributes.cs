/*
 * Holds one IS object type: its key IDISObjectType, which SetPrimaryKey and GetPrimaryKey expose,
 * a set of per-operation enabled flags, a description and config names.
 */
namespace Quaretix.InShop.MicroCore.Bases
{
	public class ISObjectTypeAttributes: BaseAttributes
	{
		#region Members

		public int IDISObjectType = int.MinValue;

		/// <summary>
		/// EXECUTE is the only flag that starts disabled.
		/// </summary>
		public bool EXECUTEEnabled = false;
		public bool ACCESSEnabled = true;
		public bool READEnabled = true;
		public bool CHANGEEnabled = true;
		public bool CHANGERIGHTSEnabled = true;
		public bool WRITEEnabled = true;
		public bool DELETEEnabled = true;

		public string Description = string.Empty;
		public string ConfigName = string.Empty;
		public string ConfigCollection = string.Empty;
		#endregion

		public override void SetPrimaryKey(int Value)
		{
			IDISObjectType = Value;
		}

		public override int GetPrimaryKey()
		{
			return IDISObjectType;
		}
	}
}
