/*
 * Plain serializable records for an account and the rows that belong to it: VAT and address
 * details, contacts, bank and finance settings, delivery links, notes and named values of several
 * types. Each class derives from BaseAttributes and exposes one int field as its key through
 * GetPrimaryKey and SetPrimaryKey, so shared code can read and assign the key without knowing the
 * concrete class. AccountAttributes is keyed by IDAccount, the others by IDRow, and most of them
 * point back to the account through their own IDAccount field. Fields start at defaults such as
 * Int32.MinValue or DBEngine.CURRENCY_NULL_VALUE rather than zero.
 */
using System;
using Quaretix.InShop.Misc.Cache;

/// <summary>
/// BinaryFormatter only serializes types marked [Serializable], and ObjectAttributes.SaveToCache
/// uses it to write a node's BaseAttributes. Renaming or retyping a field changes that binary form,
/// so a stream cached before the change may no longer load into this class.
/// </summary>
[Serializable]
public class AccountAttributes : Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDAccount = Int32.MinValue;
    public byte Type = Byte.MinValue;
    /// <summary>
    /// Converting an empty string to string gives an empty string back, so Username starts empty,
    /// like Password.
    /// </summary>
    public string Username = ((string)Convert.ChangeType(string.Empty, typeof(string)));
    public string Password = string.Empty;
    public byte SubAccountInterval = Byte.MinValue;
    public byte SubAccountsCount = Byte.MinValue;
    public int FakturoidLateInvoicingAccountId = Int32.MinValue;

    public override int GetPrimaryKey()
    {
        return IDAccount;
    }

    public override void SetPrimaryKey(int Value)
    {
        IDAccount = Value;
    }
}

[Serializable]
public class AccountVATAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    public int IDAccount = Int32.MinValue;
    public int IDCountry = Int32.MinValue;
    public int IDShippingAccount = Int32.MinValue;
    /// <summary>
    /// CompanyType is the only field in this class with a nonzero default, 1, so a new record
    /// already carries that value.
    /// </summary>
    public short CompanyType = 1;
    public bool VATPayer = false;
    public bool EUTaxIDValid = false;
    public string TaxIdentifier = string.Empty;
    public string EUTaxIdentifier = string.Empty;
    public string Company = string.Empty;
    /// <summary>
    /// Every address field has a Delivery-prefixed twin, so one row holds two complete sets of name
    /// and address values.
    /// </summary>
    public string DeliveryCompany = string.Empty;
    public string Department = string.Empty;
    public string DeliveryDepartment = string.Empty;
    public string Title = string.Empty;
    public string DeliveryTitle = string.Empty;
    public string FirstName = string.Empty;
    public string DeliveryFirstName = string.Empty;
    public string LastName = string.Empty;
    public string DeliveryLastName = string.Empty;
    public string Street = string.Empty;
    public string DeliveryStreet = string.Empty;
    public string StreetNo = string.Empty;
    public string DeliveryStreetNo = string.Empty;
    public string City = string.Empty;
    public string DeliveryCity = string.Empty;
    public string ZIP = string.Empty;
    public string DeliveryZIP = string.Empty;
    public string State = string.Empty;
    public string DeliveryState = string.Empty;
    public bool PermanentVat = false;
    public string Reference = string.Empty;
    public string DeliveryReference = string.Empty;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }

    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}

[Serializable]
public class AccountContactsAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    public int IDAccount = Int32.MinValue; 
    public string Title = string.Empty;
    public string FirstName = string.Empty;
    public string LastName = string.Empty;
    public string Job = string.Empty;
    public string Phone = string.Empty;
    public string MobilePhone = string.Empty;
    public string Fax = string.Empty;
    public string Www = string.Empty; 
    public string Email = string.Empty; 
    public string ContactToShop = string.Empty;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }
    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}

[Serializable]
public class AccountFinanceInfoAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    public int IDAccount = Int32.MinValue;
    /// <summary>
    /// The bank fields come in two numbered sets, 1 and 2, so one row can hold two bank accounts.
    /// </summary>
    public string BankName1 = string.Empty;
    public string AccountNo1 = string.Empty;
    public string Identifier1 = string.Empty;
    public string IBAN1 = string.Empty;
    public string SWIFT1 = string.Empty;
    public string BankName2 = string.Empty;
    public string AccountNo2 = string.Empty;
    public string Identifier2 = string.Empty;
    public string IBAN2 = string.Empty;
    public string SWIFT2 = string.Empty;
    /// <summary>
    /// Amount fields default to DBEngine.CURRENCY_NULL_VALUE, not 0. To tell whether a value was
    /// changed from its default, compare it with that constant.
    /// </summary>
    public double MinimumOrderAmount = Quaretix.InShop.DatabaseLayer.DBEngine.CURRENCY_NULL_VALUE;
    public double UpperPriceLimit = Quaretix.InShop.DatabaseLayer.DBEngine.CURRENCY_NULL_VALUE;
    public bool PaymentWithOrder = false;
    public short DeliveryType = (short)0;
    public double Credit = Quaretix.InShop.DatabaseLayer.DBEngine.CURRENCY_NULL_VALUE;
    public double CreditLimit = Quaretix.InShop.DatabaseLayer.DBEngine.CURRENCY_NULL_VALUE;
    public int IDDiscount = Int32.MinValue;
    public short MaturityDays = Int16.MinValue;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }
    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}

[Serializable]
public class AccountDeliveryAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    /// <summary>
    /// This class has no IDAccount field. It joins the record keyed by IDAccountAddress with the
    /// one keyed by IDDelivery.
    /// </summary>
    public int IDAccountAddress = Int32.MinValue;
    public int IDDelivery = Int32.MinValue;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }

    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}

[Serializable]
public class AccountNoteAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    public int IDAccount = Int32.MinValue;
    public string Note = string.Empty;
    /// <summary>
    /// new DateTime() equals DateTime.MinValue, so a fresh note has that as its LastWriteTime.
    /// </summary>
    public DateTime LastWriteTime = new DateTime();
    public int IDUser = Int32.MinValue;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }
    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}

[Serializable]
public class AccountAttrsAnmsAttributes: Quaretix.InShop.MicroCore.BaseAttributes
{
    public int IDRow = Int32.MinValue;
    public short IDField = Int16.MinValue;
    public string Name = String.Empty;
    public Int32 IDAccount = Int32.MinValue;
    /// <summary>
    /// Four value fields of different types sit beside Type, each with its own default: empty,
    /// Int16.MinValue, DateTime.MinValue and CURRENCY_NULL_VALUE. IntegerValue is a short, so it
    /// holds only -32768 to 32767.
    /// </summary>
    public short Type = Int16.MinValue;
    public string StringValue = String.Empty;
    public short IntegerValue = Int16.MinValue;
    public DateTime DateValue = DateTime.MinValue;
    public Double NumericValue = Quaretix.InShop.DatabaseLayer.DBEngine.CURRENCY_NULL_VALUE;
    public int IDUserAperson = Int32.MinValue;

    public override void SetPrimaryKey(int Value)
    {
        IDRow = Value;
    }

    public override int GetPrimaryKey()
    {
        return IDRow;
    }
}
