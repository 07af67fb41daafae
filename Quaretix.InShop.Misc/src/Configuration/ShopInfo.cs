using System;

namespace Quaretix.InShop.Misc.Configuration
{
	/// <summary>
	/// Informace o pripojeni k webu obchodu daneho skladu (sekce Shop.Connection.N).
	/// </summary>
	[Serializable]
	public class ShopInfo
	{
		private int warehouseIndex;
		private string domain = String.Empty;
		private string ftpAddress = String.Empty;
		private string ftpUser = String.Empty;
		private string ftpPassword = String.Empty;
		private string exchangeUser = String.Empty;
		private string exchangePassword = String.Empty;

		/// <summary>
		/// Sklad bez nastaveneho pripojeni k webu.
		/// </summary>
		public ShopInfo(int warehouseIndex)
		{
			this.warehouseIndex = warehouseIndex;
		}

		/// <param name="warehouseIndex">Index skladu N</param>
		/// <param name="domain">WWWAddress</param>
		/// <param name="ftpAddress">FtpAddress</param>
		/// <param name="ftpUser">FtpUser</param>
		/// <param name="ftpPassword">FtpPassword</param>
		/// <param name="exchangeUser">ServerUser - uzivatel pro komunikaci se serverem obchodu</param>
		/// <param name="exchangePassword">ServerPassword</param>
		public ShopInfo(int warehouseIndex, string domain, string ftpAddress, string ftpUser, string ftpPassword,
			string exchangeUser, string exchangePassword)
		{
			this.warehouseIndex = warehouseIndex;
			this.domain = domain;
			this.ftpAddress = ftpAddress;
			this.ftpUser = ftpUser;
			this.ftpPassword = ftpPassword;
			this.exchangeUser = exchangeUser;
			this.exchangePassword = exchangePassword;
		}

		public int WarehouseIndex
		{
			get { return warehouseIndex; }
		}

		public string Domain
		{
			get { return domain; }
		}

		public string ExchangeUser
		{
			get { return exchangeUser; }
		}

		public string ExchangePassword
		{
			get { return exchangePassword; }
		}
	}
}
