namespace Quaretix.InShop.MicroCore.Bases
{
	/// <summary>
	/// Data container for different kind of objects.
	/// </summary>
	public class ISObjectData : BaseData
	{
		/// <summary>
		/// Basic informations about a catalogue object.
		/// </summary>
		public ISObjectAttributes ISObject = null;

		public ISObjectData()
			: base()
		{
		}

		/// <summary>
		/// Only the empty form creates the attributes; otherwise ISObject stays null.
		/// </summary>
		public ISObjectData(bool AsEmpty)
			: base()
		{
			if (AsEmpty)
			{
				ISObject = new ISObjectAttributes();
			}
		}
	}
}
