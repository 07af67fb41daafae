/*
	installdb.sql - creates the shop database: the database itself, its tables and the accounts that
	can log in. CommandExecutor (Wizard, WarehouseHelper) runs it batch by batch (GO) on one
	connection and replaces these markers first (values of the Wizard in installdb.sql.rep):
		<DBNAME>        name of the new database
		<USERLOGIN>     login of the shop administrator (quotes doubled)
		<USERPASSWORD>  his password as MicroCoreModule.CreateHash gives it (Base64 of MD5 of UTF-16)
	The stored procedures come with objectsdb.sql, the start data with the spInstall* procedures
	and spInsertBasicAppData, all run by InshopInstaller.RunInstall on the first start (the database
	has no version row until then, CheckVersion reports it as clean).
*/
CREATE DATABASE [<DBNAME>]
GO
USE [<DBNAME>]
GO

/* version of the database objects, read by InshopInstaller.GetDBVersion by column order */
CREATE TABLE [dbo].[APP_Version] (
	[strKey] nvarchar(20) NOT NULL PRIMARY KEY,
	[intMajorVersion] int NULL,
	[intMinorVersion] int NULL,
	[intSubVersion] int NULL,
	[bitDataSucces] bit NOT NULL DEFAULT 0
)
GO

/* business objects (columns as businessobject_cfg.xml maps them) */
CREATE TABLE [dbo].[ISObject] (
	[intIDISObject] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObjectType] int NULL,
	[strTextID] nvarchar(20) NULL,
	[intIDNest] int NULL,
	[intIDAccount] int NULL,
	[datCreatedOn] datetime NULL,
	[datChangedOn] datetime NULL,
	[intChangedBy] int NULL,
	[bitIsDeleted] bit NOT NULL DEFAULT 0,
	[bitBuiltIn] bit NOT NULL DEFAULT 0,
	[strExternalID] nvarchar(100) NULL,
	[intVersionID] int NULL,
	[intServerVersionID] int NULL,
	[intServerPrimaryKey] int NULL,
	[datServerUpdating] datetime NULL,
	[intChangedByNest] int NULL
)
GO

CREATE TABLE [dbo].[ISObjectType] (
	[intIDISObjectType] int NOT NULL PRIMARY KEY,
	[bitEXECUTEEnabled] bit NOT NULL DEFAULT 0,
	[bitACCESSEnabled] bit NOT NULL DEFAULT 0,
	[bitREADEnabled] bit NOT NULL DEFAULT 0,
	[bitCHANGEEnabled] bit NOT NULL DEFAULT 0,
	[bitCHANGERIGHTSEnabled] bit NOT NULL DEFAULT 0,
	[bitWRITEEnabled] bit NOT NULL DEFAULT 0,
	[bitDELETEEnabled] bit NOT NULL DEFAULT 0,
	[strDescription] nvarchar(255) NULL,
	[strConfigName] nvarchar(100) NULL,
	[strConfigCollection] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Nest] (
	[intIDNest] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strTextID] nvarchar(50) NULL,
	[strDataProcessingConditions] nvarchar(4000) NULL,
	[intUseBuyingPriceListInPriceCalculations] smallint NULL
)
GO

CREATE TABLE [dbo].[RightsHolder] (
	[intIDRightsHolder] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intHolderType] int NULL
)
GO

CREATE TABLE [dbo].[Role] (
	[intIDRole] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDRightsHolder] int NULL
)
GO

CREATE TABLE [dbo].[FunctionClass] (
	[intIDFunctionClass] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strDescription] nvarchar(255) NULL,
	[bitRemovable] bit NOT NULL DEFAULT 0,
	[bitInterface] bit NOT NULL DEFAULT 0,
	[strShortName] nvarchar(50) NULL,
	[bitDefaultRight] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[Account] (
	[intIDAccount] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strUsername] nvarchar(100) NULL,
	[strPassword] nvarchar(100) NULL,
	[datPasswordChanged] datetime NULL,
	[datPasswordValidTo] datetime NULL,
	[intLoginAttempts] int NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0,
	[datLastAccess] datetime NULL,
	[strNote] nvarchar(4000) NULL,
	[bitPublicDeliveryAddress] bit NOT NULL DEFAULT 0,
	[bitSendNews] bit NOT NULL DEFAULT 0,
	[bitTaxPaperNeeded] bit NOT NULL DEFAULT 0,
	[intIDRightsHolder] int NULL,
	[intIDPriceList] int NULL,
	[intIDSubject] int NULL,
	[intIDRole] int NULL,
	[intIDParentAccount] int NULL,
	[intIDLanguage] int NULL,
	[intIDPaymentMethod] int NULL,
	[intIDDeliveryMethod] int NULL,
	[intIDCurrency] int NULL,
	[bitIsDealer] bit NOT NULL DEFAULT 0,
	[intProviderID] int NULL,
	[strProviderName] nvarchar(255) NULL,
	[strInternalNote] nvarchar(4000) NULL,
	[datRegistrationDate] datetime NULL,
	[numRateForPointsGain] float NULL,
	[strRegistrationDomain] nvarchar(255) NULL,
	[strRegistrationIPAddress] nvarchar(50) NULL,
	[intPointsAccountDisabled] smallint NULL,
	[strText1] nvarchar(255) NULL,
	[strText2] nvarchar(255) NULL,
	[strText3] nvarchar(255) NULL,
	[strText4] nvarchar(255) NULL,
	[strText5] nvarchar(255) NULL,
	[numNumber1] float NULL,
	[numNumber2] float NULL,
	[numNumber3] float NULL,
	[datDate1] datetime NULL,
	[datDate2] datetime NULL,
	[datDate3] datetime NULL,
	[bitSign1] bit NOT NULL DEFAULT 0,
	[bitSign2] bit NOT NULL DEFAULT 0,
	[bitSign3] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[Session] (
	[intIDSession] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[datLoggedIn] datetime NULL,
	[datLoggedOut] datetime NULL,
	[bitActive] bit NOT NULL DEFAULT 0,
	[intIDAccount] int NULL
)
GO

CREATE TABLE [dbo].[LanguageDependant] (
	[intIDLanguageDependant] int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

CREATE TABLE [dbo].[LanguageAttrs] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[strDescription] nvarchar(4000) NULL,
	[intIDLanguage] int NULL,
	[intIDLanguageDependant] int NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[Language] (
	[intIDLanguage] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(100) NULL,
	[intIDCurrency] int NULL,
	[bitIsDefault] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[Currency] (
	[intIDCurrency] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strCode] nvarchar(10) NULL,
	[strSymbol] nvarchar(20) NULL,
	[bitIsRoot] bit NOT NULL DEFAULT 0,
	[numRootCurrencyExchangeRate] float NULL,
	[intIDLanguageDependant] int NULL,
	[strCurrencyFormat] nvarchar(50) NULL,
	[numRoundProductPrice] float NULL,
	[numRoundOrderPrice] float NULL,
	[intIDDualCurrency] int NULL,
	[numDualCurrencyRate] float NULL,
	[numDualRoundProductPrice] float NULL,
	[numDualRoundOrderPrice] float NULL,
	[strDualCurrencyFormat] nvarchar(50) NULL,
	[intDualCurrencyRoundType] smallint NULL,
	[strDualPriceFormat] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[CurrenciesForLanguage] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDLanguage] int NULL,
	[intIDCurrency] int NULL
)
GO

CREATE TABLE [dbo].[Country] (
	[intIDCountry] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strTextCode] nvarchar(10) NULL,
	[intIDLanguageDependant] int NULL,
	[strAddressFormat] nvarchar(1000) NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[VATRate] (
	[intIDVATRate] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strDescription] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[CountryVATRate] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[numRate] float NULL,
	[intIDCountry] int NULL,
	[intIDVatRate] int NULL
)
GO

CREATE TABLE [dbo].[Pricelist] (
	[intIDPriceList] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intType] smallint NULL,
	[intIDSupplier] int NULL
)
GO

CREATE TABLE [dbo].[GlobalSettSection] (
	[intIDGlobalSettSection] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strSectionCode] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[GlobalSettSubSection] (
	[intIDGlobalSettSubSection] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDGlobalSettSection] int NULL,
	[strDescription] nvarchar(255) NULL,
	[strSubSectionCode] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[GlobalSettValue] (
	[intIDGlobalSettValue] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDGlobalSettSubSection] int NULL,
	[strKeyName] nvarchar(100) NULL,
	[strValue] nvarchar(4000) NULL,
	[strValueType] nvarchar(100) NULL,
	[strDefaultValue] nvarchar(4000) NULL
)
GO

/* rights of a holder (account, group or role): a row without a function class holds for every
   function, a row without an IS object is the right to the function itself */
