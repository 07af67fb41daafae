/*
 * Holds the stored fields of one discussion item as public fields, with IDDiscItem as the primary
 * key read and written by the two overrides. Integer fields start at int.MinValue, strings start
 * empty and flags start false. A field that was never set therefore holds a marker rather than
 * zero.
 */
using System;

using Quaretix.InShop;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	internal class DiscussionsAttributes: BaseAttributes
	{
		public int IDDiscItem = int.MinValue;
		/// <summary>
		/// AdminDiscussionsCollection.RootItem filters on this column being 0.
		/// </summary>
		public int IDParentItem = int.MinValue;
		public int IDForum = int.MinValue;
		public int IDAccount = int.MinValue;
		public int IDISObject = int.MinValue;
		public int IDISObjectType = int.MinValue;

		public string Author = String.Empty;
		public string Email = String.Empty;
		public string IPAddress = String.Empty;
		public string Subject = String.Empty;
		public string Content = String.Empty;
		public int NodeLevel = int.MinValue;
		public int CntChildren = int.MinValue;
		public bool Hidden = false;
		public bool Forbidden = false;
		/// <summary>
		/// Defaults to DBEngine.DATETIME_NULL_VALUE rather than to DateTime.MinValue.
		/// </summary>
		public DateTime Added = Quaretix.InShop.DatabaseLayer.DBEngine.DATETIME_NULL_VALUE;

		public bool Atr1 = false;
		public bool Atr2 = false;
		public bool Atr3 = false;
		public int Atr4 = int.MinValue;
		public int Atr5 = int.MinValue;
		public int Atr6 = int.MinValue;
		public String Atr7 = String.Empty;
		public String Atr8 = String.Empty;
		public String Atr9 = String.Empty;

		public int BltVoice = int.MinValue;
		public int BltSuma = int.MinValue;
		/// <summary>
		/// SendReply is a short starting at 0, unlike the int fields that start at int.MinValue.
		/// </summary>
		public short SendReply = 0;

		public String WWW = String.Empty;

		public override int GetPrimaryKey()
		{
			return IDDiscItem;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDDiscItem = Value;
		}
	}
}
