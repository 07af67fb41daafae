/*
	aukro.sql - the tables and stored procedures of the auction module (part 003,
	Quaretix.InShop.Modules.Aukro): auction providers (accounts at the auction site), their auction
	categories and attributes with options, auctions with their parameters, deals and category
	mappings. Runs in the shop database after installdb.sql and objectsdb.sql, batch by batch (GO).
	Objects with an ISObject (provider 7001, auction 7002, deal 7003) are marked deleted unless
	@bitforceDelete.
*/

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

/* ---------------------------------------------------------------------------------------------
	AuctionProvider (Aukro_Provider)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_Provider]
	@intIDProvider int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProvider],
		T.[intIDISObject],
		T.[intCountryCode],
		T.[strName],
		T.[strUserName],
		T.[strUserPassword],
		T.[strAttributeVersion],
		T.[strCategoryVersion],
		T.[strWebAPIkey],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_Provider] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProvider] = @intIDProvider
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_Provider_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProvider],
		T.[intIDISObject],
		T.[intCountryCode],
		T.[strName],
		T.[strUserName],
		T.[strUserPassword],
		T.[strAttributeVersion],
		T.[strCategoryVersion],
		T.[strWebAPIkey],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_Provider] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_Provider]
	@intIDISObject int,
	@intCountryCode int,
	@strName nvarchar(100),
	@strUserName nvarchar(100),
	@strUserPassword nvarchar(100),
	@strAttributeVersion nvarchar(50),
	@strCategoryVersion nvarchar(50),
	@strWebAPIkey nvarchar(100)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_Provider] ([intIDISObject], [intCountryCode], [strName], [strUserName], [strUserPassword], [strAttributeVersion], [strCategoryVersion], [strWebAPIkey])
	VALUES (@intIDISObject, @intCountryCode, @strName, @strUserName, @strUserPassword, @strAttributeVersion, @strCategoryVersion, @strWebAPIkey)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_Provider]
	@intIDProvider int,
	@intCountryCode int,
	@strName nvarchar(100),
	@strUserName nvarchar(100),
	@strUserPassword nvarchar(100),
	@strAttributeVersion nvarchar(50),
	@strCategoryVersion nvarchar(50),
	@strWebAPIkey nvarchar(100)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_Provider] SET
		[intCountryCode] = @intCountryCode,
		[strName] = @strName,
		[strUserName] = @strUserName,
		[strUserPassword] = @strUserPassword,
		[strAttributeVersion] = @strAttributeVersion,
		[strCategoryVersion] = @strCategoryVersion,
		[strWebAPIkey] = @strWebAPIkey
	WHERE [intIDProvider] = @intIDProvider
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_Provider]
	@intIDProvider int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Aukro_Provider] WHERE [intIDProvider] = @intIDProvider
		DELETE FROM [dbo].[Aukro_Provider] WHERE [intIDProvider] = @intIDProvider
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Aukro_Provider] WHERE [intIDProvider] = @intIDProvider)
GO

/* ---------------------------------------------------------------------------------------------
	Auction (Aukro_Auction)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_Auction]
	@intIDAuction int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAuction],
		T.[intIDISObject],
		T.[intIDProduct],
		T.[intIDProviderAuction],
		T.[intStatus],
		T.[intIDProvider],
		T.[intIDAuctionCategory],
		T.[datBegin],
		T.[datEnd],
		T.[intQuantityAct],
		T.[intQuantityStart],
		T.[numPriceAct],
		T.[numPriceStart],
		T.[numPriceBuyNow],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_Auction] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDAuction] = @intIDAuction
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_Auction_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAuction],
		T.[intIDISObject],
		T.[intIDProduct],
		T.[intIDProviderAuction],
		T.[intStatus],
		T.[intIDProvider],
		T.[intIDAuctionCategory],
		T.[datBegin],
		T.[datEnd],
		T.[intQuantityAct],
		T.[intQuantityStart],
		T.[numPriceAct],
		T.[numPriceStart],
		T.[numPriceBuyNow],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_Auction] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_Auction_ByProvider]
	@intIDProvider int,
	@intIDProviderAuction bigint
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAuction],
		T.[intIDISObject],
		T.[intIDProduct],
		T.[intIDProviderAuction],
		T.[intStatus],
		T.[intIDProvider],
		T.[intIDAuctionCategory],
		T.[datBegin],
		T.[datEnd],
		T.[intQuantityAct],
		T.[intQuantityStart],
		T.[numPriceAct],
		T.[numPriceStart],
		T.[numPriceBuyNow],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_Auction] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProvider] = @intIDProvider AND T.[intIDProviderAuction] = @intIDProviderAuction AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_Auction]
	@intIDISObject int,
	@intIDProduct int,
	@intIDProviderAuction bigint,
	@intStatus int,
	@intIDProvider int,
	@intIDAuctionCategory int,
	@datBegin datetime,
	@datEnd datetime,
	@intQuantityAct int,
	@intQuantityStart int,
	@numPriceAct float,
	@numPriceStart float,
	@numPriceBuyNow float
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_Auction] ([intIDISObject], [intIDProduct], [intIDProviderAuction], [intStatus], [intIDProvider], [intIDAuctionCategory], [datBegin], [datEnd], [intQuantityAct], [intQuantityStart], [numPriceAct], [numPriceStart], [numPriceBuyNow])
	VALUES (@intIDISObject, @intIDProduct, @intIDProviderAuction, @intStatus, @intIDProvider, @intIDAuctionCategory, @datBegin, @datEnd, @intQuantityAct, @intQuantityStart, @numPriceAct, @numPriceStart, @numPriceBuyNow)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_Auction]
	@intIDAuction int,
	@intIDProduct int,
	@intIDProviderAuction bigint,
	@intStatus int,
	@intIDProvider int,
	@intIDAuctionCategory int,
	@datBegin datetime,
	@datEnd datetime,
	@intQuantityAct int,
	@intQuantityStart int,
	@numPriceAct float,
	@numPriceStart float,
	@numPriceBuyNow float
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_Auction] SET
		[intIDProduct] = @intIDProduct,
		[intIDProviderAuction] = @intIDProviderAuction,
		[intStatus] = @intStatus,
		[intIDProvider] = @intIDProvider,
		[intIDAuctionCategory] = @intIDAuctionCategory,
		[datBegin] = @datBegin,
		[datEnd] = @datEnd,
		[intQuantityAct] = @intQuantityAct,
		[intQuantityStart] = @intQuantityStart,
		[numPriceAct] = @numPriceAct,
		[numPriceStart] = @numPriceStart,
		[numPriceBuyNow] = @numPriceBuyNow
	WHERE [intIDAuction] = @intIDAuction
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_Auction]
	@intIDAuction int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Aukro_Auction] WHERE [intIDAuction] = @intIDAuction
		DELETE FROM [dbo].[Aukro_Auction] WHERE [intIDAuction] = @intIDAuction
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Aukro_Auction] WHERE [intIDAuction] = @intIDAuction)
GO

/* ---------------------------------------------------------------------------------------------
	AuctionProperty (Aukro_AuctionProperty)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionProperty]
	@intIDAuctionProperty int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAuctionProperty],
		T.[intIDAuction],
		T.[intIDProviderAttribute],
		T.[intIDAttributeColumn],
		T.[strValue]
	FROM [dbo].[Aukro_AuctionProperty] T
	WHERE T.[intIDAuctionProperty] = @intIDAuctionProperty
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_AuctionProperty]
	@intIDAuction int,
	@intIDProviderAttribute int,
	@intIDAttributeColumn int,
	@strValue nvarchar(max)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_AuctionProperty] ([intIDAuction], [intIDProviderAttribute], [intIDAttributeColumn], [strValue])
	VALUES (@intIDAuction, @intIDProviderAttribute, @intIDAttributeColumn, @strValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_AuctionProperty]
	@intIDAuctionProperty int,
	@intIDAuction int,
	@intIDProviderAttribute int,
	@intIDAttributeColumn int,
	@strValue nvarchar(max)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AuctionProperty] SET
		[intIDAuction] = @intIDAuction,
		[intIDProviderAttribute] = @intIDProviderAttribute,
		[intIDAttributeColumn] = @intIDAttributeColumn,
		[strValue] = @strValue
	WHERE [intIDAuctionProperty] = @intIDAuctionProperty
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_AuctionProperty]
	@intIDAuctionProperty int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Aukro_AuctionProperty] WHERE [intIDAuctionProperty] = @intIDAuctionProperty
GO

/* ---------------------------------------------------------------------------------------------
	AuctionCategory (Aukro_AuctionCategory)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionCategory]
	@intIDAuctionCategory int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAuctionCategory],
		T.[strName],
		T.[intIDParentCategory],
		T.[intIDProvider],
		T.[intPosition],
		T.[intIDCategory_Aukro]
	FROM [dbo].[Aukro_AuctionCategory] T
	WHERE T.[intIDAuctionCategory] = @intIDAuctionCategory
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_AuctionCategory]
	@strName nvarchar(255),
	@intIDParentCategory int,
	@intIDProvider int,
	@intPosition int,
	@intIDCategory_Aukro int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_AuctionCategory] ([strName], [intIDParentCategory], [intIDProvider], [intPosition], [intIDCategory_Aukro])
	VALUES (@strName, @intIDParentCategory, @intIDProvider, @intPosition, @intIDCategory_Aukro)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_AuctionCategory]
	@intIDAuctionCategory int,
	@strName nvarchar(255),
	@intIDParentCategory int,
	@intIDProvider int,
	@intPosition int,
	@intIDCategory_Aukro int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AuctionCategory] SET
		[strName] = @strName,
		[intIDParentCategory] = @intIDParentCategory,
		[intIDProvider] = @intIDProvider,
		[intPosition] = @intPosition,
		[intIDCategory_Aukro] = @intIDCategory_Aukro
	WHERE [intIDAuctionCategory] = @intIDAuctionCategory
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_AuctionCategory]
	@intIDAuctionCategory int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Aukro_AuctionCategory] WHERE [intIDAuctionCategory] = @intIDAuctionCategory
GO

/* ---------------------------------------------------------------------------------------------
	AttributeColumn (Aukro_AttributeColumn)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AttributeColumn]
	@intIDAttributeColumn int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAttributeColumn],
		T.[intIDProvider],
		T.[intAuctionFID],
		T.[intIDCategory],
		T.[intIDType],
		T.[strTitle],
		T.[strDescription],
		T.[strUnit],
		T.[strDefaultValue],
		T.[strInShopMapping]
	FROM [dbo].[Aukro_AttributeColumn] T
	WHERE T.[intIDAttributeColumn] = @intIDAttributeColumn
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_AttributeColumn_ByProvider]
	@intIDProvider int,
	@intAuctionFID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAttributeColumn],
		T.[intIDProvider],
		T.[intAuctionFID],
		T.[intIDCategory],
		T.[intIDType],
		T.[strTitle],
		T.[strDescription],
		T.[strUnit],
		T.[strDefaultValue],
		T.[strInShopMapping]
	FROM [dbo].[Aukro_AttributeColumn] T
	WHERE T.[intIDProvider] = @intIDProvider AND T.[intAuctionFID] = @intAuctionFID
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_AttributeColumn]
	@intIDProvider int,
	@intAuctionFID int,
	@intIDCategory int,
	@intIDType int,
	@strTitle nvarchar(255),
	@strDescription nvarchar(1000),
	@strUnit nvarchar(50),
	@strDefaultValue nvarchar(max),
	@strInShopMapping nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_AttributeColumn] ([intIDProvider], [intAuctionFID], [intIDCategory], [intIDType], [strTitle], [strDescription], [strUnit], [strDefaultValue], [strInShopMapping])
	VALUES (@intIDProvider, @intAuctionFID, @intIDCategory, @intIDType, @strTitle, @strDescription, @strUnit, @strDefaultValue, @strInShopMapping)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_AttributeColumn]
	@intIDAttributeColumn int,
	@intIDProvider int,
	@intAuctionFID int,
	@intIDCategory int,
	@intIDType int,
	@strTitle nvarchar(255),
	@strDescription nvarchar(1000),
	@strUnit nvarchar(50),
	@strDefaultValue nvarchar(max),
	@strInShopMapping nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AttributeColumn] SET
		[intIDProvider] = @intIDProvider,
		[intAuctionFID] = @intAuctionFID,
		[intIDCategory] = @intIDCategory,
		[intIDType] = @intIDType,
		[strTitle] = @strTitle,
		[strDescription] = @strDescription,
		[strUnit] = @strUnit,
		[strDefaultValue] = @strDefaultValue,
		[strInShopMapping] = @strInShopMapping
	WHERE [intIDAttributeColumn] = @intIDAttributeColumn
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_AttributeColumn]
	@intIDAttributeColumn int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Aukro_AttributeColumn] WHERE [intIDAttributeColumn] = @intIDAttributeColumn
GO

/* ---------------------------------------------------------------------------------------------
	AttributeColumnOption (Aukro_AttributeColumnOption)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AttributeColumnOption]
	@intIDAttributeColumnOption int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAttributeColumnOption],
		T.[intIDAttributeColumn],
		T.[strDescription],
		T.[intPosition],
		T.[strValue],
		T.[strInShopValue]
	FROM [dbo].[Aukro_AttributeColumnOption] T
	WHERE T.[intIDAttributeColumnOption] = @intIDAttributeColumnOption
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_AttributeColumnOption]
	@intIDAttributeColumn int,
	@strDescription nvarchar(255),
	@intPosition int,
	@strValue nvarchar(255),
	@strInShopValue nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_AttributeColumnOption] ([intIDAttributeColumn], [strDescription], [intPosition], [strValue], [strInShopValue])
	VALUES (@intIDAttributeColumn, @strDescription, @intPosition, @strValue, @strInShopValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_AttributeColumnOption]
	@intIDAttributeColumnOption int,
	@intIDAttributeColumn int,
	@strDescription nvarchar(255),
	@intPosition int,
	@strValue nvarchar(255),
	@strInShopValue nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AttributeColumnOption] SET
		[intIDAttributeColumn] = @intIDAttributeColumn,
		[strDescription] = @strDescription,
		[intPosition] = @intPosition,
		[strValue] = @strValue,
		[strInShopValue] = @strInShopValue
	WHERE [intIDAttributeColumnOption] = @intIDAttributeColumnOption
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_AttributeColumnOption]
	@intIDAttributeColumnOption int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Aukro_AttributeColumnOption] WHERE [intIDAttributeColumnOption] = @intIDAttributeColumnOption
GO

/* ---------------------------------------------------------------------------------------------
	AuctionDeal (Aukro_AuctionDeal)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionDeal]
	@intIDDeal int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDeal],
		T.[intIDISObject],
		T.[intIDAuction],
		T.[intDealAukroID],
		T.[intEventType],
		T.[intIDProvider],
		T.[intIDOrder],
		T.[intIDTransaction],
		T.[datWIN],
		T.[datDELIVERYFILL],
		T.[datCANCELED],
		T.[datPAYD],
		T.[intBuyerAukroID],
		T.[strObjectDescription],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_AuctionDeal] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDDeal] = @intIDDeal
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionDeal_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDeal],
		T.[intIDISObject],
		T.[intIDAuction],
		T.[intDealAukroID],
		T.[intEventType],
		T.[intIDProvider],
		T.[intIDOrder],
		T.[intIDTransaction],
		T.[datWIN],
		T.[datDELIVERYFILL],
		T.[datCANCELED],
		T.[datPAYD],
		T.[intBuyerAukroID],
		T.[strObjectDescription],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_AuctionDeal] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionDeal_ByProvider]
	@intIDProvider int,
	@intDealAukroID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDeal],
		T.[intIDISObject],
		T.[intIDAuction],
		T.[intDealAukroID],
		T.[intEventType],
		T.[intIDProvider],
		T.[intIDOrder],
		T.[intIDTransaction],
		T.[datWIN],
		T.[datDELIVERYFILL],
		T.[datCANCELED],
		T.[datPAYD],
		T.[intBuyerAukroID],
		T.[strObjectDescription],
		ISO.[intIDISObject] AS [ISO_intIDISObject],
		ISO.[intIDISObjectType] AS [ISO_intIDISObjectType],
		ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest],
		ISO.[intIDAccount] AS [ISO_intIDAccount],
		ISO.[datCreatedOn] AS [ISO_datCreatedOn],
		ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy],
		ISO.[bitIsDeleted] AS [ISO_bitIsDeleted],
		ISO.[bitBuiltIn] AS [ISO_bitBuiltIn],
		ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID],
		ISO.[intServerVersionID] AS [ISO_intServerVersionID],
		ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating],
		ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[Aukro_AuctionDeal] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProvider] = @intIDProvider AND T.[intDealAukroID] = @intDealAukroID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_AuctionDeal]
	@intIDISObject int,
	@intIDAuction int,
	@intDealAukroID int,
	@intEventType int,
	@intIDProvider int,
	@intIDOrder int,
	@intIDTransaction int,
	@datWIN datetime,
	@datDELIVERYFILL datetime,
	@datCANCELED datetime,
	@datPAYD datetime,
	@intBuyerAukroID int,
	@strObjectDescription nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_AuctionDeal] ([intIDISObject], [intIDAuction], [intDealAukroID], [intEventType], [intIDProvider], [intIDOrder], [intIDTransaction], [datWIN], [datDELIVERYFILL], [datCANCELED], [datPAYD], [intBuyerAukroID], [strObjectDescription])
	VALUES (@intIDISObject, @intIDAuction, @intDealAukroID, @intEventType, @intIDProvider, @intIDOrder, @intIDTransaction, @datWIN, @datDELIVERYFILL, @datCANCELED, @datPAYD, @intBuyerAukroID, @strObjectDescription)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_AuctionDeal]
	@intIDDeal int,
	@intIDAuction int,
	@intDealAukroID int,
	@intEventType int,
	@intIDProvider int,
	@intIDOrder int,
	@intIDTransaction int,
	@datWIN datetime,
	@datDELIVERYFILL datetime,
	@datCANCELED datetime,
	@datPAYD datetime,
	@intBuyerAukroID int,
	@strObjectDescription nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AuctionDeal] SET
		[intIDAuction] = @intIDAuction,
		[intDealAukroID] = @intDealAukroID,
		[intEventType] = @intEventType,
		[intIDProvider] = @intIDProvider,
		[intIDOrder] = @intIDOrder,
		[intIDTransaction] = @intIDTransaction,
		[datWIN] = @datWIN,
		[datDELIVERYFILL] = @datDELIVERYFILL,
		[datCANCELED] = @datCANCELED,
		[datPAYD] = @datPAYD,
		[intBuyerAukroID] = @intBuyerAukroID,
		[strObjectDescription] = @strObjectDescription
	WHERE [intIDDeal] = @intIDDeal
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_AuctionDeal]
	@intIDDeal int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Aukro_AuctionDeal] WHERE [intIDDeal] = @intIDDeal
		DELETE FROM [dbo].[Aukro_AuctionDeal] WHERE [intIDDeal] = @intIDDeal
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Aukro_AuctionDeal] WHERE [intIDDeal] = @intIDDeal)
GO

/* ---------------------------------------------------------------------------------------------
	CategoryMapping (Aukro_CategoryMapping)
------------------------------------------------------------------------------------------------ */
CREATE PROCEDURE [dbo].[sp_read_Aukro_CategoryMapping]
	@intIDCategoryMapping int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDCategoryMapping],
		T.[intIDAuctionCategory],
		T.[intIDInShopCategory]
	FROM [dbo].[Aukro_CategoryMapping] T
	WHERE T.[intIDCategoryMapping] = @intIDCategoryMapping
