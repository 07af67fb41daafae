/*
 * Declares the shared enums and small structs that the modules exchange: check outcomes, procedure
 * kinds, rights-holder and right types, language-dependent data, logged requests, result codes and
 * function identifiers.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore
{
    /// <summary>
    /// Values are explicit. Request methods hold a check result as a short and compare it with
    /// (short)EnumCheckResult.OK, so renumbering changes which outcome lets an action run.
    /// </summary>
    public enum EnumCheckResult
	{
        Failed = 0,
		OK = 1,
		HigherLevelCheckRequired = 2,
		RightsNotConfirmed = 3,
		Unknown = 4
	}


    /// <summary>
    /// Members take implicit values from 0 in declaration order, so READBYPRIMARYKEY is 0 and
    /// READIDS is 8; inserting a member shifts every later one.
    /// </summary>
    public enum EnumProcedureTypes
    {
		READBYPRIMARYKEY, //IDobject
		READBYEXTERNALID,
		INSERT, 
		UPDATE,
        DELETE,
		READBYPRIMARYKEY_LANGTEXTS,  //IDobject AND by languages of catalog
        READBYFOREIGNKEYS,
		READEXTERNALIDS,
		READIDS
    }

    /// <summary>
    /// Numbering starts at 1 here and in EnumRightType, so a default value of 0 equals no member.
    /// </summary>
    public enum EnumRightHolderType
    {
        ACCOUNT = 1,
        GROUP = 2,
        ROLE = 3,
    }
}
namespace Quaretix.InShop.MicroCore
{
    public enum EnumRightType
    {
        ACCESS = 1, 
		WRITE = 2,
        CHANGE = 3,
		DELETE = 4,
        EXECUTE = 5
    }
}
namespace Quaretix.InShop.MicroCore
{
    public struct LangDependantData
    {
        public LanguageDependantAttributes LanguageDependant;
    }
}
namespace Quaretix.InShop.MicroCore
{
    /// <summary>
    /// One logged request with its type, time, parameter text and account. AccountRequestsModule
    /// builds these and passes them on for storage.
    /// </summary>
    public struct LoggedRequest
    {
        public Int32 IDLoggedRequest;
        public Int16 RequestType;
        public DateTime LoggedOn;
        public String Params;
        public Int32 IDAccount;
	}
    /// <summary>
    /// Only INITIALIZED is numbered explicitly, so the rest count up from it: SQL_QUERY_ERROR is 1,
    /// ACCOUNTNOTFOUND 2, INVALIDPASSWORD 3, FINISHED 4, up to FAILED at 24. Modules return these
    /// cast to int, so reordering or inserting members changes the numbers callers compare against.
    /// </summary>
    public enum RESULT_STATE
	{
		INITIALIZED = 0,
		SQL_QUERY_ERROR,
		ACCOUNTNOTFOUND,
		INVALIDPASSWORD,
		FINISHED,
		DISABLEDACCOUNT,
		NOTRIGHTS,
		ACCOUNTALREADYEXIST,
		IGNORED,
		DBITEMNOTEXISTS,
		NOTIMPLEMENT,
        PRIMARYKEYUNASSIGNED,
		SQL_MISSINGATTRIBUTE,
		CONFIG_PROCEDURENOTEXIST,
		DUPLICATEDOBJECT,
        OLDVERSION,
        PAGEIDENTNOTFOUND,
        IMAGEIDENTNOTFOUND,
        USERTEXTIDENTNOTFOUND,
        DUPLICATEDEXTERNALID,
        TAGNOTFOUND,
        TEMPLATEUSAGETYPENOTFOUND,
        PROFILENOTFOUND,
        PRODUCTNOTFOUND,
        FAILED
    }
    /// <summary>
    /// Values are explicit and no member has 12, so the numbers run from 0 to 11 and then from 13
    /// to 19.
    /// </summary>
    public enum FunctionEnum
	{
		UNASSIGNED = 0,
		READ_ACCOUNT = 1,
		CREATE_ACCOUNT = 2,
		CREATE_NEST = 3,
		READ_OWNACCOUNT = 4,
		UPDATE_OWNACCOUNT = 5,
		UPDATE_ACCOUNT = 6,
		DELETE_ACCOUNT = 7,
		CREATE_SUBACCCOUNT = 8,
		READ_SUBACCOUNT = 9,
		CREATE_SUBJECT = 10,
		CREATE_FUNCTION = 11,
		CREATE_LANGUAGE = 13,
		CREATE_FIRM = 14,
		READ_FIRM = 15,
		READ_SUBJECT = 16,
		UPDATE_FIRM = 17,
		UPDATE_SUBJECT = 18,
		CHANGEACCOUNTROLE = 19
    }
    public enum USES
    {
        BuyingPriceForCalc = 1

    }
}
