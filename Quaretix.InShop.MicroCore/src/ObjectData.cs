/*
 * Holds a list of mapped objects with the table list and column map that describe their mapping.
 * FindTable resolves a property name to a table and caches the default one. The string helpers
 * join table properties or column keys into text such as "a,b,".
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.MicroCore
{
	public class ObjectData : System.Collections.ArrayList
	{
		public ObjectData() : this (0)
		{
		}

		public MappedTableList Tables = new MappedTableList();
		public System.Collections.Hashtable ColumnMapping = new System.Collections.Hashtable();

		// == IDLanguage
		// = -1: nepouzita
		// =  0: all
		public int IDLanguage = -1;

		// Jsou na nocry mapovane jen zakladni udaje (tabulka ISObject, IDFirm a IDContactAddress).
		public bool OnlyShortData = false;

		public ObjectData(int Capacity) : base(Capacity)
		{

		}

		public MappedTable FindTable(string Property)
		{
			bool TryThisTable = false;
			// An empty name or "this" selects the default table. A cached ThisTable returns at
			// once; otherwise the lookup result below is cached, even when it is null.
			if ((Property == string.Empty) || (Property == "this"))
			{
				if (this.Tables.ThisTable != null)
					return this.Tables.ThisTable;
				TryThisTable = true;
			}
			string propLow = Property.ToLower();
			MappedTable T = Tables.get(propLow);
			if (TryThisTable)
				this.Tables.ThisTable = T;
			return T;
		}


		public string TablesToStr()
		{
			string Result = string.Empty;
			for (int i = 0; i < Tables.Count; i++)
				Result += Tables[i].Property + ",";
			return Result;
		}

		public string ColumnsToStr()
		{
			string Result = string.Empty;
			foreach (object o in ColumnMapping.Keys)
				Result = Result + o.ToString() + ",";
			return Result;
		}

		public string FindPropertyByPrefix(string Prefix)
		{
			for (int i = 0; i < Tables.Count; i++)
			{
				// Prefixes match case-insensitively by comparing lowercase forms. The first match
				// wins, and an empty string means no table matched.
				if (Tables[i].Prefix.ToLower().CompareTo(Prefix.ToLower()) == 0)
					return Tables[i].Property;
			}
			return string.Empty;
		}
	}
}
