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
	the web shop logs its visitors in with (password "guest"). Nest 1 is the "Server" nest that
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
VALUES (1, 1, GETDATE(), GETDATE(), 0, 1, N'GUEST', 1)
SET @intIDISObject = SCOPE_IDENTITY()
INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [strPassword], [datPasswordChanged], [intLoginAttempts], [bitDisabled], [intIDRightsHolder], [intIDRole], [datRegistrationDate])
VALUES (@intIDISObject, N'GUEST', N'0AkaD+KyCTTYi0YGhPWXiQ==', GETDATE(), 0, 0, @intIDRightsHolder, 1, GETDATE())
GO