GO

CREATE PROCEDURE [dbo].[sp_create_Aukro_CategoryMapping]
	@intIDAuctionCategory int,
	@intIDInShopCategory int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Aukro_CategoryMapping] ([intIDAuctionCategory], [intIDInShopCategory])
	VALUES (@intIDAuctionCategory, @intIDInShopCategory)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Aukro_CategoryMapping]
	@intIDCategoryMapping int,
	@intIDAuctionCategory int,
	@intIDInShopCategory int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_CategoryMapping] SET
		[intIDAuctionCategory] = @intIDAuctionCategory,
		[intIDInShopCategory] = @intIDInShopCategory
	WHERE [intIDCategoryMapping] = @intIDCategoryMapping
GO

CREATE PROCEDURE [dbo].[sp_delete_Aukro_CategoryMapping]
	@intIDCategoryMapping int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Aukro_CategoryMapping] WHERE [intIDCategoryMapping] = @intIDCategoryMapping
GO

/* ---------------------------------------------------------------------------------------------
	The root category of a provider (the first top category), the repair of parameter-to-column
	links (AukroConnector.RepairAuctionProperties)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_Aukro_AuctionCategory_Root]
	@intIDProvider int
AS
SET NOCOUNT ON
	SELECT TOP 1
		T.[intIDAuctionCategory],
		T.[strName],
		T.[intIDParentCategory],
		T.[intIDProvider],
		T.[intPosition],
		T.[intIDCategory_Aukro]
	FROM [dbo].[Aukro_AuctionCategory] T
	WHERE T.[intIDProvider] = @intIDProvider AND T.[intIDParentCategory] IS NULL
	ORDER BY T.[intPosition]
GO

CREATE PROCEDURE [dbo].[spAukro_RepairAuctionProperties]
	@intIDProvider int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Aukro_AuctionProperty] SET [intIDAttributeColumn] =
		(SELECT TOP 1 AC.[intIDAttributeColumn] FROM [dbo].[Aukro_AttributeColumn] AC
		 WHERE AC.[intIDProvider] = @intIDProvider AND AC.[intAuctionFID] = [Aukro_AuctionProperty].[intIDProviderAttribute])
	WHERE [intIDAuction] IN (SELECT [intIDAuction] FROM [dbo].[Aukro_Auction] WHERE [intIDProvider] = @intIDProvider)
GO

/* ---------------------------------------------------------------------------------------------
	The auction site account of the shop (AukroBaseModule.GetAukroczProvider) in the "Server" nest,
	with its settings section (code = its external id) and the PREDEFINED defaults of new auctions
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[spInstallAukroProvider]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDISObject int
	DECLARE @intIDSection int
	DECLARE @intIDSubSection int
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [strExternalID] = N'AUKRO_CZ_PROVIDER' AND [intIDISObjectType] = 7001)
	BEGIN
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (7001, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'AUKRO_CZ_PROVIDER', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[Aukro_Provider] ([intIDISObject], [intCountryCode], [strName]) VALUES (@intIDISObject, 56, N'Aukro')

		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'AUKRO_CZ_PROVIDER', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (@intIDISObject, N'AUKRO_CZ_PROVIDER')
		SET @intIDSection = SCOPE_IDENTITY()
		INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode])
		VALUES (@intIDSection, N'Předvyplněné hodnoty aukcí', N'PREDEFINED')
		SET @intIDSubSection = SCOPE_IDENTITY()
		INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
		SELECT @intIDSubSection, V.[strKeyName], NULL, V.[strValueType], V.[strDefaultValue] FROM (
			SELECT N'DURATION' AS [strKeyName], N'System.Int32' AS [strValueType], N'2' AS [strDefaultValue]
			UNION ALL SELECT N'COUNTRY', N'System.Int32', N'56'
			UNION ALL SELECT N'REGION', N'System.Int32', N'0'
			UNION ALL SELECT N'MEASUREMENTUNIT', N'System.Int32', N'0'
			UNION ALL SELECT N'BILLING', N'System.Int32', N'1'
			UNION ALL SELECT N'PAYMENTS', N'System.Int32', N'0'
			UNION ALL SELECT N'EXTRAPAYCONDITIONS', N'System.Int32', N'0'
			UNION ALL SELECT N'EXTRAS', N'System.Int32', N'0'
			UNION ALL SELECT N'FREEPAYMENTS', N'System.Int32', N'0'
			UNION ALL SELECT N'ENDPRICEDEFINITION', N'System.Int32', N'0'
			UNION ALL SELECT N'AUKROPRICELIST', N'System.String', NULL
			UNION ALL SELECT N'CITY', N'System.String', NULL
			UNION ALL SELECT N'POSTCODE', N'System.String', NULL
			UNION ALL SELECT N'BANKACCOUNT1', N'System.String', NULL
			UNION ALL SELECT N'BANKACCOUNT2', N'System.String', NULL
			UNION ALL SELECT N'DELIVERYINFO', N'System.String', NULL) V
	END
GO
