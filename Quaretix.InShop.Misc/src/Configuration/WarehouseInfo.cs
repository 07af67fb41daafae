using System;

namespace Quaretix.InShop.Misc.Configuration
{
	/// <summary>
	/// Informace o pripojeni k databazi skladu (sekce Shop.DatabaseLayer.ConnectionString.N).
	/// Posila se i pres remoting (planovac), proto je serializovatelna a porovnava se hodnotou.
	/// </summary>
	[Serializable]
	public class WarehouseInfo
	{
		private int warehouseIndex;
		private string dbServerName;
		private string dbName;
		private string shopName;

		/// <param name="warehouseIndex">Index skladu N (Shop.DatabaseLayer.ConnectionString.N)</param>
		/// <param name="dbServerName">SQL server</param>
		/// <param name="dbName">Databaze</param>
		/// <param name="shopName">Nazev obchodu</param>
		public WarehouseInfo(int warehouseIndex, string dbServerName, string dbName, string shopName)
		{
			this.warehouseIndex = warehouseIndex;
			this.dbServerName = dbServerName;
			this.dbName = dbName;
			this.shopName = shopName;
		}

		public int WarehouseIndex
		{
			get { return warehouseIndex; }
		}

		public string DBServerName
		{
			get { return dbServerName; }
		}

		public string DBName
		{
			get { return dbName; }
		}

		public string ShopName
		{
			get { return shopName; }
		}

		/// <summary>
		/// Stejny sklad: stejny index, server a databaze (jmena serveru a databaze bez ohledu na velikost pismen).
		/// </summary>
		public override bool Equals(object obj)
		{
			WarehouseInfo other = obj as WarehouseInfo;
			if (other == null)
				return false;

			return warehouseIndex == other.warehouseIndex
				&& String.Equals(dbServerName, other.dbServerName, StringComparison.OrdinalIgnoreCase)
				&& String.Equals(dbName, other.dbName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return warehouseIndex ^ (dbName == null ? 0 : dbName.ToUpperInvariant().GetHashCode());
		}
	}
}
