using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;


namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	#region Data struktury


	/// <summary>
	/// Datová část Struktura loginu
	/// </summary>
	public class AccountAttributes : ISObjectBaseAttributes
	{
		/// <summary>
		/// The generic base uses IDAccount as this record's primary key.
		/// </summary>
		public override int GetPrimaryKey() { return IDAccount; }
		public override void SetPrimaryKey(int Value) { IDAccount = Value; }


		// Mapped to --> RIGHTS_HOLDERS
		public int												IDAccount			= DBConst.cnstInvalOrUnass;	//IDENTITY
		/// <summary>
		/// Text fields start empty, not null.
		/// </summary>
		public string											Username			= string.Empty;				//User Username
		public string											Password			= string.Empty;				//User Password
		/// <summary>
		/// DATETIME_NULL_VALUE marks "no date", here and in the other date fields.
		/// </summary>
		public DateTime											PasswordChanged		= DBEngine.DATETIME_NULL_VALUE;	//User Password changed
		public DateTime											PasswordValidTo		= DBEngine.DATETIME_NULL_VALUE;	//User Password valid to
		/// <summary>
		/// The count of invalid logins, starting at 0 for a new account.
		/// </summary>
		public int												LoginAttempts		= 0;						//User - invalid login attempts
		public bool												Disabled			= false;					//User - login forbidden
		public DateTime											LastAccess			= DBEngine.DATETIME_NULL_VALUE;	//Time date last access
		public string											Note				= string.Empty;				//User
		public bool												PublicDeliveryAddress = false;					//User
		public bool												SendNews			= false;					//User
		public bool												TaxPaperNeeded		= false;					//User
		/// <summary>
		/// The ID fields start as cnstInvalOrUnass until linked to existing rows.
		/// </summary>
		public int 												IDRightsHolder		= DBConst.cnstInvalOrUnass;	//exists in dbo.Rights_Holders
		public int 												IDPriceList			= DBConst.cnstInvalOrUnass;	//exists in dbo.Price_Lists
		public int 												IDSubject			= DBConst.cnstInvalOrUnass;
		public int 												IDRole				= DBConst.cnstInvalOrUnass;
		public int												IDParentAccount		= DBConst.cnstInvalOrUnass;	//dbo.Accounts
		public int 												IDLanguage			= DBConst.cnstInvalOrUnass;	//dbo.Languages
		public int												IDPaymentMethod		= DBConst.cnstInvalOrUnass;	//dbo.Payment_Methods
		public int 												IDDeliveryMethod	= DBConst.cnstInvalOrUnass;	//dbo.Delivery_Methods
		public int 												IDCurrency			= DBConst.cnstInvalOrUnass;	//dbo.Currencies
		public bool 											IsDealer			= false;					//dbo.Accounts (replacement of GGRights)
		/// <summary>
		/// The provider defaults to 0, not the unassigned constant.
		/// </summary>
		public int 												ProviderID			= 0;						//dbo.Accounts (Original ProviderID)
		public string 											ProviderName		= string.Empty;				//dbo.Accounts (Original ProviderName)
		public string 											InternalNote		= string.Empty;				//dbo.Accounts
		/// <summary>
		/// The registration date defaults to local time at the moment the object is constructed,
		/// not when it is stored.
		/// </summary>
		public DateTime											RegistrationDate	= DateTime.Now;				//dbo.Accounts
		/// <summary>
		/// The double fields default to the unassigned constant converted to double, so an unset
		/// value is not 0.
		/// </summary>
		public double											RateForPointsGain	= DBConst.cnstInvalOrUnass;	//dbo.Accounts
		public string											RegistrationDomain	= string.Empty;				//dbo.Accounts
		public string 											RegistrationIPAddress	= string.Empty;			//dbo.Accounts
		/// <summary>
		/// A short flag rather than bool, with 0 as the default.
		/// </summary>
		public short 											PointsAccountDisabled	= 0;					//dbo.Accounts
		public string											Text1				= string.Empty;				  //user defined
		public string											Text2				= string.Empty;				  //user defined
		public string											Text3				= string.Empty;				  //user defined
		public string											Text4				= string.Empty;				  //user defined
		public string											Text5				= string.Empty;				  //user defined
		/// <summary>
		/// The user-defined numbers also default to the unassigned constant.
		/// </summary>
		public double											Number1				= DBConst.cnstInvalOrUnass;	  //user defined
		public double											Number2				= DBConst.cnstInvalOrUnass;	  //user defined
		public double											Number3				= DBConst.cnstInvalOrUnass;	  //user defined
		public System.DateTime									Date1				= DBEngine.DATETIME_NULL_VALUE;	  //user defined
		public System.DateTime									Date2				= DBEngine.DATETIME_NULL_VALUE;	  //user defined
		public System.DateTime									Date3				= DBEngine.DATETIME_NULL_VALUE;	  //user defined
		public bool												Sign1				= false;					//user defined
		public bool												Sign2				= false;					//user defined
		public bool												Sign3				= false;					//user defined

	}


	/// <summary>
	/// Obecná datová struktura účtu
	/// </summary>
	public class AccountData : GenRightsHolderData
	{


		/// <summary>
		/// Atributy účtu
		/// </summary>
		public AccountAttributes								Account;


		/// <summary>
		/// Konstruktor.
		/// </summary>
		public AccountData()
		{
			// Leaves Account, ISObjectData and RightsHolderData null. Callers must fill them
			// before use.
			return;
		}


		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="AsEmpty">true- datová struktura se inicializuje na počáteční hodnoty; false- struktura není zkonstruována!</param>
		public AccountData(bool AsEmpty)
		{
			// With false, all three parts stay null, just as with the parameterless constructor.
			if (AsEmpty)
			{
				// With true, all three parts are created empty, so the object can be filled and
				// stored directly.
				Account = new AccountAttributes();
                ISObjectData = new Quaretix.InShop.MicroCore.Bases.ISObjectData(true);
				RightsHolderData = new RightsHolderData(true);
			}
		}


	}


	#endregion


}