CREATE TABLE [dbo].[RightsToISObject] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDRightHolder] int NOT NULL,
	[intIDFunctionClass] int NULL,
	[intIDISObject] int NULL,
	[intEXECUTE] smallint NOT NULL DEFAULT 0,
	[intACCESS] smallint NOT NULL DEFAULT 0,
	[intREAD] smallint NOT NULL DEFAULT 0,
	[intCHANGE] smallint NOT NULL DEFAULT 0,
	[intCHANGE_RIGHTS] smallint NOT NULL DEFAULT 0,
	[intWRITE] smallint NOT NULL DEFAULT 0,
	[intDELETE] smallint NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[Account_RequestNewPassw] (
	[intIDAccount] int NOT NULL PRIMARY KEY,
	[strNewPasswordCode] nvarchar(100) NULL,
	[datDeadline] datetime NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0
)
GO

/* licence restrictions (Quaretix.InShop.Global.Restrictions) */
CREATE TABLE [dbo].[Global_Restrictions] (
	[KeyName] nvarchar(100) NOT NULL PRIMARY KEY,
	[Value] nvarchar(4000) NULL,
	[ValueType] nvarchar(255) NULL,
	[Version] nvarchar(50) NULL,
	[Rank] int NULL,
	[BuyEnabled] bit NOT NULL DEFAULT 0,
	[LastModified] datetime NULL
)
GO

/* Designer: user settings of SQLConfig */
CREATE TABLE [dbo].[DSG_UserSettings_Element] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strElementName] nvarchar(255) NOT NULL,
	[intElementParentID] int NULL
)
GO

CREATE TABLE [dbo].[DSG_UserSettings_KeyName] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intElementID] int NOT NULL,
	[strKeyName] nvarchar(255) NOT NULL
)
GO

CREATE TABLE [dbo].[DSG_UserSettingsToAccount] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intElementID] int NOT NULL,
	[intAccountID] int NOT NULL,
	[intKeyNameID] int NOT NULL,
	[strValue] nvarchar(4000) NULL,
	[strValueType] nvarchar(255) NULL,
	[txtValue] ntext NULL
)
GO

/* Designer: form placement of FormPlacementManager */
CREATE TABLE [dbo].[DSG_FormSizeToAccount] (
	[intAccountID] int NOT NULL,
	[intFormID] int NOT NULL,
	[strFormName] nvarchar(255) NULL,
	[intLeft] int NULL,
	[intTop] int NULL,
	[intWidth] int NULL,
	[intHeight] int NULL,
	[intState] int NULL,
	PRIMARY KEY ([intAccountID], [intFormID])
)
GO

/* Designer: grids (id = hash of the grid name), their columns and the columns as an account set them */
CREATE TABLE [dbo].[DSG_Grid] (
	[intID] int NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[strCollectionClass] nvarchar(500) NULL,
	[strCollectionItemClass] nvarchar(500) NULL
)
GO

CREATE TABLE [dbo].[DSG_GridColumn] (
	[intID] int NOT NULL PRIMARY KEY,
	[intGridID] int NOT NULL,
	[strColumnName] nvarchar(255) NOT NULL,
	[intColumnNameTextID] int NULL,
	[intColumnNameDescID] int NULL,
	[intColumnAlignment] int NULL,
	[bitCanSort] bit NOT NULL DEFAULT 1,
	[bitVisible] bit NOT NULL DEFAULT 1,
	[intWidth] int NULL,
	[intDisplayIndex] int NULL,
	[strPropertyFullName] nvarchar(500) NULL,
	[strPropertyType] nvarchar(500) NULL,
	[bitMassReplaceDisabled] bit NULL
)
GO

CREATE TABLE [dbo].[DSG_GridColumnsToAccount] (
	[intGridID] int NOT NULL,
	[intAccountID] int NOT NULL,
	[intColumnID] int NOT NULL,
	[intWidth] int NULL,
	[bitVisible] bit NOT NULL DEFAULT 1,
	[intDisplayIndex] int NULL,
	[bitSortEnabled] bit NOT NULL DEFAULT 0,
	[bitSortDirection] bit NOT NULL DEFAULT 0,
	[intGridVariation] int NOT NULL DEFAULT 0
)
GO

/* Designer: filters of FilterManager (a filter holds a tree of levels, a level its conditions) */
CREATE TABLE [dbo].[DSG_Filters_Constraints] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[guidModuleID] uniqueidentifier NOT NULL,
	[strConstraint] nvarchar(255) NOT NULL,
	[strConstraintDescription] nvarchar(255) NULL,
	[strDataType] nvarchar(255) NULL,
	[strPossibleValues] nvarchar(4000) NULL,
	[strPossibleValuesDescription] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[DSG_Filters] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[intRootLevelID] int NULL,
	[intAccountID] int NULL,
	[guidModuleID] uniqueidentifier NULL,
	[bitIsFastFilter] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[DSG_Filters_Levels] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intOperator] int NOT NULL,
	[intParentID] int NULL
)
GO

CREATE TABLE [dbo].[DSG_Filters_Conditions] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intLevelID] int NOT NULL,
	[intConstraintID] int NOT NULL,
	[intOperator] int NOT NULL,
	[intOrder] int NULL,
	[strValue] nvarchar(4000) NULL
)
GO

/* Designer: files kept in the database (SQLFileSystem) */
CREATE TABLE [dbo].[DSG_SQLFS_File] (
	[guidID] uniqueidentifier NOT NULL PRIMARY KEY,
	[intLevelID] int NOT NULL,
	[intSubLevelID] int NOT NULL,
	[strOriginalFileName] nvarchar(255) NULL,
	[strOriginalExtension] nvarchar(50) NULL,
	[strOriginalPath] nvarchar(1000) NULL,
	[intSize] int NULL,
	[intDataWidth] int NULL,
	[intDataHeight] int NULL,
	[intType] int NULL,
	[blobThumbnail] image NULL,
	[blobData] image NULL,
	[datChangedOn] datetime NULL,
	[intDataHashCode] bigint NULL
)
GO

/* log of the programs that write it to the database (LogObject outside the Designer) */
CREATE TABLE [dbo].[LOG_Message] (
	[guidID] uniqueidentifier NOT NULL PRIMARY KEY,
	[intLogFileID] int NULL,
	[intShopID] int NULL,
	[intUserID] int NULL,
	[intPriority] int NULL,
	[datTimeStamp] datetime NULL,
	[intRequestType] int NULL,
	[strMessage] nvarchar(4000) NULL,
	[txtDescription] ntext NULL
)
GO

CREATE TABLE [dbo].[LOG_Action] (
	[intID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[guidActionID] uniqueidentifier NULL,
	[intLogFileID] int NULL,
	[intShopID] int NULL,
	[intUserID] int NULL,
	[intPriority] int NULL,
	[datTimeStamp] datetime NULL,
	[numDuration] float NULL,
	[intRequestType] int NULL,
	[strMessage] nvarchar(4000) NULL,
	[txtDescription] ntext NULL
)
GO

/*
	Accounts that can log in: the roles (their ids are the values of EnumRole), the shop
	administrator (<USERLOGIN>) with every right of the administrator role, and GUEST, the account
	the web shop logs its visitors in with (password "guest"), whose external ID is the one the
	orders of visitors name (Order.ACCOUNT_GUEST). Nest 1 is the "Server" nest that
	spInsertBasicAppData creates.
*/
DECLARE @intIDISObject int
DECLARE @intIDRightsHolder int
DECLARE @intIDAdminHolder int
DECLARE @intIDCustomerHolder int

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (3)
SET @intIDCustomerHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (3, 1, GETDATE(), GETDATE(), 0, 1, N'CUSTOMER', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Role] ([intIDISObject], [intIDRightsHolder]) VALUES (@intIDISObject, @intIDCustomerHolder)

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (3)
SET @intIDAdminHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (3, 1, GETDATE(), GETDATE(), 0, 1, N'ADMINISTRATOR', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Role] ([intIDISObject], [intIDRightsHolder]) VALUES (@intIDISObject, @intIDAdminHolder)

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (3)
SET @intIDRightsHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (3, 1, GETDATE(), GETDATE(), 0, 1, N'MERCHANT', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Role] ([intIDISObject], [intIDRightsHolder]) VALUES (@intIDISObject, @intIDRightsHolder)

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (3)
SET @intIDRightsHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (3, 1, GETDATE(), GETDATE(), 0, 1, N'PARTNER', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Role] ([intIDISObject], [intIDRightsHolder]) VALUES (@intIDISObject, @intIDRightsHolder)

/* the administrator role may execute every function and do everything with every object */
INSERT INTO [dbo].[RightsToISObject] ([intIDRightHolder], [intIDFunctionClass], [intIDISObject], [intEXECUTE], [intACCESS], [intREAD], [intCHANGE], [intCHANGE_RIGHTS], [intWRITE], [intDELETE])
VALUES (@intIDAdminHolder, NULL, NULL, 1, 1, 1, 1, 1, 1, 1)

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (1)
SET @intIDRightsHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (1, 1, GETDATE(), GETDATE(), 0, 1, N'<USERLOGIN>', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [strPassword], [datPasswordChanged], [intLoginAttempts], [bitDisabled], [intIDRightsHolder], [intIDRole], [datRegistrationDate])
VALUES (@intIDISObject, N'<USERLOGIN>', N'<USERPASSWORD>', GETDATE(), 0, 0, @intIDRightsHolder, 2, GETDATE())

INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (1)
SET @intIDRightsHolder = SCOPE_IDENTITY()
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (1, 1, GETDATE(), GETDATE(), 0, 1, N'ACCOUNT_GUEST', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [strPassword], [datPasswordChanged], [intLoginAttempts], [bitDisabled], [intIDRightsHolder], [intIDRole], [datRegistrationDate])
VALUES (@intIDISObject, N'GUEST', N'0AkaD+KyCTTYi0YGhPWXiQ==', GETDATE(), 0, 0, @intIDRightsHolder, 1, GETDATE())
GO

/* =============================================================================================
	Web shop: layout module (070), shop modules (ShopManager), visit statistics (StatLog)
============================================================================================= */
CREATE TABLE [dbo].[LAY_ConfigParam] (
	[intIDConfigParam] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strPossibleValues] nvarchar(4000) NULL,
	[intTypeValue] int NULL,
	[strDefaultStringValue] nvarchar(4000) NULL,
	[numDefaultNumValue] float NULL,
	[intDefaultLogValue] smallint NULL,
	[datDefaultDateValue] datetime NULL,
	[intIDConfigParamGroup] int NULL
)
GO

