/*
 * Checks whether a token is a BIND operator and compares the priority of two such operators by
 * where they sit in one fixed list, with later entries ranking higher. All three comparison
 * methods share one index lookup, which throws when either operator is not in the list.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	public class BINDOperatorProvider
	{
		/// <summary>
		/// This order is the priority order: "AND" at index 0 ranks lowest and ")" at index 7
		/// highest, so moving an entry changes every comparison that uses it.
		/// </summary>
		private	static string[] _BINDOperatorsList=new string[]{ "AND", "OR", "NOT","XOR","XAND", "NAND", "(" , ")"};

		public static bool IsBINDOperator(string strToken)
		{
			// The token is trimmed before the lookup, but the match is exact and case-sensitive,
			// so "and" is not found.
			return ( Array.IndexOf(_BINDOperatorsList, strToken.Trim()) != -1 );
		}
		//----------------
		// Lower
		public static bool IsLowerPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			GetCurrentAndPreviousIndex( _BINDOperatorsList, currOp, prevOp, out currIdx , out prevIdx );

			if(currIdx<prevIdx)
			{ 
				return true;
			} 

			return false;
		}
		//----------------
		// Higher
		public static bool IsHigherPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			GetCurrentAndPreviousIndex(_BINDOperatorsList, currOp, prevOp, out currIdx, out prevIdx );

			if(currIdx>prevIdx){ 
				return true;
			} 

			return false;
		}
		//----------------
		// Equal
		public static bool IsEqualPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			GetCurrentAndPreviousIndex(_BINDOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

			if(currIdx==prevIdx){ 
				return true;
			} 

			return false;
		}
		//----
		private static void GetCurrentAndPreviousIndex(string[] _BINDOperatorsList, string currOp, string prevOp, out int currIdx, out int prevIdx )
		{
			currIdx=-1;
			prevIdx=-1;
			for(int i=0; i<_BINDOperatorsList.Length; i++)
			{
				// If currOp equals prevOp, both indexes are set in the same pass: "OR" against
				// "OR" gives 1 and 1, so only IsEqualPriority returns true.
				if(_BINDOperatorsList[i]==currOp){
					currIdx=i;
				}
				if(_BINDOperatorsList[i]==prevOp){
					prevIdx=i;
				}
				if(prevIdx!=-1 && currIdx!=-1){
					break;
				}
			}
			if(currIdx==-1){
				throw new Exception("Unknown operator - "+currOp);
			}
			if(prevIdx==-1){
				throw new Exception("Unknown operator - "+prevOp);
			}
		}

	}
}
