/*
 * Defines the attribute record for a ballot definition and a typed collection of ballot
 * definitions. The record's primary key is IDBallotDefinition, read and written through the two
 * overrides. The collection's indexer casts each stored object to BallotDef.
 */
using System;
using System.Data.SqlClient;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	internal class BallotDefAttributes: ISObjectBaseAttributes
	{
		/// <summary>
		/// Numeric fields start at int.MinValue and AverageMask at NaN, so a field never loaded or
		/// assigned holds that marker rather than zero.
		/// </summary>
		public int IDBallotDefinition = int.MinValue;
		public int BallotType = int.MinValue;
		public int BallotTypeAuxiliary = int.MinValue;
		public string BallotName = String.Empty;
		public int BallotLevels = int.MinValue;
		public int VoiceExpires = int.MinValue;
		public bool AllowCheckSource = false;
		public int BallotPeriodMinutes = int.MinValue;
		public double AverageMask = double.NaN;

		public override int GetPrimaryKey()
		{
			return IDBallotDefinition;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDBallotDefinition = Value;
		}
	}

	public class BallotDefCollection : BasicCollection
	{
		public BallotDefCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName)
		{
		}
		public BallotDefCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
		}
		/// <summary>
		/// Hides the base indexer to return BallotDef; an object of any other type at that index
		/// makes the cast throw InvalidCastException.
		/// </summary>
		public new BallotDef this[int index]
		{
			get { 	return (BallotDef)GetObject(index); }
		}
	}
}