CREATE TABLE [dbo].[LAY_ConfigParamValue] (
	[intValueType] int NULL,
	[strStringValue] nvarchar(4000) NULL,
	[numNumberValue] float NULL,
	[datDateValue] datetime NULL,
	[intLogicalValue] smallint NULL,
	[intIDProfile] int NOT NULL,
	[intIDConfigParam] int NULL
)
GO

CREATE TABLE [dbo].[LAY_Filter] (
	[intFiltrID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[bitIsFullTimeFilter] bit NOT NULL DEFAULT 0,
	[bitIsEnabled] bit NOT NULL DEFAULT 0,
	[intIDName] int NULL,
	[intIDDescription] int NULL,
	[intIDSelectConditionNode] int NULL,
	[intIDFilterGroup] int NULL
)
GO

CREATE TABLE [dbo].[LAY_FilterGroup] (
	[intIDFilterGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDUserText] int NULL
)
GO

CREATE TABLE [dbo].[LAY_Image] (
	[intIDImage] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strPath] nvarchar(4000) NULL,
	[intHeight] int NULL,
	[intWidth] int NULL,
	[strGuid] nvarchar(4000) NULL,
	[intIDSchema] int NULL
)
GO

CREATE TABLE [dbo].[LAY_ImageIdentifier] (
	[intIDImageIdentifier] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[intPriority] int NULL
)
GO

CREATE TABLE [dbo].[LAY_ImageSet] (
	[intIDImageSet] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[strDirectory] nvarchar(4000) NULL,
	[bitBuiltIn] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[LAY_ImageUsageCondition] (
	[intIDImageUsageCondition] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDSchema] int NULL,
	[intIDLanguage] int NULL,
	[intIDImageIdentifier] int NULL,
	[intIDImage] int NULL
)
GO

CREATE TABLE [dbo].[LAY_InputCondition] (
	[intIDInputCondition] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strURL] nvarchar(4000) NULL,
	[intTest] smallint NULL,
	[strURLAtributes] nvarchar(4000) NULL,
	[intIDProfile] int NULL,
	[strGuid] nvarchar(4000) NULL,
	[strStartConditions] nvarchar(4000) NULL,
	[strFilterConditions] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_OrderCondition] (
	[intOrderConditionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[bitOrderType] bit NOT NULL DEFAULT 0,
	[intPriority] int NULL,
	[intFiltrID] int NULL,
	[strConstraint] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_PageIdentifier] (
	[intIDPageIdentifier] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[intIDNativeModule] int NULL,
	[bitDefault] bit NOT NULL DEFAULT 0,
	[strKeyword] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_Profile] (
	[intIDProfile] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intDefaultLevelID] int NULL,
	[intDefaultPriceList] int NULL,
	[bitIsDefault] bit NOT NULL DEFAULT 0,
	[intIDDefaultDelivery] int NULL,
	[intIDDefaultPayment] int NULL,
	[intDefRecPriceListID] int NULL,
	[intDefBuyingPriceListID] int NULL
)
GO

CREATE TABLE [dbo].[LAY_ProfileFilter] (
	[intIDProfileFilter] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intFiltrID] int NULL,
	[intIDProfile] int NULL
)
GO

CREATE TABLE [dbo].[LAY_ProfileLanguage] (
	[intRowID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[bitIsDefault] bit NOT NULL DEFAULT 0,
	[intIDProfile] int NULL,
	[intIDLanguage] int NULL,
	[intIDFlagImage] int NULL,
	[strFlagImage] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_Schema] (
	[intIDSchema] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strFilesPath] nvarchar(4000) NULL,
	[strDirectory] nvarchar(4000) NULL,
	[strSelectedLayout] nvarchar(4000) NULL,
	[strPossibleSchemata] nvarchar(4000) NULL,
	[strLayoutIdentifiers] nvarchar(4000) NULL,
	[intIDOriginalSchema] int NULL,
	[strInsertedCss] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_SchemaUsage] (
	[intIDSchemaUsage] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDSchema] int NULL,
	[intIDTemplateSet] int NULL
)
GO

CREATE TABLE [dbo].[LAY_SelectCondition] (
	[intSelectConditionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strPossibleValues] nvarchar(4000) NULL,
	[intSearchOperator] int NULL,
	[strConstraint] nvarchar(4000) NULL,
	[bitIsDynamicCondition] bit NOT NULL DEFAULT 0,
	[intIDSelectConditionNode] int NULL
)
GO

CREATE TABLE [dbo].[LAY_SelectConditionNode] (
	[intIDSelectConditionNode] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intOperator] smallint NULL,
	[intIDSelectConditionNodeParent] int NULL
)
GO

CREATE TABLE [dbo].[LAY_Skin] (
	[intIDSkin] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDTemplateSet] int NULL,
	[intIDSchema] int NULL,
	[intIDDefaultTemplateSet] int NULL,
	[intIDDefaultSchema] int NULL
)
GO

CREATE TABLE [dbo].[LAY_SkinUsageCondition] (
	[intRowID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDLevel] int NULL,
	[intIDProduct] int NULL,
	[intIDLanguage] int NULL,
	[intIDManufacturer] int NULL,
	[intIDSkin] int NULL,
	[intIDProfile] int NULL,
	[bitIsDefault] bit NOT NULL DEFAULT 0,
	[strGuid] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[Tag] (
	[intIDTag] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[intIDTagGroups] int NULL,
	[intPriority] int NULL
)
GO

CREATE TABLE [dbo].[TagGroups] (
	[intIDTagGroups] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[intPriority] int NULL
)
GO

CREATE TABLE [dbo].[TagProperties] (
	[intIDTagProperties] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[strType] nvarchar(4000) NULL,
	[intIDTag] int NULL,
	[strDefaultValue] nvarchar(4000) NULL,
	[strPossibleValues] nvarchar(4000) NULL,
	[strPossibleTexts] nvarchar(4000) NULL,
	[intPriority] int NULL,
	[intHidden] int NULL,
	[strTextID] nvarchar(4000) NULL,
	[intUsing] int NULL,
	[bitLangDependant] bit NOT NULL DEFAULT 0,
	[bitManagerHidden] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[TagPropertiesValues] (
	[intIDTagPropertiesValues] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDTagProperties] int NULL,
	[intIDProfile] int NULL,
	[strValue] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[TagPropertyLangValue] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDTagProperties] int NULL,
	[intIDLanguage] int NULL,
	[intIDProfile] int NULL,
	[strValue] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_Template] (
	[intIDTemplate] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strPath] nvarchar(4000) NULL,
	[intIDTemplateSet] int NULL
)
GO

CREATE TABLE [dbo].[LAY_TemplateSet] (
	[intIDTemplateSet] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(4000) NULL,
	[strDirectory] nvarchar(4000) NULL,
	[bitBuiltIn] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[LAY_TemplateUsage] (
	[intIDTemplateUsage] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDTemplateSet] int NULL,
	[intIDTemplateUsageType] int NULL,
	[intIDPageIdentifier] int NULL,
	[intIDTemplate] int NULL
)
GO

CREATE TABLE [dbo].[LAY_TemplateUsageType] (
	[intIDTemplateUsageType] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[LAY_TextGroup] (
	[intIDTextGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intPriority] int NULL,
	[intOrderPriority] int NULL
)
GO

CREATE TABLE [dbo].[LAY_UserLanguageText] (
	[intRowID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strDefaultText] nvarchar(4000) NULL,
	[strText] nvarchar(4000) NULL,
	[bitUseUserText] bit NOT NULL DEFAULT 0,
	[intIDProfile] int NULL,
	[intIDLanguage] int NULL,
	[intIDUserText] int NULL
)
GO

CREATE TABLE [dbo].[LAY_UserText] (
	[intIDUserText] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strUserTextIdentifier] nvarchar(4000) NULL,
	[intCategory] int NULL,
	[intOrderPriority] int NULL
)
GO

CREATE TABLE [dbo].[LAY_UserTextInTextGroup] (
	[intIDUserTextInTextGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDUserText] int NULL,
	[intIDTextGroup] int NULL
)
GO

CREATE TABLE [dbo].[Level] (
	[intIDLevel] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intType] smallint NULL,
	[intOrdering] int NULL,
	[strThumbnail] nvarchar(4000) NULL,
	[strPicture] nvarchar(4000) NULL,
	[strIDThumbnail] nvarchar(4000) NULL,
	[strIDPicture] nvarchar(4000) NULL,
	[bitHidden] bit NOT NULL DEFAULT 0,
	[bitShowLeafProducts] bit NOT NULL DEFAULT 0,
	[bitSaleForbidden] bit NOT NULL DEFAULT 0,
	[intIDParentLevel] int NULL,
	[datDate1] datetime NULL,
	[datDate2] datetime NULL,
	[datDate3] datetime NULL,
	[numNumber1] float NULL,
	[numNumber2] float NULL,
	[numNumber3] float NULL,
	[intIDPropertyGroup] int NULL
)
GO

CREATE TABLE [dbo].[LevelLangAttrs] (
	[strName] nvarchar(4000) NULL,
	[strKeywords] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[strEnhancedDescription] nvarchar(4000) NULL,
	[intIDLevel] int NULL,
	[intIDLanguage] int NULL,
	[strFriendlyName] nvarchar(4000) NULL,
	[strAutoFriendlyName] nvarchar(4000) NULL,
	[strTitle] nvarchar(4000) NULL,
	[strPageDescription] nvarchar(4000) NULL,
	[strText1] nvarchar(4000) NULL,
	[strText2] nvarchar(4000) NULL,
	[strText3] nvarchar(4000) NULL,
	[strText4] nvarchar(4000) NULL,
	[strText5] nvarchar(4000) NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0,
	[strBanner] nvarchar(4000) NULL,
	[strIDBanner] nvarchar(4000) NULL,
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

CREATE TABLE [dbo].[URLReference] (
	[intIDURLReference] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strIcon] nvarchar(4000) NULL,
	[intReferenceType] smallint NULL,
	[intDisplayText] smallint NULL,
	[intIDISObject] int NULL,
	[strGuid] nvarchar(4000) NULL,
	[bitLangInDependent] bit NOT NULL DEFAULT 0,
	[strURLAddress] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[intOrdering] int NULL,
	[strIconGuid] nvarchar(4000) NULL,
	[intWindowType] smallint NULL,
	[strFileList] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[URLReferenceLangAttrs] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strDescription] nvarchar(4000) NULL,
	[strURLAddress] nvarchar(4000) NULL,
	[intIDURLReference] int NULL,
	[intIDLanguage] int NULL,
	[strFileList] nvarchar(4000) NULL
)
GO

/* shop modules (InShopModuleManager, InshopInstaller.RegisterModules): a module dll, its tag and action
   processors, their tags and actions with parameters, event interfaces and their processors */
CREATE TABLE [dbo].[SMA_InShopModule] (
	[intModuleID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strModuleName] nvarchar(255) NULL,
	[strModuleFileName] nvarchar(255) NULL,
	[strModuleDescription] nvarchar(2048) NULL,
	[intModuleMajorVersion] int NULL,
	[intModuleMinorVersion] int NULL,
	[strAuthor] nvarchar(255) NULL,
	[strCompany] nvarchar(255) NULL,
	[strCopyright] nvarchar(255) NULL,
	[strActivationKey] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleTagProcessor] (
	[intTagProcessorID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intModuleID] int NOT NULL,
	[strClassName] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleTag] (
	[intTagID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intTagProcessorID] int NOT NULL,
	[strTagName] nvarchar(255) NULL,
	[strTagDescription] nvarchar(2048) NULL,
	[intTagType] int NOT NULL DEFAULT 0,
	[intPrecompilableType] int NOT NULL DEFAULT 0,
	[bitEnabled] bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleTagParameter] (
	[intParamID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intTagID] int NOT NULL,
	[strParamName] nvarchar(255) NULL,
	[strParamDescription] nvarchar(2048) NULL,
	[strParamType] nvarchar(255) NULL,
	[strDefaultValue] nvarchar(2048) NULL,
	[bitRequired] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleActionProcessor] (
	[intActionProcessorID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intModuleID] int NOT NULL,
	[strClassName] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleAction] (
	[intActionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intActionProcessorID] int NOT NULL,
	[strActionName] nvarchar(255) NULL,
	[strActionDescription] nvarchar(2048) NULL,
	[bitEnabled] bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleActionParameter] (
	[intParamID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intActionID] int NOT NULL,
	[strParamName] nvarchar(255) NULL,
	[strParamDescription] nvarchar(2048) NULL,
	[strParamType] nvarchar(255) NULL,
	[strDefaultValue] nvarchar(2048) NULL,
	[bitRequired] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[SMA_InShopModuleEventInterface] (
	[intEventsInterfaceID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intModuleID] int NOT NULL,
	[strClassName] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[SMA_InshopModuleEventProcessor] (
	[intIDEventProcessor] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDActionProcessor] int NOT NULL,
	[intIDEventInterface] int NULL,
	[strInterface] nvarchar(255) NULL
)
GO

/* visit statistics (StatLog): the visit numbers, the visits and their actions */
CREATE TABLE [dbo].[VLOG_VisitID] (
	[intIDVisit] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[datCreated] datetime NULL
)
GO

CREATE TABLE [dbo].[VLOG_Visit] (
	[intIDVisit] int NOT NULL PRIMARY KEY,
	[datVisit] datetime NULL,
	[intEntryPoint] int NULL,
	[intEntryPointIDItem] int NULL,
	[strIPAddress] nvarchar(255) NULL,
	[bitIsRegistered] bit NOT NULL DEFAULT 0,
	[strReferer] nvarchar(255) NULL,
	[intIDAccount] int NULL,
	[intIDAccountPartner] int NULL,
	[intIDProfile] int NULL,
	[strCampaign] nvarchar(50) NULL,
	[bitIsOldVisitor] bit NOT NULL DEFAULT 0,
	[intRobot] int NULL,
	[bitIsNewAccount] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[VLOG_VisitAction] (
	[intIDVisitAction] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDVisit] int NOT NULL,
	[datAction] datetime NULL,
	[intAction] int NULL,
	[intIDProduct] int NULL,
	[intIDLevel] int NULL,
	[intIDAccount] int NULL,
	[intPar1] int NULL,
	[intPar2] int NULL,
	[intPar3] int NULL,
	[numValue1] float NULL,
	[strValue1] nvarchar(255) NULL,
	[bitResult] bit NOT NULL DEFAULT 0
)
GO

/* scheduler (InshopSchedulerService, Quaretix.InShop.Modules.Scheduler): scheduled tasks, their timing and
   parameters, their runs with the log of each run, and the lock of the warehouse (one row, key 1) */
CREATE TABLE [dbo].[TaskBase] (
	[intIDTaskBase] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strTaskIdent] nvarchar(100) NULL,
	[strStr1] nvarchar(4000) NULL,
	[strStr2] nvarchar(4000) NULL,
	[strStr3] nvarchar(4000) NULL,
	[intNum1] int NULL,
	[intNum2] int NULL,
	[intNum3] int NULL,
	[txtUniversal] ntext NULL
)
GO

CREATE TABLE [dbo].[TaskTiming] (
	[intIDTaskTiming] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intPeriod] int NULL,
	[intPeriodUnit] int NULL,
	[intTimingType] int NULL,
	[datRestrictedFrom] datetime NULL,
	[datRestrictedTo] datetime NULL,
	[intDaysInWeek] int NULL,
	[datBaseDateTime] datetime NULL,
	[bitEnabled] bit NOT NULL DEFAULT 0,
	[intTimeToLive] int NULL
)
GO

CREATE TABLE [dbo].[ScheduledTask] (
	[intIDScheduledTask] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDTaskBase] int NULL,
	[intIDTaskTiming] int NULL,
	[strRunOnPC] nvarchar(100) NULL,
	[strName] nvarchar(255) NULL,
	[bitSendEmail] bit NOT NULL DEFAULT 0,
	[intLastRunID] int NULL
)
GO

CREATE TABLE [dbo].[ScheduledTaskRun] (
	[intIDScheduledTaskRun] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDScheduledTask] int NULL,
	[strPC_Name] nvarchar(100) NULL,
	[datRun] datetime NULL,
	[datFinish] datetime NULL,
	[intTaskResult] int NULL,
	[txtResultContext] ntext NULL,
	[intLastErrorCounter] int NULL,
	[strLastErrorDesc] nvarchar(4000) NULL,
	[strPhase] nvarchar(255) NULL,
	[datPhaseChange] datetime NULL
)
GO

CREATE TABLE [dbo].[ScheduledTaskLog] (
	[intIDScheduledTaskLog] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDScheduledTaskRun] int NULL,
	[intEventType] int NULL,
	[strMessage] nvarchar(4000) NULL,
	[datCreated] datetime NULL
)
GO

CREATE TABLE [dbo].[TaskLock] (
	[intIDTaskLock] int NOT NULL PRIMARY KEY,
	[intIDTaskBase] int NULL,
	[strRunOnPC] nvarchar(100) NULL,
	[datCreated] datetime NULL,
	[datServiceEcho] datetime NULL,
	[intTaskLockGroup] int NULL
)
GO

/* =============================================================================================
	Shop modules: polls (025 Enquiry), discussions (023), and the config tags and forum they read
============================================================================================= */

CREATE TABLE [dbo].[ENQ_Enquiry] (
	[intIDEnquiry] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intPeriod] int NULL,
	[bitShowResult] bit NOT NULL DEFAULT 0,
	[bitCaptcha] bit NOT NULL DEFAULT 0,
	[bitVisibility] bit NOT NULL DEFAULT 0,
	[datVisibilityFrom] datetime NULL,
	[datVisibilityTo] datetime NULL,
	[intCount1] int NULL,
	[intCount2] int NULL,
	[intCount3] int NULL,
	[intCount4] int NULL,
	[intCount5] int NULL,
	[intCount6] int NULL,
	[intCount7] int NULL,
	[intCount8] int NULL,
	[intCount9] int NULL,
	[intCount10] int NULL
)
GO

CREATE TABLE [dbo].[ENQ_EnquiryLangAttrs] (
	[intIDEnquiryLangAttrs] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDEnquiry] int NULL,
	[intIDLanguage] int NULL,
	[strTitle] nvarchar(4000) NULL,
	[strQuestion] nvarchar(4000) NULL,
	[strAnswer1] nvarchar(4000) NULL,
	[strAnswer2] nvarchar(4000) NULL,
	[strAnswer3] nvarchar(4000) NULL,
	[strAnswer4] nvarchar(4000) NULL,
	[strAnswer5] nvarchar(4000) NULL,
	[strAnswer6] nvarchar(4000) NULL,
	[strAnswer7] nvarchar(4000) NULL,
	[strAnswer8] nvarchar(4000) NULL,
	[strAnswer9] nvarchar(4000) NULL,
	[strAnswer10] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[ENQ_EnquiryVoted] (
	[intIDEnquiryVoted] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDEnquiry] int NULL,
	[strIPAddress] nvarchar(100) NULL,
	[datLastVoted] datetime NULL
)
GO

CREATE TABLE [dbo].[DISC_Forum] (
	[intIDForum] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDBallotDefinition] int NULL,
	[bitAllowBallot] bit NOT NULL DEFAULT 0,
	[bitAnswerOnlyAdmin] bit NOT NULL DEFAULT 0,
	[bitAnswerAllowed] bit NOT NULL DEFAULT 0,
	[strTagGroups] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[DISC_ForumInProfile] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDProfile] int NULL,
	[intIDForum] int NULL
)
GO

CREATE TABLE [dbo].[DISC_Discussion] (
	[intIDDiscItem] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDParentItem] int NULL,
	[intIDForum] int NULL,
	[intIDAccount] int NULL,
	[intIDISObject] int NULL,
	[intIDISObjectType] int NULL,
	[strAuthor] nvarchar(4000) NULL,
	[strEmail] nvarchar(4000) NULL,
	[strIPAddress] nvarchar(4000) NULL,
	[strSubject] nvarchar(4000) NULL,
	[txtContent] ntext NULL,
	[intNodeLevel] int NULL,
	[intCntChildren] int NULL,
	[bitHidden] bit NOT NULL DEFAULT 0,
	[bitForbidden] bit NOT NULL DEFAULT 0,
	[datAdded] datetime NULL,
	[bitAtr1] bit NOT NULL DEFAULT 0,
	[bitAtr2] bit NOT NULL DEFAULT 0,
	[bitAtr3] bit NOT NULL DEFAULT 0,
	[intAtr4] int NULL,
	[intAtr5] int NULL,
	[intAtr6] int NULL,
	[strAtr7] nvarchar(4000) NULL,
	[strAtr8] nvarchar(4000) NULL,
	[strAtr9] nvarchar(4000) NULL,
	[intBltVoice] int NULL,
	[intBltSuma] int NULL,
	[intSendReply] smallint NULL,
	[strWWW] nvarchar(4000) NULL,
	[intIDRoot] int NULL,
	[strPath] nvarchar(4000) NULL,
	[datLastChanged] datetime NULL,
	[strGUID] nvarchar(100) NULL
)
GO

/* news of the web administration (WebAdmin's news grid) */
CREATE TABLE [dbo].[CMS_dummyNews] (
	[intNewsID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[datVisibilityFrom] datetime NULL,
	[datVisibilityTo] datetime NULL,
	[strText] nvarchar(4000) NULL
)
GO

/* the discussion settings the module reads with no default (ShopManager.GetConfigValue) */
DECLARE @intIDTag int
INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intPriority]) VALUES (N'Disc_Settings', N'Diskuse', 10)
SET @intIDTag = SCOPE_IDENTITY()
INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
VALUES (N'AccessType', N'Kdo smí číst a psát: writeall, writelogin, showlogin', N'System.String', @intIDTag, N'writeall', 1, 0, 0, 0, 0)
INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
VALUES (N'captchaenabled', N'Nový příspěvek vyžaduje opsání kódu z obrázku', N'System.Boolean', @intIDTag, N'false', 2, 0, 0, 0, 0)
GO

/* the forum of the product discussions (DiscussionCore.GetForum("PRODUCTDISCUSSION"), nest 1) */
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
VALUES (6002, 1, GETDATE(), GETDATE(), 0, 1, N'PRODUCTDISCUSSION', 1)
INSERT INTO [dbo].[DISC_Forum] ([intIDISObject], [bitAllowBallot], [bitAnswerOnlyAdmin], [bitAnswerAllowed]) VALUES (SCOPE_IDENTITY(), 0, 0, 1)
GO

/* =============================================================================================
	Data exchange (017): price calculation levels and discount types (PriceCalculationLevel.xml,
	DiscountType.xml), the visit statistics definitions (STAT_*.xml), the exchange's own tables
============================================================================================= */
CREATE TABLE [dbo].[PriceCalculationLevel] (
	[intIDPriceCalculationLevel] int NOT NULL PRIMARY KEY,
	[strDescription] nvarchar(255) NULL,
	[intRoundingType] smallint NOT NULL DEFAULT 0,
	[bitCheckBuyingPrice] bit NOT NULL DEFAULT 0,
	[intDiscountApplicationType] smallint NOT NULL DEFAULT 0,
	[strEnumName] nvarchar(100) NULL,
	[intDiscountApplyWayOnPrice] smallint NOT NULL DEFAULT 0,
	[strExternalModules] nvarchar(2048) NULL
)
GO

CREATE TABLE [dbo].[DiscountType] (
	[intIDDiscountType] smallint NOT NULL PRIMARY KEY,
	[intPriority] int NULL,
	[intIDPriceCalculationLevel] int NULL,
	[strDescription] nvarchar(255) NULL,
	[strEnumName] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[STAT_Config] (
	[strKey] nvarchar(100) NOT NULL PRIMARY KEY,
	[strValue] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[STAT_Views] (
	[intIDView] int NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[strDescription] nvarchar(2048) NULL
)
GO

CREATE TABLE [dbo].[STAT_Reports] (
	[intIDReport] int NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[strDescription] nvarchar(2048) NULL
)
GO

CREATE TABLE [dbo].[STAT_SearchEngines] (
	[intIDSearchEngine] int NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[strHost] nvarchar(255) NULL,
	[strQueryParameter] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[STAT_View_Report] (
	[intIDView] int NOT NULL,
	[intIDReport] int NOT NULL,
	[intOrder] int NULL,
	PRIMARY KEY ([intIDView], [intIDReport])
)
GO

CREATE TABLE [dbo].[STAT_View_Report_Options] (
	[intIDView] int NOT NULL,
	[intIDReport] int NOT NULL,
	[strOption] nvarchar(100) NOT NULL,
	[strValue] nvarchar(4000) NULL,
	PRIMARY KEY ([intIDView], [intIDReport], [strOption])
)
GO

/* key/value marks of the exchange (last exports, conversions done, data checks) */
CREATE TABLE [dbo].[SVR_GARBAGE] (
	[strKey] nvarchar(255) NOT NULL PRIMARY KEY,
	[strValue] nvarchar(4000) NULL
)
GO

/* protocols of the exchanges (ProcessBackgroundWorker) */
CREATE TABLE [dbo].[EXCH_Protocol] (
	[intIDProtocol] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strExchangeID] nvarchar(100) NULL,
	[datCreated] datetime NULL,
	[strDescription] nvarchar(255) NULL,
	[intStatus] int NULL,
	[strProtocol] ntext NULL,
	[strProtocolSec] ntext NULL
)
GO

/* =============================================================================================
	XML feeds (055): when the feeds of the shop's products were last generated
	(SearchEngineSettings.ExportXml: sp_Robots_IsChangeXmlData, sp_Robots_WriteLastGenerateXmlData)
============================================================================================= */
CREATE TABLE [dbo].[Robots_XmlData] (
	[datLastGenerated] datetime NOT NULL
)
GO

/* =============================================================================================
	Catalogue module (Quaretix.InShop.Modules.Catalogue, tags of 092): products, their base data
	and texts, prices in price lists, placement in levels (Inlevels, inherited rows for the levels
	above), discounts on levels
============================================================================================= */
CREATE TABLE [dbo].[Product] (
	[intIDProduct] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strThumbnail] nvarchar(4000) NULL,
	[strPicture] nvarchar(4000) NULL,
	[strIDThumbnail] nvarchar(4000) NULL,
	[strIDPicture] nvarchar(4000) NULL,
	[datAddedOn] datetime NULL,
	[numAmountInStore] float NULL,
	[bitInclusionInAutoOffers] bit NOT NULL DEFAULT 0,
	[numDailySaleSimulationAmount] float NULL,
	[bitOnlySellWholePackages] bit NOT NULL DEFAULT 0,
	[bitAction] bit NOT NULL DEFAULT 0,
	[bitHidden] bit NOT NULL DEFAULT 0,
	[bitNew] bit NOT NULL DEFAULT 0,
	[bitNotInStore] bit NOT NULL DEFAULT 0,
	[bitPreparing] bit NOT NULL DEFAULT 0,
	[bitPriceHidden] bit NOT NULL DEFAULT 0,
	[bitSale] bit NOT NULL DEFAULT 0,
	[bitSaleForbidden] bit NOT NULL DEFAULT 0,
	[bitTip] bit NOT NULL DEFAULT 0,
	[bitSign1] bit NOT NULL DEFAULT 0,
	[bitSign2] bit NOT NULL DEFAULT 0,
	[bitSign3] bit NOT NULL DEFAULT 0,
	[intIDProductBase] int NULL,
	[intIDStoreroom] int NULL,
	[intIDSupplier] int NULL,
	[intIDManufacturer] int NULL,
	[intIDVATRate] int NULL,
	[intIDEndPriceList] int NULL,
	[intIDRecommendedPriceList] int NULL,
	[intIDBuyingPriceList] int NULL,
	[intIDCurrency] int NULL,
	[bitCanChooseFromAllParts] bit NOT NULL DEFAULT 0,
	[numWeight] float NULL,
	[numPackingWeight] float NULL,
	[strMeasurementUnit] nvarchar(4000) NULL,
	[numUnitAmount] float NULL,
	[numPieceAmount] float NULL,
	[bitSupportPartialPacking] bit NOT NULL DEFAULT 0,
	[bitDiscountsDisabled] bit NOT NULL DEFAULT 0,
	[bitFreeShipping] bit NOT NULL DEFAULT 0,
	[strEAN] nvarchar(4000) NULL,
	[strProductNo] nvarchar(4000) NULL,
	[intDBFreeShipping] int NULL,
	[bitForbidden] bit NOT NULL DEFAULT 0,
	[bitXMLForbidden] bit NOT NULL DEFAULT 0,
	[datNextSupply] datetime NULL,
	[bitSign4] bit NOT NULL DEFAULT 0,
	[bitSign5] bit NOT NULL DEFAULT 0,
	[bitSign6] bit NOT NULL DEFAULT 0,
	[bitSign7] bit NOT NULL DEFAULT 0,
	[bitSign8] bit NOT NULL DEFAULT 0,
	[bitSign9] bit NOT NULL DEFAULT 0,
	[bitSign10] bit NOT NULL DEFAULT 0,
	[numPriceInPoints] float NULL,
	[intCanBuyForPoints] smallint NULL,
	[numPointsGain] float NULL,
	[intAGIDTemplateProduct] int NULL
)
GO

CREATE TABLE [dbo].[ProductBase] (
	[intIDProductBase] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strCatalogueNumber] nvarchar(4000) NULL,
	[intType] smallint NULL,
	[intKind] smallint NULL,
	[numGuarantee] float NULL,
	[numDeliveryTime] float NULL,
	[numPiecesInPackage] float NULL,
	[bitAlwaysSeparatePack] bit NOT NULL DEFAULT 0,
	[bitAllInOnePack] bit NOT NULL DEFAULT 0,
	[numNumber1] float NULL,
	[numNumber2] float NULL,
	[numNumber3] float NULL,
	[numNumber4] float NULL,
	[numNumber5] float NULL,
	[datDate1] datetime NULL,
	[datDate2] datetime NULL,
	[datDate3] datetime NULL
)
GO

CREATE TABLE [dbo].[ProductBaseLangAttrs] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strKeywords] nvarchar(4000) NULL,
	[strDescription] nvarchar(4000) NULL,
	[strEnhancedDescription] nvarchar(4000) NULL,
	[intIDLanguage] int NULL,
	[intIDProductBase] int NULL,
	[strFriendlyName] nvarchar(4000) NULL,
	[strAutoFriendlyName] nvarchar(4000) NULL,
	[strTitle] nvarchar(4000) NULL,
	[strPageDescription] nvarchar(4000) NULL,
	[strText1] nvarchar(4000) NULL,
	[strText2] nvarchar(4000) NULL,
	[strText3] nvarchar(4000) NULL,
	[strText4] nvarchar(4000) NULL,
	[strText5] nvarchar(4000) NULL,
	[strText6] nvarchar(4000) NULL,
	[strText7] nvarchar(4000) NULL,
	[strText8] nvarchar(4000) NULL,
	[strText9] nvarchar(4000) NULL,
	[strText10] nvarchar(4000) NULL,
	[bitDisabled] bit NOT NULL DEFAULT 0,
	[strEnhancedName] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[Price] (
	[intIDPrice] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[numValue] float NULL,
	[numValueWithVat] float NULL,
	[intIDCurrency] int NULL,
	[intIDProduct] int NULL,
	[intIDPriceList] int NULL,
	[numMinAmount] float NULL
)
GO

CREATE TABLE [dbo].[Inlevels] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDLevel] int NULL,
	[intIDProduct] int NULL,
	[bitInherited] bit NOT NULL DEFAULT 0,
	[bitHidden] bit NOT NULL DEFAULT 0,
	[bitSaleForbidden] bit NOT NULL DEFAULT 0
)
GO

/* codebooks of the catalogue (manufacturers, suppliers, properties and their groups, component
   groups) and the product's relations to other products and its properties */
CREATE TABLE [dbo].[Manufacturer] (
	[intIDManufacturer] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(255) NULL,
	[strLogo] nvarchar(4000) NULL,
	[strIDLogo] nvarchar(100) NULL,
	[strLink] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[Supplier] (
	[intIDSupplier] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strName] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[PropertyGroup] (
	[intIDPropertyGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDLanguageDependant] int NULL
)
GO

CREATE TABLE [dbo].[Property] (
	[intIDProperty] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDLanguageDependant] int NULL,
	[strUnit] nvarchar(50) NULL,
	[bitMustChoose] bit NOT NULL DEFAULT 0,
	[bitAllowOwnTextValue] bit NOT NULL DEFAULT 0,
	[bitWriteToOrder] bit NOT NULL DEFAULT 0,
	[datDateFrom] datetime NULL,
	[datDateTo] datetime NULL,
	[numDateStep] float NULL,
	[numNumberFrom] float NULL,
	[numNumberTo] float NULL,
	[numNumberStep] float NULL,
	[datDefaultDate] datetime NULL,
	[numDefaultNumber] float NULL,
	[intIDDefaultPropertyTextValue] int NULL,
	[bitDefaultBool] bit NOT NULL DEFAULT 0,
	[intType] smallint NULL,
	[bitParamSearchDisabled] bit NOT NULL DEFAULT 0,
	[intParamSearchControlType] smallint NULL
)
GO

CREATE TABLE [dbo].[PropertyInPropertyGroup] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDPropertyGroup] int NULL,
	[intIDProperty] int NULL
)
GO

CREATE TABLE [dbo].[ComponentGroup] (
	[intIDComponentGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strDescription] nvarchar(4000) NULL,
	[intIDComponentGroupName] int NULL,
	[intIDLanguageDependant] int NULL
)
GO

/* intSignificance: CoupledProduct.EnumCoupledSignficance (3 recommended, 4 specially recommended, 5 alternative, ...) */
CREATE TABLE [dbo].[CoupledProduct] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intSignificance] smallint NULL,
	[intIDProduct] int NULL,
	[intIDCoupledProduct] int NULL,
	[intOrdering] smallint NULL
)
GO

CREATE TABLE [dbo].[ProductPropertyRefinement] (
	[intIDProductPropertyRefinement] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDProperty] int NULL,
	[intIDProduct] int NULL,
	[numIntervalStep] float NULL,
	[numIntervalStepExtraCharge] float NULL,
	[numInitialCharge] float NULL,
	[datDateFrom] datetime NULL,
	[datDateTo] datetime NULL,
	[numDateStep] float NULL,
	[numNumberFrom] float NULL,
	[numNumberTo] float NULL,
	[numNumberStep] float NULL,
	[datDefaultDate] datetime NULL,
	[numDefaultNumber] float NULL,
	[intIDDefaultPropertyTextValue] int NULL,
	[bitDefaultBool] bit NULL,
	[bitMustChoose] bit NULL,
	[bitSelectable] bit NOT NULL DEFAULT 0,
	[intOrdering] int NULL
)
GO

CREATE TABLE [dbo].[Discount] (
	[intIDDiscount] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intDiscountType] smallint NULL,
	[numValue] float NULL,
	[numValueWithVat] float NULL,
	[bitIsAbsolute] bit NOT NULL DEFAULT 0,
	[datValidSince] datetime NULL,
	[datValidThru] datetime NULL,
	[numMinimumAmount] float NULL,
	[numMinimumPrice] float NULL,
	[numMaximumAmount] float NULL,
	[numMaximumPrice] float NULL,
	[intAmountDiscountApplicationRule] smallint NULL,
	[intIDLevel] int NULL
)
GO

CREATE TABLE [dbo].[ProductInDiscount] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDDiscount] int NULL,
	[intIDProduct] int NULL
)
GO

/* payment and delivery methods of the shop (the Heureka cart binds them; orders use them) */
CREATE TABLE [dbo].[PaymentMethod] (
	[intIDPaymentMethod] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[bitUsageEnabled] bit NOT NULL DEFAULT 0,
	[numPaymentPrice] float NULL,
	[numPaymentPriceWithVat] float NULL,
	[numPaymentDiscount] float NULL,
	[intIDLanguageDependant] int NULL,
	[intIDCurrency] int NULL,
	[intIDVATRate] int NULL,
	[intAccountType] smallint NULL,
	[intIDParentPayment] int NULL,
	[numMinPrice] float NULL,
	[numMaxPrice] float NULL
)
GO
CREATE TABLE [dbo].[DeliveryMethod] (
	[intIDDeliveryMethod] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[bitUsageEnabled] bit NOT NULL DEFAULT 0,
	[bitMustSetPostageAndPackingPrices] bit NOT NULL DEFAULT 0,
	[bitAlwaysUsePostageLumpPrice] bit NOT NULL DEFAULT 0,
	[intPostageIntervalsBy] smallint NULL,
	[numPackingLumpPrice] float NULL,
	[numPackingLumpPriceWithVAT] float NULL,
	[bitAlwaysUsePackingLumpPrice] bit NOT NULL DEFAULT 0,
	[intPackingIntervalsBy] smallint NULL,
	[intIDPackingVATRate] int NULL,
	[intIDPostageVATRate] int NULL,
	[intIDLanguageDependant] int NULL,
	[numMaxWeight] float NULL,
	[numMinWeight] float NULL,
	[numMaxPrice] float NULL,
	[numMinPrice] float NULL,
	[intAccountType] smallint NULL
)
GO

/* =============================================================================================
	Catalogue module: orders, their addresses and ordered products (with the counter of the
	order's document number), as the shop's orders and the auctions' deals make them
============================================================================================= */
CREATE TABLE [dbo].[Order] (
	[intIDOrder] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strDocumentNumber] nvarchar(4000) NULL,
	[strSubjectInfo] nvarchar(4000) NULL,
	[datCreatedOn] datetime NULL,
	[datAcceptedOn] datetime NULL,
	[datExecutedOn] datetime NULL,
	[datCancelPossibleTill] datetime NULL,
	[datExpiresOn] datetime NULL,
	[intOrderState] smallint NULL,
	[bitCancelRequested] bit NOT NULL DEFAULT 0,
	[bitCancelDueToMergeRequested] bit NOT NULL DEFAULT 0,
	[bitSequentialExecutionRequested] bit NOT NULL DEFAULT 0,
	[bitExecuteSequentially] bit NOT NULL DEFAULT 0,
	[bitAccounted] bit NOT NULL DEFAULT 0,
	[numExchangeRateUsedForConversion] float NULL,
	[strComment] nvarchar(4000) NULL,
	[numCustomerPrice] float NULL,
	[numCustomerPriceWithVAT] float NULL,
	[numCustomerPriceAndPostagePacking] float NULL,
	[numCustomerPriceAndPostagePackingWithVAT] float NULL,
	[numCustomerPriceAndPayment] float NULL,
	[numCustomerPriceAndPaymentWithVAT] float NULL,
	[numMerchantPrice] float NULL,
	[numMerchantPriceWithVAT] float NULL,
	[numMerchantPriceAndPostagePacking] float NULL,
	[numMerchantPriceAndPostagePackingWithVAT] float NULL,
	[numMerchantPriceAndPayment] float NULL,
	[numMerchantPriceAndPaymentWithVAT] float NULL,
	[intIDCurrency] int NULL,
	[intIDRootCurrency] int NULL,
	[intIDOrderingAccount] int NULL,
	[intIDAccountPartner] int NULL,
	[intIDMergingOrder] int NULL,
	[intIDDeliveryAddress] int NULL,
	[intIDInvoiceAddress] int NULL,
	[intInnerOrderState] int NULL,
	[bitPreOrder] bit NOT NULL DEFAULT 0,
	[strExtraPay] nvarchar(4000) NULL,
	[strLanguageCode] nvarchar(4000) NULL,
	[strIPAddress] nvarchar(4000) NULL,
	[intIDAuctionTransaction] int NULL,
	[intIDAuctionProvider] int NULL,
	[intIDVisit] int NULL,
	[strDomain] nvarchar(4000) NULL,
	[strReport] nvarchar(4000) NULL,
	[numUsedPoints] float NULL,
	[numGainedPoints] float NULL,
	[numVolumeDiscountValue] float NULL,
	[numOtherDiscountsValue] float NULL,
	[numVolumeDiscountValueWithVat] float NULL,
	[numOtherDiscountsValueWithVat] float NULL,
	[bitCreatedByAdmin] bit NOT NULL DEFAULT 0,
	[intDocumentCounter] int NULL
)
GO

CREATE TABLE [dbo].[Address] (
	[intIDAddress] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strFirstName] nvarchar(4000) NULL,
	[strSurname] nvarchar(4000) NULL,
	[strPreAcademic] nvarchar(4000) NULL,
	[strPostAcademic] nvarchar(4000) NULL,
	[strStreet] nvarchar(4000) NULL,
	[strStreetNo] nvarchar(4000) NULL,
	[strStreetNo2] nvarchar(4000) NULL,
	[strCity] nvarchar(4000) NULL,
	[strZipCode] nvarchar(4000) NULL,
	[strState] nvarchar(4000) NULL,
	[strEmail] nvarchar(4000) NULL,
	[strFax] nvarchar(4000) NULL,
	[strPhone] nvarchar(4000) NULL,
	[strCellPhone] nvarchar(4000) NULL,
	[intIDCountry] int NULL,
	[strFirmName] nvarchar(4000) NULL,
	[strCompanyID] nvarchar(4000) NULL,
	[strTaxID] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[OrderedProductBase] (
	[intIDOrderedProductBase] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[numVATRate] float NULL,
	[numCataloguePrice] float NULL,
	[numCataloguePriceWithVAT] float NULL,
	[numPieces] float NULL,
	[numPiecePrice] float NULL,
	[numPiecePriceWithVAT] float NULL,
	[numAllPiecesPrice] float NULL,
	[numAllPiecesPriceWithVAT] float NULL,
	[intIDVATRate] int NULL,
	[intIDStoreroom] int NULL,
	[strCatalogueNumber] nvarchar(4000) NULL,
	[strProductNameForMerch] nvarchar(4000) NULL,
	[strProductNameForCust] nvarchar(4000) NULL,
	[strIDES] nvarchar(4000) NULL,
	[strMeasurementUnit] nvarchar(4000) NULL,
	[strExtraPay] nvarchar(4000) NULL,
	[strEAN] nvarchar(4000) NULL,
	[strProductNo] nvarchar(4000) NULL,
	[strUserField1] nvarchar(4000) NULL,
	[strUserField2] nvarchar(4000) NULL,
	[strUserField3] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[OrderedProduct] (
	[intIDOrderedProduct] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[bitCancelled] bit NOT NULL DEFAULT 0,
	[bitWasInOriginalOrder] bit NOT NULL DEFAULT 0,
	[intIDOrder] int NULL,
	[intIDProduct] int NULL,
	[intIDOrderedProductBase] int NULL,
	[numPieces] float NULL,
	[numPiecePrice] float NULL,
	[numPiecePriceWithVAT] float NULL,
	[numAllPiecesPrice] float NULL,
	[numAllPiecesPriceWithVAT] float NULL,
	[bitBuyedForPoints] bit NOT NULL DEFAULT 0,
	[numPriceInPoints] float NULL,
	[numOtherDiscountsValue] float NULL,
	[numOtherDiscountsValueWithVat] float NULL
)
GO

/* an ordered product's chosen properties and the components of an ordered assembly */
CREATE TABLE [dbo].[DecidedProductProperty] (
	[intIDDecidedProductProperty] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[datChosenDateValue] datetime NULL,
	[numChosenFloatValue] float NULL,
	[bitChosenBoolValue] bit NOT NULL DEFAULT 0,
	[numCharge] float NULL,
	[numChargeWithVat] float NULL,
	[intIDOrderedProductBase] int NULL,
	[intIDProperty] int NULL,
	[intType] smallint NULL,
	[strChosenStringValueForMerch] nvarchar(4000) NULL,
	[strChosenStringValueForCust] nvarchar(4000) NULL,
	[strPropertyNameForMerch] nvarchar(4000) NULL,
	[strPropertyNameForCust] nvarchar(4000) NULL,
	[intIDChosenTextValue] int NULL
)
GO

CREATE TABLE [dbo].[ComponentOfOrderedProduct] (
	[intIDComponentOfOrderedProduct] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strComponentGroupNameForMerch] nvarchar(4000) NULL,
	[strComponentGroupNameForCust] nvarchar(4000) NULL,
	[intIDComponentOfProduct] int NULL,
	[intIDProduct] int NULL,
	[intIDOrderedProductBase] int NULL,
	[intIDOrderedProduct] int NULL,
	[intIDComponentGroup] int NULL,
	[strGuid] nvarchar(100) NULL
)
GO

/* =============================================================================================
	Customers (Designer's Accounts module, 002): an account's subject with its firm and optional
	fields, account groups and the accounts in them, discounts of a rights holder
============================================================================================= */
CREATE TABLE [dbo].[Subject] (
	[intIDSubject] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDContactAddress] int NULL,
	[intIDDeliveryAddress] int NULL,
	[intIDInvoiceAddress] int NULL,
	[intIDFirm] int NULL
)
GO

CREATE TABLE [dbo].[Firm] (
	[intIDFirm] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strCompanyName] nvarchar(4000) NULL,
	[strCompanyID] nvarchar(4000) NULL,
	[strTaxID] nvarchar(4000) NULL,
	[intIDFirmAddress] int NULL,
	[bitTaxPayer] bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE [dbo].[AccountGroup] (
	[intIDAccountGroup] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intType] smallint NULL,
	[intIDRightsHolder] int NULL,
	[intIDPriceList] int NULL
)
GO

CREATE TABLE [dbo].[AccountInAccountGroup] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDAccount] int NULL,
	[intIDAccountGroup] int NULL
)
GO

CREATE TABLE [dbo].[SubjectOptionalField] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strValue] nvarchar(4000) NULL,
	[intIDSubject] int NULL
)
GO

CREATE TABLE [dbo].[DiscountForRightsHolder] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDRightsHolder] int NULL,
	[intIDDiscount] int NULL
)
GO

-- h080 (Money S3 / Money S5 connector modules 080, 082): the connectors' shop-id <-> accounting-id relations
-- (017 DataConnectorRelationDatabase; ids kept as text, one set per connector name)
CREATE TABLE [dbo].[DataConnectorRelationDatabase] (
	[intIDRow] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[RelationTable] nvarchar(100) NOT NULL,
	[ExternalID] nvarchar(255) NOT NULL,
	[InShopID] nvarchar(255) NOT NULL,
	[ConnectorName] nvarchar(100) NOT NULL,
	[Updated] datetime NULL
)
GO

-- h083c (Orders module 083): the payment and delivery methods of an order and its optional fields
-- (Order.OrderPaymentMethods, OrderDeliveryMethods, OrderOptionalFields, which the order detail reads)
CREATE TABLE [dbo].[OrderPaymentMethod] (
	[intIDOrderPaymentMethod] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strNameForCust] nvarchar(4000) NULL,
	[strNameForMerch] nvarchar(4000) NULL,
	[numPriceExcludingFee] float NULL,
	[numPriceExcludingFeeWithVAT] float NULL,
	[numFee] float NULL,
	[numFeeWithVAT] float NULL,
	[numVATRate] float NULL,
	[numPaidAmount] float NULL,
	[datPaymentIssuedOn] datetime NULL,
	[datPaymentAcceptedOn] datetime NULL,
	[strVarSymbol] nvarchar(4000) NULL,
	[intPaymentState] smallint NULL,
	[intInnerPaymentState] smallint NULL,
	[bitIssuedByCustomer] bit NOT NULL DEFAULT 0,
	[intIDOrder] int NULL,
	[intIDPaymentMethod] int NULL,
	[bitRefused] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[OrderDeliveryMethod] (
	[intIDOrderDeliveryMethod] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[strNameForCust] nvarchar(4000) NULL,
	[strNameForMerch] nvarchar(4000) NULL,
	[numPostageVATRate] float NULL,
	[numPackingVATRate] float NULL,
	[numPostagePrice] float NULL,
	[numPostagePriceWithVAT] float NULL,
	[numPackingPrice] float NULL,
	[numPackingPriceWithVAT] float NULL,
	[numSumPrice] float NULL,
	[numSumPriceWithVAT] float NULL,
	[intDeliveryState] smallint NULL,
	[strPackagesInfo] nvarchar(4000) NULL,
	[bitOriginallyConfirmedByCustomer] bit NOT NULL DEFAULT 0,
	[bitDeliveryCancelled] bit NOT NULL DEFAULT 0,
	[intIDOrder] int NULL,
	[intIDDeliveryMethod] int NULL,
	[strShippingCode] nvarchar(4000) NULL,
	[strIDDeliveryPoint] nvarchar(4000) NULL,
	[strDeliveryPointName] nvarchar(4000) NULL
)
GO

CREATE TABLE [dbo].[OrderOptionalField] (
	[intIDOrderOptionalField] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(4000) NULL,
	[strValue] nvarchar(4000) NULL,
	[intIDOrder] int NULL
)
GO

/* =============================================================================================
	004 / 003 auction module: tables of Quaretix.InShop.Modules.Aukro (auction providers, their
	categories and attributes with options, auctions with their parameters, deals, category
	mappings). Its procedures are at the end of objectsdb.sql.
============================================================================================= */

CREATE TABLE [dbo].[Aukro_Provider] (
	[intIDProvider] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intCountryCode] int NULL,
	[strName] nvarchar(100) NULL,
	[strUserName] nvarchar(100) NULL,
	[strUserPassword] nvarchar(100) NULL,
	[strAttributeVersion] nvarchar(50) NULL,
	[strCategoryVersion] nvarchar(50) NULL,
	[strWebAPIkey] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Aukro_Auction] (
	[intIDAuction] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDProduct] int NULL,
	[intIDProviderAuction] bigint NULL,
	[intStatus] int NULL,
	[intIDProvider] int NULL,
	[intIDAuctionCategory] int NULL,
	[datBegin] datetime NULL,
	[datEnd] datetime NULL,
	[intQuantityAct] int NULL,
	[intQuantityStart] int NULL,
	[numPriceAct] float NULL,
	[numPriceStart] float NULL,
	[numPriceBuyNow] float NULL
)
GO

CREATE TABLE [dbo].[Aukro_AuctionProperty] (
	[intIDAuctionProperty] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDAuction] int NULL,
	[intIDProviderAttribute] int NULL,
	[intIDAttributeColumn] int NULL,
	[strValue] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[Aukro_AuctionCategory] (
	[intIDAuctionCategory] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strName] nvarchar(255) NULL,
	[intIDParentCategory] int NULL,
	[intIDProvider] int NULL,
	[intPosition] int NULL,
	[intIDCategory_Aukro] int NULL
)
GO

CREATE TABLE [dbo].[Aukro_AttributeColumn] (
	[intIDAttributeColumn] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDProvider] int NULL,
	[intAuctionFID] int NULL,
	[intIDCategory] int NULL,
	[intIDType] int NULL,
	[strTitle] nvarchar(255) NULL,
	[strDescription] nvarchar(1000) NULL,
	[strUnit] nvarchar(50) NULL,
	[strDefaultValue] nvarchar(max) NULL,
	[strInShopMapping] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[Aukro_AttributeColumnOption] (
	[intIDAttributeColumnOption] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDAttributeColumn] int NULL,
	[strDescription] nvarchar(255) NULL,
	[intPosition] int NULL,
	[strValue] nvarchar(255) NULL,
	[strInShopValue] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[Aukro_AuctionDeal] (
	[intIDDeal] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDISObject] int NULL,
	[intIDAuction] int NULL,
	[intDealAukroID] int NULL,
	[intEventType] int NULL,
	[intIDProvider] int NULL,
	[intIDOrder] int NULL,
	[intIDTransaction] int NULL,
	[datWIN] datetime NULL,
	[datDELIVERYFILL] datetime NULL,
	[datCANCELED] datetime NULL,
	[datPAYD] datetime NULL,
	[intBuyerAukroID] int NULL,
	[strObjectDescription] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[Aukro_CategoryMapping] (
	[intIDCategoryMapping] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[intIDAuctionCategory] int NULL,
	[intIDInShopCategory] int NULL
)
GO

