/*
	objectsdb.sql - the stored procedures of the shop database. InshopInstaller.RunInstall runs it
	batch by batch (GO) in the database installdb.sql created; afterwards the spInstall* procedures
	load the start data from the XML files of this folder and spInsertBasicAppData the basic data.
*/

/* ---------------------------------------------------------------------------------------------
	Business objects: read by primary key (an object with an ISObject gets its columns as ISO_*),
	read by external id and nest, create (returns the new key), update, delete (an object with an
	ISObject is marked deleted unless @bitforceDelete)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_ISObject]
	@intIDISObject int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDISObject],
		T.[intIDISObjectType],
		T.[strTextID],
		T.[intIDNest],
		T.[intIDAccount],
		T.[datCreatedOn],
		T.[datChangedOn],
		T.[intChangedBy],
		T.[bitIsDeleted],
		T.[bitBuiltIn],
		T.[strExternalID],
		T.[intVersionID],
		T.[intServerVersionID],
		T.[intServerPrimaryKey],
		T.[datServerUpdating],
		T.[intChangedByNest]
	FROM [dbo].[ISObject] T
	WHERE T.[intIDISObject] = @intIDISObject
GO

CREATE PROCEDURE [dbo].[sp_read_ISObjectType]
	@intIDISObjectType int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDISObjectType],
		T.[bitEXECUTEEnabled],
		T.[bitACCESSEnabled],
		T.[bitREADEnabled],
		T.[bitCHANGEEnabled],
		T.[bitCHANGERIGHTSEnabled],
		T.[bitWRITEEnabled],
		T.[bitDELETEEnabled],
		T.[strDescription],
		T.[strConfigName],
		T.[strConfigCollection]
	FROM [dbo].[ISObjectType] T
	WHERE T.[intIDISObjectType] = @intIDISObjectType
GO

CREATE PROCEDURE [dbo].[sp_read_Nest]
	@intIDNest int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDNest],
		T.[strTextID],
		T.[strDataProcessingConditions],
		T.[intUseBuyingPriceListInPriceCalculations]
	FROM [dbo].[Nest] T
	WHERE T.[intIDNest] = @intIDNest
GO

CREATE PROCEDURE [dbo].[sp_create_Nest]
	@strTextID nvarchar(50),
	@strDataProcessingConditions nvarchar(4000),
	@intUseBuyingPriceListInPriceCalculations smallint
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Nest] ([strTextID], [strDataProcessingConditions], [intUseBuyingPriceListInPriceCalculations])
	VALUES (@strTextID, @strDataProcessingConditions, @intUseBuyingPriceListInPriceCalculations)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Nest]
	@intIDNest int,
	@strTextID nvarchar(50),
	@strDataProcessingConditions nvarchar(4000),
	@intUseBuyingPriceListInPriceCalculations smallint
AS
SET NOCOUNT ON
	UPDATE [dbo].[Nest] SET
		[strTextID] = @strTextID,
		[strDataProcessingConditions] = @strDataProcessingConditions,
		[intUseBuyingPriceListInPriceCalculations] = @intUseBuyingPriceListInPriceCalculations
	WHERE [intIDNest] = @intIDNest
GO

CREATE PROCEDURE [dbo].[sp_delete_Nest]
	@intIDNest int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Nest] WHERE [intIDNest] = @intIDNest
GO

CREATE PROCEDURE [dbo].[sp_read_RightsHolder]
	@intIDRightsHolder int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRightsHolder],
		T.[intHolderType]
	FROM [dbo].[RightsHolder] T
	WHERE T.[intIDRightsHolder] = @intIDRightsHolder
GO

CREATE PROCEDURE [dbo].[sp_create_RightsHolder]
	@intHolderType int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[RightsHolder] ([intHolderType])
	VALUES (@intHolderType)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_RightsHolder]
	@intIDRightsHolder int,
	@intHolderType int
AS
SET NOCOUNT ON
	UPDATE [dbo].[RightsHolder] SET
		[intHolderType] = @intHolderType
	WHERE [intIDRightsHolder] = @intIDRightsHolder
GO

CREATE PROCEDURE [dbo].[sp_delete_RightsHolder]
	@intIDRightsHolder int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[RightsHolder] WHERE [intIDRightsHolder] = @intIDRightsHolder
GO

CREATE PROCEDURE [dbo].[sp_read_Role]
	@intIDRole int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRightsHolder],
		T.[intIDRole],
		T.[intIDISObject],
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
	FROM [dbo].[Role] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDRole] = @intIDRole
GO

CREATE PROCEDURE [dbo].[sp_read_Role_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRole],
		T.[intIDISObject],
		T.[intIDRightsHolder],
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
	FROM [dbo].[Role] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Role]
	@intIDISObject int,
	@intIDRightsHolder int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Role] ([intIDISObject], [intIDRightsHolder])
	VALUES (@intIDISObject, @intIDRightsHolder)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Role]
	@intIDRole int,
	@intIDRightsHolder int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Role] SET
		[intIDRightsHolder] = @intIDRightsHolder
	WHERE [intIDRole] = @intIDRole
GO

CREATE PROCEDURE [dbo].[sp_delete_Role]
	@intIDRole int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Role] WHERE [intIDRole] = @intIDRole
		DELETE FROM [dbo].[Role] WHERE [intIDRole] = @intIDRole
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Role] WHERE [intIDRole] = @intIDRole)
GO

CREATE PROCEDURE [dbo].[sp_read_FunctionClass]
	@intIDFunctionClass int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDFunctionClass],
		T.[intIDISObject],
		T.[strDescription],
		T.[bitRemovable],
		T.[bitInterface],
		T.[strShortName],
		T.[bitDefaultRight],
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
	FROM [dbo].[FunctionClass] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDFunctionClass] = @intIDFunctionClass
GO

CREATE PROCEDURE [dbo].[sp_read_FunctionClass_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDFunctionClass],
		T.[intIDISObject],
		T.[strDescription],
		T.[bitRemovable],
		T.[bitInterface],
		T.[strShortName],
		T.[bitDefaultRight],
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
	FROM [dbo].[FunctionClass] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_FunctionClass]
	@intIDISObject int,
	@strDescription nvarchar(255),
	@bitRemovable bit,
	@bitInterface bit,
	@strShortName nvarchar(50),
	@bitDefaultRight bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[FunctionClass] ([intIDISObject], [strDescription], [bitRemovable], [bitInterface], [strShortName], [bitDefaultRight])
	VALUES (@intIDISObject, @strDescription, ISNULL(@bitRemovable, 0), ISNULL(@bitInterface, 0), @strShortName, ISNULL(@bitDefaultRight, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_FunctionClass]
	@intIDFunctionClass int,
	@strDescription nvarchar(255),
	@bitRemovable bit,
	@bitInterface bit,
	@strShortName nvarchar(50),
	@bitDefaultRight bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[FunctionClass] SET
		[strDescription] = @strDescription,
		[bitRemovable] = ISNULL(@bitRemovable, 0),
		[bitInterface] = ISNULL(@bitInterface, 0),
		[strShortName] = @strShortName,
		[bitDefaultRight] = ISNULL(@bitDefaultRight, 0)
	WHERE [intIDFunctionClass] = @intIDFunctionClass
GO

CREATE PROCEDURE [dbo].[sp_delete_FunctionClass]
	@intIDFunctionClass int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[FunctionClass] WHERE [intIDFunctionClass] = @intIDFunctionClass
		DELETE FROM [dbo].[FunctionClass] WHERE [intIDFunctionClass] = @intIDFunctionClass
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[FunctionClass] WHERE [intIDFunctionClass] = @intIDFunctionClass)
GO

CREATE PROCEDURE [dbo].[sp_read_Account]
	@intIDAccount int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAccount],
		T.[intIDISObject],
		T.[strUsername],
		T.[strPassword],
		T.[datPasswordChanged],
		T.[datPasswordValidTo],
		T.[intLoginAttempts],
		T.[bitDisabled],
		T.[datLastAccess],
		T.[strNote],
		T.[bitPublicDeliveryAddress],
		T.[bitSendNews],
		T.[bitTaxPaperNeeded],
		T.[intIDRightsHolder],
		T.[intIDPriceList],
		T.[intIDSubject],
		T.[intIDRole],
		T.[intIDParentAccount],
		T.[intIDLanguage],
		T.[intIDPaymentMethod],
		T.[intIDDeliveryMethod],
		T.[intIDCurrency],
		T.[bitIsDealer],
		T.[intProviderID],
		T.[strProviderName],
		T.[strInternalNote],
		T.[datRegistrationDate],
		T.[numRateForPointsGain],
		T.[strRegistrationDomain],
		T.[strRegistrationIPAddress],
		T.[intPointsAccountDisabled],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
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
	FROM [dbo].[Account] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDAccount] = @intIDAccount
GO

CREATE PROCEDURE [dbo].[sp_read_Account_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAccount],
		T.[intIDISObject],
		T.[strUsername],
		T.[strPassword],
		T.[datPasswordChanged],
		T.[datPasswordValidTo],
		T.[intLoginAttempts],
		T.[bitDisabled],
		T.[datLastAccess],
		T.[strNote],
		T.[bitPublicDeliveryAddress],
		T.[bitSendNews],
		T.[bitTaxPaperNeeded],
		T.[intIDRightsHolder],
		T.[intIDPriceList],
		T.[intIDSubject],
		T.[intIDRole],
		T.[intIDParentAccount],
		T.[intIDLanguage],
		T.[intIDPaymentMethod],
		T.[intIDDeliveryMethod],
		T.[intIDCurrency],
		T.[bitIsDealer],
		T.[intProviderID],
		T.[strProviderName],
		T.[strInternalNote],
		T.[datRegistrationDate],
		T.[numRateForPointsGain],
		T.[strRegistrationDomain],
		T.[strRegistrationIPAddress],
		T.[intPointsAccountDisabled],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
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
	FROM [dbo].[Account] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Account]
	@intIDISObject int,
	@strUsername nvarchar(100),
	@strPassword nvarchar(100),
	@datPasswordChanged datetime,
	@datPasswordValidTo datetime,
	@intLoginAttempts int,
	@bitDisabled bit,
	@datLastAccess datetime,
	@strNote nvarchar(4000),
	@bitPublicDeliveryAddress bit,
	@bitSendNews bit,
	@bitTaxPaperNeeded bit,
	@intIDRightsHolder int,
	@intIDPriceList int,
	@intIDSubject int,
	@intIDRole int,
	@intIDParentAccount int,
	@intIDLanguage int,
	@intIDPaymentMethod int,
	@intIDDeliveryMethod int,
	@intIDCurrency int,
	@bitIsDealer bit,
	@intProviderID int,
	@strProviderName nvarchar(255),
	@strInternalNote nvarchar(4000),
	@datRegistrationDate datetime,
	@numRateForPointsGain float,
	@strRegistrationDomain nvarchar(255),
	@strRegistrationIPAddress nvarchar(50),
	@intPointsAccountDisabled smallint,
	@strText1 nvarchar(255),
	@strText2 nvarchar(255),
	@strText3 nvarchar(255),
	@strText4 nvarchar(255),
	@strText5 nvarchar(255),
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime,
	@bitSign1 bit,
	@bitSign2 bit,
	@bitSign3 bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [strPassword], [datPasswordChanged], [datPasswordValidTo], [intLoginAttempts], [bitDisabled], [datLastAccess], [strNote], [bitPublicDeliveryAddress], [bitSendNews], [bitTaxPaperNeeded], [intIDRightsHolder], [intIDPriceList], [intIDSubject], [intIDRole], [intIDParentAccount], [intIDLanguage], [intIDPaymentMethod], [intIDDeliveryMethod], [intIDCurrency], [bitIsDealer], [intProviderID], [strProviderName], [strInternalNote], [datRegistrationDate], [numRateForPointsGain], [strRegistrationDomain], [strRegistrationIPAddress], [intPointsAccountDisabled], [strText1], [strText2], [strText3], [strText4], [strText5], [numNumber1], [numNumber2], [numNumber3], [datDate1], [datDate2], [datDate3], [bitSign1], [bitSign2], [bitSign3])
	VALUES (@intIDISObject, @strUsername, @strPassword, @datPasswordChanged, @datPasswordValidTo, @intLoginAttempts, ISNULL(@bitDisabled, 0), @datLastAccess, @strNote, ISNULL(@bitPublicDeliveryAddress, 0), ISNULL(@bitSendNews, 0), ISNULL(@bitTaxPaperNeeded, 0), @intIDRightsHolder, @intIDPriceList, @intIDSubject, @intIDRole, @intIDParentAccount, @intIDLanguage, @intIDPaymentMethod, @intIDDeliveryMethod, @intIDCurrency, ISNULL(@bitIsDealer, 0), @intProviderID, @strProviderName, @strInternalNote, @datRegistrationDate, @numRateForPointsGain, @strRegistrationDomain, @strRegistrationIPAddress, @intPointsAccountDisabled, @strText1, @strText2, @strText3, @strText4, @strText5, @numNumber1, @numNumber2, @numNumber3, @datDate1, @datDate2, @datDate3, ISNULL(@bitSign1, 0), ISNULL(@bitSign2, 0), ISNULL(@bitSign3, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Account]
	@intIDAccount int,
	@strUsername nvarchar(100),
	@strPassword nvarchar(100),
	@datPasswordChanged datetime,
	@datPasswordValidTo datetime,
	@intLoginAttempts int,
	@bitDisabled bit,
	@datLastAccess datetime,
	@strNote nvarchar(4000),
	@bitPublicDeliveryAddress bit,
	@bitSendNews bit,
	@bitTaxPaperNeeded bit,
	@intIDRightsHolder int,
	@intIDPriceList int,
	@intIDSubject int,
	@intIDRole int,
	@intIDParentAccount int,
	@intIDLanguage int,
	@intIDPaymentMethod int,
	@intIDDeliveryMethod int,
	@intIDCurrency int,
	@bitIsDealer bit,
	@intProviderID int,
	@strProviderName nvarchar(255),
	@strInternalNote nvarchar(4000),
	@datRegistrationDate datetime,
	@numRateForPointsGain float,
	@strRegistrationDomain nvarchar(255),
	@strRegistrationIPAddress nvarchar(50),
	@intPointsAccountDisabled smallint,
	@strText1 nvarchar(255),
	@strText2 nvarchar(255),
	@strText3 nvarchar(255),
	@strText4 nvarchar(255),
	@strText5 nvarchar(255),
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime,
	@bitSign1 bit,
	@bitSign2 bit,
	@bitSign3 bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Account] SET
		[strUsername] = @strUsername,
		[strPassword] = @strPassword,
		[datPasswordChanged] = @datPasswordChanged,
		[datPasswordValidTo] = @datPasswordValidTo,
		[intLoginAttempts] = @intLoginAttempts,
		[bitDisabled] = ISNULL(@bitDisabled, 0),
		[datLastAccess] = @datLastAccess,
		[strNote] = @strNote,
		[bitPublicDeliveryAddress] = ISNULL(@bitPublicDeliveryAddress, 0),
		[bitSendNews] = ISNULL(@bitSendNews, 0),
		[bitTaxPaperNeeded] = ISNULL(@bitTaxPaperNeeded, 0),
		[intIDRightsHolder] = @intIDRightsHolder,
		[intIDPriceList] = @intIDPriceList,
		[intIDSubject] = @intIDSubject,
		[intIDRole] = @intIDRole,
		[intIDParentAccount] = @intIDParentAccount,
		[intIDLanguage] = @intIDLanguage,
		[intIDPaymentMethod] = @intIDPaymentMethod,
		[intIDDeliveryMethod] = @intIDDeliveryMethod,
		[intIDCurrency] = @intIDCurrency,
		[bitIsDealer] = ISNULL(@bitIsDealer, 0),
		[intProviderID] = @intProviderID,
		[strProviderName] = @strProviderName,
		[strInternalNote] = @strInternalNote,
		[datRegistrationDate] = @datRegistrationDate,
		[numRateForPointsGain] = @numRateForPointsGain,
		[strRegistrationDomain] = @strRegistrationDomain,
		[strRegistrationIPAddress] = @strRegistrationIPAddress,
		[intPointsAccountDisabled] = @intPointsAccountDisabled,
		[strText1] = @strText1,
		[strText2] = @strText2,
		[strText3] = @strText3,
		[strText4] = @strText4,
		[strText5] = @strText5,
		[numNumber1] = @numNumber1,
		[numNumber2] = @numNumber2,
		[numNumber3] = @numNumber3,
		[datDate1] = @datDate1,
		[datDate2] = @datDate2,
		[datDate3] = @datDate3,
		[bitSign1] = ISNULL(@bitSign1, 0),
		[bitSign2] = ISNULL(@bitSign2, 0),
		[bitSign3] = ISNULL(@bitSign3, 0)
	WHERE [intIDAccount] = @intIDAccount
GO

CREATE PROCEDURE [dbo].[sp_delete_Account]
	@intIDAccount int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Account] WHERE [intIDAccount] = @intIDAccount
		DELETE FROM [dbo].[Account] WHERE [intIDAccount] = @intIDAccount
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Account] WHERE [intIDAccount] = @intIDAccount)
GO

CREATE PROCEDURE [dbo].[sp_read_Session]
	@intIDSession int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSession],
		T.[datLoggedIn],
		T.[datLoggedOut],
		T.[bitActive],
		T.[intIDAccount]
	FROM [dbo].[Session] T
	WHERE T.[intIDSession] = @intIDSession
GO

CREATE PROCEDURE [dbo].[sp_create_Session]
	@datLoggedIn datetime,
	@datLoggedOut datetime,
	@bitActive bit,
	@intIDAccount int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Session] ([datLoggedIn], [datLoggedOut], [bitActive], [intIDAccount])
	VALUES (@datLoggedIn, @datLoggedOut, ISNULL(@bitActive, 0), @intIDAccount)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Session]
	@intIDSession int,
	@datLoggedIn datetime,
	@datLoggedOut datetime,
	@bitActive bit,
	@intIDAccount int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Session] SET
		[datLoggedIn] = @datLoggedIn,
		[datLoggedOut] = @datLoggedOut,
		[bitActive] = ISNULL(@bitActive, 0),
		[intIDAccount] = @intIDAccount
	WHERE [intIDSession] = @intIDSession
GO

CREATE PROCEDURE [dbo].[sp_delete_Session]
	@intIDSession int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Session] WHERE [intIDSession] = @intIDSession
GO

CREATE PROCEDURE [dbo].[sp_read_LanguageDependant]
	@intIDLanguageDependant int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLanguageDependant]
	FROM [dbo].[LanguageDependant] T
	WHERE T.[intIDLanguageDependant] = @intIDLanguageDependant
GO

CREATE PROCEDURE [dbo].[sp_create_LanguageDependant]
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_delete_LanguageDependant]
	@intIDLanguageDependant int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LanguageDependant] WHERE [intIDLanguageDependant] = @intIDLanguageDependant
GO

CREATE PROCEDURE [dbo].[sp_read_LanguageAttrs]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[strName],
		T.[strDescription],
		T.[intIDLanguage],
		T.[intIDLanguageDependant],
		T.[bitDisabled]
	FROM [dbo].[LanguageAttrs] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_LanguageAttrs]
	@strName nvarchar(255),
	@strDescription nvarchar(4000),
	@intIDLanguage int,
	@intIDLanguageDependant int,
	@bitDisabled bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LanguageAttrs] ([strName], [strDescription], [intIDLanguage], [intIDLanguageDependant], [bitDisabled])
	VALUES (@strName, @strDescription, @intIDLanguage, @intIDLanguageDependant, ISNULL(@bitDisabled, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_LanguageAttrs]
	@intIDRow int,
	@strName nvarchar(255),
	@strDescription nvarchar(4000),
	@intIDLanguage int,
	@intIDLanguageDependant int,
	@bitDisabled bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[LanguageAttrs] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[intIDLanguage] = @intIDLanguage,
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[bitDisabled] = ISNULL(@bitDisabled, 0)
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_LanguageAttrs]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LanguageAttrs] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_Language]
	@intIDLanguage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLanguage],
		T.[intIDISObject],
		T.[strName],
		T.[intIDCurrency],
		T.[bitIsDefault],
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
	FROM [dbo].[Language] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDLanguage] = @intIDLanguage
GO

CREATE PROCEDURE [dbo].[sp_read_Language_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLanguage],
		T.[intIDISObject],
		T.[strName],
		T.[intIDCurrency],
		T.[bitIsDefault],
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
	FROM [dbo].[Language] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Language]
	@intIDISObject int,
	@strName nvarchar(100),
	@intIDCurrency int,
	@bitIsDefault bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Language] ([intIDISObject], [strName], [intIDCurrency], [bitIsDefault])
	VALUES (@intIDISObject, @strName, @intIDCurrency, ISNULL(@bitIsDefault, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Language]
	@intIDLanguage int,
	@strName nvarchar(100),
	@intIDCurrency int,
	@bitIsDefault bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Language] SET
		[strName] = @strName,
		[intIDCurrency] = @intIDCurrency,
		[bitIsDefault] = ISNULL(@bitIsDefault, 0)
	WHERE [intIDLanguage] = @intIDLanguage
GO

CREATE PROCEDURE [dbo].[sp_delete_Language]
	@intIDLanguage int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Language] WHERE [intIDLanguage] = @intIDLanguage
		DELETE FROM [dbo].[Language] WHERE [intIDLanguage] = @intIDLanguage
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Language] WHERE [intIDLanguage] = @intIDLanguage)
GO

CREATE PROCEDURE [dbo].[sp_read_Currency]
	@intIDCurrency int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDCurrency],
		T.[intIDISObject],
		T.[strCode],
		T.[strSymbol],
		T.[bitIsRoot],
		T.[numRootCurrencyExchangeRate],
		T.[intIDLanguageDependant],
		T.[strCurrencyFormat],
		T.[numRoundProductPrice],
		T.[numRoundOrderPrice],
		T.[intIDDualCurrency],
		T.[numDualCurrencyRate],
		T.[numDualRoundProductPrice],
		T.[numDualRoundOrderPrice],
		T.[strDualCurrencyFormat],
		T.[intDualCurrencyRoundType],
		T.[strDualPriceFormat],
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
	FROM [dbo].[Currency] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDCurrency] = @intIDCurrency
GO

CREATE PROCEDURE [dbo].[sp_read_Currency_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDCurrency],
		T.[intIDISObject],
		T.[strCode],
		T.[strSymbol],
		T.[bitIsRoot],
		T.[numRootCurrencyExchangeRate],
		T.[intIDLanguageDependant],
		T.[strCurrencyFormat],
		T.[numRoundProductPrice],
		T.[numRoundOrderPrice],
		T.[intIDDualCurrency],
		T.[numDualCurrencyRate],
		T.[numDualRoundProductPrice],
		T.[numDualRoundOrderPrice],
		T.[strDualCurrencyFormat],
		T.[intDualCurrencyRoundType],
		T.[strDualPriceFormat],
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
	FROM [dbo].[Currency] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Currency]
	@intIDISObject int,
	@strCode nvarchar(10),
	@strSymbol nvarchar(20),
	@bitIsRoot bit,
	@numRootCurrencyExchangeRate float,
	@intIDLanguageDependant int,
	@strCurrencyFormat nvarchar(50),
	@numRoundProductPrice float,
	@numRoundOrderPrice float,
	@intIDDualCurrency int,
	@numDualCurrencyRate float,
	@numDualRoundProductPrice float,
	@numDualRoundOrderPrice float,
	@strDualCurrencyFormat nvarchar(50),
	@intDualCurrencyRoundType smallint,
	@strDualPriceFormat nvarchar(100)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Currency] ([intIDISObject], [strCode], [strSymbol], [bitIsRoot], [numRootCurrencyExchangeRate], [intIDLanguageDependant], [strCurrencyFormat], [numRoundProductPrice], [numRoundOrderPrice], [intIDDualCurrency], [numDualCurrencyRate], [numDualRoundProductPrice], [numDualRoundOrderPrice], [strDualCurrencyFormat], [intDualCurrencyRoundType], [strDualPriceFormat])
	VALUES (@intIDISObject, @strCode, @strSymbol, ISNULL(@bitIsRoot, 0), @numRootCurrencyExchangeRate, @intIDLanguageDependant, @strCurrencyFormat, @numRoundProductPrice, @numRoundOrderPrice, @intIDDualCurrency, @numDualCurrencyRate, @numDualRoundProductPrice, @numDualRoundOrderPrice, @strDualCurrencyFormat, @intDualCurrencyRoundType, @strDualPriceFormat)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Currency]
	@intIDCurrency int,
	@strCode nvarchar(10),
	@strSymbol nvarchar(20),
	@bitIsRoot bit,
	@numRootCurrencyExchangeRate float,
	@intIDLanguageDependant int,
	@strCurrencyFormat nvarchar(50),
	@numRoundProductPrice float,
	@numRoundOrderPrice float,
	@intIDDualCurrency int,
	@numDualCurrencyRate float,
	@numDualRoundProductPrice float,
	@numDualRoundOrderPrice float,
	@strDualCurrencyFormat nvarchar(50),
	@intDualCurrencyRoundType smallint,
	@strDualPriceFormat nvarchar(100)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Currency] SET
		[strCode] = @strCode,
		[strSymbol] = @strSymbol,
		[bitIsRoot] = ISNULL(@bitIsRoot, 0),
		[numRootCurrencyExchangeRate] = @numRootCurrencyExchangeRate,
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[strCurrencyFormat] = @strCurrencyFormat,
		[numRoundProductPrice] = @numRoundProductPrice,
		[numRoundOrderPrice] = @numRoundOrderPrice,
		[intIDDualCurrency] = @intIDDualCurrency,
		[numDualCurrencyRate] = @numDualCurrencyRate,
		[numDualRoundProductPrice] = @numDualRoundProductPrice,
		[numDualRoundOrderPrice] = @numDualRoundOrderPrice,
		[strDualCurrencyFormat] = @strDualCurrencyFormat,
		[intDualCurrencyRoundType] = @intDualCurrencyRoundType,
		[strDualPriceFormat] = @strDualPriceFormat
	WHERE [intIDCurrency] = @intIDCurrency
GO

CREATE PROCEDURE [dbo].[sp_delete_Currency]
	@intIDCurrency int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Currency] WHERE [intIDCurrency] = @intIDCurrency
		DELETE FROM [dbo].[Currency] WHERE [intIDCurrency] = @intIDCurrency
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Currency] WHERE [intIDCurrency] = @intIDCurrency)
GO

CREATE PROCEDURE [dbo].[sp_read_CurrenciesForLanguage]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDLanguage],
		T.[intIDCurrency]
	FROM [dbo].[CurrenciesForLanguage] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_CurrenciesForLanguage]
	@intIDLanguage int,
	@intIDCurrency int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[CurrenciesForLanguage] ([intIDLanguage], [intIDCurrency])
	VALUES (@intIDLanguage, @intIDCurrency)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_CurrenciesForLanguage]
	@intIDRow int,
	@intIDLanguage int,
	@intIDCurrency int
AS
SET NOCOUNT ON
	UPDATE [dbo].[CurrenciesForLanguage] SET
		[intIDLanguage] = @intIDLanguage,
		[intIDCurrency] = @intIDCurrency
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_CurrenciesForLanguage]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[CurrenciesForLanguage] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_Country]
	@intIDCountry int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDCountry],
		T.[intIDISObject],
		T.[strTextCode],
		T.[intIDLanguageDependant],
		T.[strAddressFormat],
		T.[bitDisabled],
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
	FROM [dbo].[Country] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDCountry] = @intIDCountry
GO

CREATE PROCEDURE [dbo].[sp_read_Country_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDCountry],
		T.[intIDISObject],
		T.[strTextCode],
		T.[intIDLanguageDependant],
		T.[strAddressFormat],
		T.[bitDisabled],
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
	FROM [dbo].[Country] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Country]
	@intIDISObject int,
	@strTextCode nvarchar(10),
	@intIDLanguageDependant int,
	@strAddressFormat nvarchar(1000),
	@bitDisabled bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Country] ([intIDISObject], [strTextCode], [intIDLanguageDependant], [strAddressFormat], [bitDisabled])
	VALUES (@intIDISObject, @strTextCode, @intIDLanguageDependant, @strAddressFormat, ISNULL(@bitDisabled, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Country]
	@intIDCountry int,
	@strTextCode nvarchar(10),
	@intIDLanguageDependant int,
	@strAddressFormat nvarchar(1000),
	@bitDisabled bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Country] SET
		[strTextCode] = @strTextCode,
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[strAddressFormat] = @strAddressFormat,
		[bitDisabled] = ISNULL(@bitDisabled, 0)
	WHERE [intIDCountry] = @intIDCountry
GO

CREATE PROCEDURE [dbo].[sp_delete_Country]
	@intIDCountry int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Country] WHERE [intIDCountry] = @intIDCountry
		DELETE FROM [dbo].[Country] WHERE [intIDCountry] = @intIDCountry
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Country] WHERE [intIDCountry] = @intIDCountry)
GO

CREATE PROCEDURE [dbo].[sp_read_VATRate]
	@intIDVATRate int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDVATRate],
		T.[intIDISObject],
		T.[strDescription],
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
	FROM [dbo].[VATRate] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDVATRate] = @intIDVATRate
GO

CREATE PROCEDURE [dbo].[sp_read_VATRate_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDVATRate],
		T.[intIDISObject],
		T.[strDescription],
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
	FROM [dbo].[VATRate] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_VATRate]
	@intIDISObject int,
	@strDescription nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[VATRate] ([intIDISObject], [strDescription])
	VALUES (@intIDISObject, @strDescription)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_VATRate]
	@intIDVATRate int,
	@strDescription nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[VATRate] SET
		[strDescription] = @strDescription
	WHERE [intIDVATRate] = @intIDVATRate
GO

CREATE PROCEDURE [dbo].[sp_delete_VATRate]
	@intIDVATRate int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[VATRate] WHERE [intIDVATRate] = @intIDVATRate
		DELETE FROM [dbo].[VATRate] WHERE [intIDVATRate] = @intIDVATRate
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[VATRate] WHERE [intIDVATRate] = @intIDVATRate)
GO

CREATE PROCEDURE [dbo].[sp_read_CountryVATRate]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[numRate],
		T.[intIDCountry],
		T.[intIDVatRate]
	FROM [dbo].[CountryVATRate] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_CountryVATRate]
	@numRate float,
	@intIDCountry int,
	@intIDVatRate int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[CountryVATRate] ([numRate], [intIDCountry], [intIDVatRate])
	VALUES (@numRate, @intIDCountry, @intIDVatRate)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_CountryVATRate]
	@intIDRow int,
	@numRate float,
	@intIDCountry int,
	@intIDVatRate int
AS
SET NOCOUNT ON
	UPDATE [dbo].[CountryVATRate] SET
		[numRate] = @numRate,
		[intIDCountry] = @intIDCountry,
		[intIDVatRate] = @intIDVatRate
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_CountryVATRate]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[CountryVATRate] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_PriceList]
	@intIDPriceList int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPriceList],
		T.[intIDISObject],
		T.[intType],
		T.[intIDSupplier],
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
	FROM [dbo].[Pricelist] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDPriceList] = @intIDPriceList
GO

CREATE PROCEDURE [dbo].[sp_read_PriceList_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPriceList],
		T.[intIDISObject],
		T.[intType],
		T.[intIDSupplier],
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
	FROM [dbo].[Pricelist] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_PriceList]
	@intIDISObject int,
	@intType smallint,
	@intIDSupplier int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Pricelist] ([intIDISObject], [intType], [intIDSupplier])
	VALUES (@intIDISObject, @intType, @intIDSupplier)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_PriceList]
	@intIDPriceList int,
	@intType smallint,
	@intIDSupplier int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Pricelist] SET
		[intType] = @intType,
		[intIDSupplier] = @intIDSupplier
	WHERE [intIDPriceList] = @intIDPriceList
GO

CREATE PROCEDURE [dbo].[sp_delete_PriceList]
	@intIDPriceList int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Pricelist] WHERE [intIDPriceList] = @intIDPriceList
		DELETE FROM [dbo].[Pricelist] WHERE [intIDPriceList] = @intIDPriceList
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Pricelist] WHERE [intIDPriceList] = @intIDPriceList)
GO

CREATE PROCEDURE [dbo].[sp_read_GlobalSettSection]
	@intIDGlobalSettSection int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDGlobalSettSection],
		T.[intIDISObject],
		T.[strSectionCode],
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
	FROM [dbo].[GlobalSettSection] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDGlobalSettSection] = @intIDGlobalSettSection
GO

CREATE PROCEDURE [dbo].[sp_read_GlobalSettSection_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDGlobalSettSection],
		T.[intIDISObject],
		T.[strSectionCode],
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
	FROM [dbo].[GlobalSettSection] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_GlobalSettSection]
	@intIDISObject int,
	@strSectionCode nvarchar(100)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode])
	VALUES (@intIDISObject, @strSectionCode)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_GlobalSettSection]
	@intIDGlobalSettSection int,
	@strSectionCode nvarchar(100)
AS
SET NOCOUNT ON
	UPDATE [dbo].[GlobalSettSection] SET
		[strSectionCode] = @strSectionCode
	WHERE [intIDGlobalSettSection] = @intIDGlobalSettSection
GO

CREATE PROCEDURE [dbo].[sp_delete_GlobalSettSection]
	@intIDGlobalSettSection int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[GlobalSettSection] WHERE [intIDGlobalSettSection] = @intIDGlobalSettSection
		DELETE FROM [dbo].[GlobalSettSection] WHERE [intIDGlobalSettSection] = @intIDGlobalSettSection
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[GlobalSettSection] WHERE [intIDGlobalSettSection] = @intIDGlobalSettSection)
GO

CREATE PROCEDURE [dbo].[sp_read_GlobalSettSubSection]
	@intIDGlobalSettSubSection int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDGlobalSettSubSection],
		T.[intIDGlobalSettSection],
		T.[strDescription],
		T.[strSubSectionCode]
	FROM [dbo].[GlobalSettSubSection] T
	WHERE T.[intIDGlobalSettSubSection] = @intIDGlobalSettSubSection
GO

CREATE PROCEDURE [dbo].[sp_create_GlobalSettSubSection]
	@intIDGlobalSettSection int,
	@strDescription nvarchar(255),
	@strSubSectionCode nvarchar(100)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode])
	VALUES (@intIDGlobalSettSection, @strDescription, @strSubSectionCode)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_GlobalSettSubSection]
	@intIDGlobalSettSubSection int,
	@intIDGlobalSettSection int,
	@strDescription nvarchar(255),
	@strSubSectionCode nvarchar(100)
AS
SET NOCOUNT ON
	UPDATE [dbo].[GlobalSettSubSection] SET
		[intIDGlobalSettSection] = @intIDGlobalSettSection,
		[strDescription] = @strDescription,
		[strSubSectionCode] = @strSubSectionCode
	WHERE [intIDGlobalSettSubSection] = @intIDGlobalSettSubSection
GO

CREATE PROCEDURE [dbo].[sp_delete_GlobalSettSubSection]
	@intIDGlobalSettSubSection int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[GlobalSettSubSection] WHERE [intIDGlobalSettSubSection] = @intIDGlobalSettSubSection
GO

CREATE PROCEDURE [dbo].[sp_read_GlobalSettValue]
	@intIDGlobalSettValue int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDGlobalSettValue],
		T.[intIDGlobalSettSubSection],
		T.[strKeyName],
		T.[strValue],
		T.[strValueType],
		T.[strDefaultValue]
	FROM [dbo].[GlobalSettValue] T
	WHERE T.[intIDGlobalSettValue] = @intIDGlobalSettValue
GO

CREATE PROCEDURE [dbo].[sp_create_GlobalSettValue]
	@intIDGlobalSettSubSection int,
	@strKeyName nvarchar(100),
	@strValue nvarchar(4000),
	@strValueType nvarchar(100),
	@strDefaultValue nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	VALUES (@intIDGlobalSettSubSection, @strKeyName, @strValue, @strValueType, @strDefaultValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_GlobalSettValue]
	@intIDGlobalSettValue int,
	@intIDGlobalSettSubSection int,
	@strKeyName nvarchar(100),
	@strValue nvarchar(4000),
	@strValueType nvarchar(100),
	@strDefaultValue nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[GlobalSettValue] SET
		[intIDGlobalSettSubSection] = @intIDGlobalSettSubSection,
		[strKeyName] = @strKeyName,
		[strValue] = @strValue,
		[strValueType] = @strValueType,
		[strDefaultValue] = @strDefaultValue
	WHERE [intIDGlobalSettValue] = @intIDGlobalSettValue
GO

CREATE PROCEDURE [dbo].[sp_delete_GlobalSettValue]
	@intIDGlobalSettValue int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[GlobalSettValue] WHERE [intIDGlobalSettValue] = @intIDGlobalSettValue
GO

/* ---------------------------------------------------------------------------------------------
	ISObject: the common part of every shop object
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_create_ISObject]
	@intIDISObjectType int,
	@strTextID nvarchar(20),
	@intIDNest int,
	@intIDAccount int,
	@datCreatedOn datetime,
	@datChangedOn datetime,
	@intChangedBy int,
	@bitIsDeleted bit,
	@bitBuiltIn bit,
	@strExternalID nvarchar(100),
	@intVersionID int,
	@intServerVersionID int,
	@intServerPrimaryKey int,
	@datServerUpdating datetime,
	@intChangedByNest int
AS
SET NOCOUNT ON
	/* an external id is unique among the living objects of one type in one nest */
	IF EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [strExternalID] = @strExternalID AND [intIDNest] = @intIDNest AND [intIDISObjectType] = @intIDISObjectType AND [bitIsDeleted] = 0)
	BEGIN
		RAISERROR('DuplicatedStrExternalID', 16, 1)
		RETURN
	END
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [intIDAccount], [datCreatedOn], [datChangedOn], [intChangedBy], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID], [intServerVersionID], [intServerPrimaryKey], [datServerUpdating], [intChangedByNest])
	VALUES (@intIDISObjectType, @strTextID, @intIDNest, @intIDAccount, ISNULL(@datCreatedOn, GETDATE()), ISNULL(@datChangedOn, GETDATE()), @intChangedBy, ISNULL(@bitIsDeleted, 0), ISNULL(@bitBuiltIn, 0), @strExternalID, ISNULL(@intVersionID, 1), @intServerVersionID, @intServerPrimaryKey, @datServerUpdating, @intChangedByNest)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

/* stores the changes and returns the new version of the object */
CREATE PROCEDURE [dbo].[sp_update_ISObject]
	@intIDISObject int,
	@strTextID nvarchar(20),
	@intIDNest int,
	@intIDAccount int,
	@intChangedBy int,
	@bitIsDeleted bit,
	@bitBuiltIn bit,
	@strExternalID nvarchar(100),
	@intServerVersionID int,
	@intServerPrimaryKey int,
	@datServerUpdating datetime,
	@intChangedByNest int
AS
SET NOCOUNT ON
	IF EXISTS (SELECT O.[intIDISObject] FROM [dbo].[ISObject] O INNER JOIN [dbo].[ISObject] T ON T.[intIDISObject] = @intIDISObject
			WHERE O.[intIDISObject] <> @intIDISObject AND O.[strExternalID] = @strExternalID AND O.[intIDNest] = @intIDNest AND O.[intIDISObjectType] = T.[intIDISObjectType] AND O.[bitIsDeleted] = 0)
	BEGIN
		RAISERROR('DuplicatedStrExternalID', 16, 1)
		RETURN
	END
	UPDATE [dbo].[ISObject] SET
		[strTextID] = @strTextID,
		[intIDNest] = @intIDNest,
		[intIDAccount] = @intIDAccount,
		[datChangedOn] = GETDATE(),
		[intChangedBy] = @intChangedBy,
		[bitIsDeleted] = ISNULL(@bitIsDeleted, 0),
		[bitBuiltIn] = ISNULL(@bitBuiltIn, 0),
		[strExternalID] = @strExternalID,
		[intVersionID] = ISNULL([intVersionID], 0) + 1,
		[intServerVersionID] = @intServerVersionID,
		[intServerPrimaryKey] = @intServerPrimaryKey,
		[datServerUpdating] = @datServerUpdating,
		[intChangedByNest] = @intChangedByNest
	WHERE [intIDISObject] = @intIDISObject
	SELECT [intVersionID] FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
GO

CREATE PROCEDURE [dbo].[sp_get_VersionID]
	@intIDISObject int
AS
SET NOCOUNT ON
	SELECT [intVersionID] FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
GO

/* raises OLDVERSION when the object was stored in another version meanwhile */
CREATE PROCEDURE [dbo].[sp_check_VersionID]
	@intIDISObject int,
	@intVersionID int
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject AND ISNULL([intVersionID], 0) <> @intVersionID)
		RAISERROR('OLDVERSION', 16, 1)
GO

CREATE PROCEDURE [dbo].[sp_delete_ISObject]
	@intIDISObject int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = ISNULL([intVersionID], 0) + 1 WHERE [intIDISObject] = @intIDISObject
GO

CREATE PROCEDURE [dbo].[sp_read_ISObjectType_ByConfigName]
	@name nvarchar(100)
AS
SET NOCOUNT ON
	SELECT [intIDISObjectType], [bitEXECUTEEnabled], [bitACCESSEnabled], [bitREADEnabled], [bitCHANGEEnabled], [bitCHANGERIGHTSEnabled], [bitWRITEEnabled], [bitDELETEEnabled], [strDescription], [strConfigName], [strConfigCollection]
	FROM [dbo].[ISObjectType]
	WHERE [strConfigName] = @name
GO

CREATE PROCEDURE [dbo].[sp_read_Nest_ByTextID]
	@strTextID nvarchar(50)
AS
SET NOCOUNT ON
	SELECT [intIDNest], [strTextID], [strDataProcessingConditions], [intUseBuyingPriceListInPriceCalculations]
	FROM [dbo].[Nest]
	WHERE [strTextID] = @strTextID
GO

/* ---------------------------------------------------------------------------------------------
	Accounts, sessions and rights
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_Account_ByUserName]
	@username nvarchar(100)
AS
SET NOCOUNT ON
	SELECT
		T.*,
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
	FROM [dbo].[Account] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[strUsername] = @username AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_read_Account_ByProvider]
	@strProviderName nvarchar(255),
	@intProviderID smallint
AS
SET NOCOUNT ON
	SELECT
		T.*,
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
	FROM [dbo].[Account] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[strProviderName] = @strProviderName AND T.[intProviderID] = @intProviderID AND ISO.[bitIsDeleted] = 0
GO

/* a request for a new password holds for one day */
CREATE PROCEDURE [dbo].[sp_write_Account_RequestNewPassw]
	@strNewPasswordCode nvarchar(100),
	@intIDAccount int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Account_RequestNewPassw] WHERE [intIDAccount] = @intIDAccount
	INSERT INTO [dbo].[Account_RequestNewPassw] ([intIDAccount], [strNewPasswordCode], [datDeadline], [bitDisabled])
	VALUES (@intIDAccount, @strNewPasswordCode, DATEADD(hour, 24, GETDATE()), 0)
GO

CREATE PROCEDURE [dbo].[sp_read_Account_RequestNewPassw]
	@intIDAccount int
AS
SET NOCOUNT ON
	SELECT [strNewPasswordCode], [datDeadline]
	FROM [dbo].[Account_RequestNewPassw]
	WHERE [intIDAccount] = @intIDAccount AND [bitDisabled] = 0
GO

CREATE PROCEDURE [dbo].[sp_disable_Account_RequestNewPassw]
	@intIDAccount int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Account_RequestNewPassw] SET [bitDisabled] = 1 WHERE [intIDAccount] = @intIDAccount
GO

CREATE PROCEDURE [dbo].[sp_update_Session_DeActive]
	@IDSession int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Session] SET [bitActive] = 0, [datLoggedOut] = GETDATE() WHERE [intIDSession] = @IDSession
GO

/* @isExecute: 1 or 0 as the rights of the account (its own, those of its role) set it, NULL when
   no right is set and the function has no default right */
CREATE PROCEDURE [dbo].[spCheckRightsToFunction]
	@IDAccount int,
	@IDFunction int,
	@isExecute int OUTPUT
AS
SET NOCOUNT ON
	SET @isExecute = NULL
	SELECT @isExecute = MAX(CAST(R.[intEXECUTE] AS int))
	FROM [dbo].[RightsToISObject] R
	WHERE R.[intIDISObject] IS NULL AND (R.[intIDFunctionClass] = @IDFunction OR R.[intIDFunctionClass] IS NULL)
		AND R.[intIDRightHolder] IN (
			SELECT A.[intIDRightsHolder] FROM [dbo].[Account] A WHERE A.[intIDAccount] = @IDAccount
			UNION
			SELECT O.[intIDRightsHolder] FROM [dbo].[Account] A INNER JOIN [dbo].[Role] O ON O.[intIDRole] = A.[intIDRole] WHERE A.[intIDAccount] = @IDAccount)
	IF @isExecute IS NULL
		SELECT @isExecute = 1 FROM [dbo].[FunctionClass] WHERE [intIDFunctionClass] = @IDFunction AND [bitDefaultRight] = 1
GO

CREATE PROCEDURE [dbo].[sp_Check_Rights_To_Execute_Function]
	@IDAccount int,
	@IDFunction int,
	@isExecute int OUTPUT
AS
SET NOCOUNT ON
	EXEC [dbo].[spCheckRightsToFunction] @IDAccount, @IDFunction, @isExecute OUTPUT
GO

/* the right to execute a function on one IS object: a right set to the object itself wins over the
   right to the function */
CREATE PROCEDURE [dbo].[spCheckRightsToISObject]
	@IDAccount int,
	@IDFunction int,
	@IDISObject int,
	@CacheFunctionRight bit,
	@isExecute int OUTPUT
AS
SET NOCOUNT ON
	SET @isExecute = NULL
	SELECT @isExecute = MAX(CAST(R.[intEXECUTE] AS int))
	FROM [dbo].[RightsToISObject] R
	WHERE R.[intIDISObject] = @IDISObject AND (R.[intIDFunctionClass] = @IDFunction OR R.[intIDFunctionClass] IS NULL)
		AND R.[intIDRightHolder] IN (
			SELECT A.[intIDRightsHolder] FROM [dbo].[Account] A WHERE A.[intIDAccount] = @IDAccount
			UNION
			SELECT O.[intIDRightsHolder] FROM [dbo].[Account] A INNER JOIN [dbo].[Role] O ON O.[intIDRole] = A.[intIDRole] WHERE A.[intIDAccount] = @IDAccount)
	IF @isExecute IS NULL
	BEGIN
		IF @CacheFunctionRight IS NOT NULL
			SET @isExecute = CAST(@CacheFunctionRight AS int)
		ELSE
			EXEC [dbo].[spCheckRightsToFunction] @IDAccount, @IDFunction, @isExecute OUTPUT
	END
GO

/* one row: the right of the given type (EnumRightType) to the object (smallint) and the right to
   execute the function (int) */
CREATE PROCEDURE [dbo].[sp_Check_Rights]
	@IDAccount int,
	@IDISObject int,
	@RightType int,
	@IDFunction int,
	@DefFuncValue int,
	@CacheFuncRight bit
AS
SET NOCOUNT ON
	DECLARE @intFunctionRight int
	DECLARE @intRight int
	EXEC [dbo].[spCheckRightsToFunction] @IDAccount, @IDFunction, @intFunctionRight OUTPUT
	SELECT @intRight = MAX(CASE @RightType
			WHEN 1 THEN CAST(R.[intACCESS] AS int)
			WHEN 2 THEN CAST(R.[intWRITE] AS int)
			WHEN 3 THEN CAST(R.[intCHANGE] AS int)
			WHEN 4 THEN CAST(R.[intDELETE] AS int)
			ELSE CAST(R.[intEXECUTE] AS int) END)
	FROM [dbo].[RightsToISObject] R
	WHERE (R.[intIDISObject] = @IDISObject OR R.[intIDISObject] IS NULL)
		AND (R.[intIDFunctionClass] = @IDFunction OR R.[intIDFunctionClass] IS NULL OR @IDFunction = 0)
		AND R.[intIDRightHolder] IN (
			SELECT A.[intIDRightsHolder] FROM [dbo].[Account] A WHERE A.[intIDAccount] = @IDAccount
			UNION
			SELECT O.[intIDRightsHolder] FROM [dbo].[Account] A INNER JOIN [dbo].[Role] O ON O.[intIDRole] = A.[intIDRole] WHERE A.[intIDAccount] = @IDAccount)
	SELECT CAST(ISNULL(@intRight, 0) AS smallint) AS [intRight], ISNULL(@intFunctionRight, ISNULL(@DefFuncValue, 0)) AS [intFunctionRight]
GO

/* ---------------------------------------------------------------------------------------------
	Languages, currencies, global settings
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_GlobalSettSection_BySectionCode]
	@strSectionCode nvarchar(100)
AS
SET NOCOUNT ON
	SELECT
		T.[intIDGlobalSettSection],
		T.[intIDISObject],
		T.[strSectionCode],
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
	FROM [dbo].[GlobalSettSection] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[strSectionCode] = @strSectionCode AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[Global_sp_AddRestriction]
	@KeyName nvarchar(100),
	@Value nvarchar(4000),
	@ValueType nvarchar(255),
	@Version nvarchar(50),
	@BuyEnabled bit,
	@Rank int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Global_Restrictions] WHERE [KeyName] = @KeyName
	INSERT INTO [dbo].[Global_Restrictions] ([KeyName], [Value], [ValueType], [Version], [Rank], [BuyEnabled], [LastModified])
	VALUES (@KeyName, @Value, @ValueType, @Version, @Rank, ISNULL(@BuyEnabled, 0), GETDATE())
GO

/* ---------------------------------------------------------------------------------------------
	Designer: user settings (SQLConfig)
--------------------------------------------------------------------------------------------- */
/* every element with its full name (names of its ancestors joined by @separator), parents first */
CREATE PROCEDURE [dbo].[DSG_UserSettings_Element_GetElements]
	@separator nvarchar(10)
AS
SET NOCOUNT ON
	CREATE TABLE #elements ([intID] int, [strFullName] nvarchar(4000))
	INSERT INTO #elements ([intID], [strFullName])
	SELECT [intID], [strElementName] FROM [dbo].[DSG_UserSettings_Element] WHERE [intElementParentID] IS NULL
	WHILE @@ROWCOUNT > 0
		INSERT INTO #elements ([intID], [strFullName])
		SELECT E.[intID], P.[strFullName] + @separator + E.[strElementName]
		FROM [dbo].[DSG_UserSettings_Element] E INNER JOIN #elements P ON P.[intID] = E.[intElementParentID]
		WHERE E.[intID] NOT IN (SELECT [intID] FROM #elements)
	SELECT E.[intID], E.[strElementName], F.[strFullName], E.[intElementParentID]
	FROM [dbo].[DSG_UserSettings_Element] E INNER JOIN #elements F ON F.[intID] = E.[intID]
	ORDER BY E.[intID]
	DROP TABLE #elements
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_Element_Insert]
	@strElementName nvarchar(255),
	@intElementParentID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_UserSettings_Element] ([strElementName], [intElementParentID]) VALUES (@strElementName, @intElementParentID)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_KeyName_GetKeynames]
AS
SET NOCOUNT ON
	SELECT [intID], [intElementID], [strKeyName] FROM [dbo].[DSG_UserSettings_KeyName] ORDER BY [intID]
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_KeyName_Insert]
	@strKeyName nvarchar(255),
	@intElementID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_UserSettings_KeyName] ([intElementID], [strKeyName]) VALUES (@intElementID, @strKeyName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_GetSettings]
	@intAccountID int
AS
SET NOCOUNT ON
	SELECT [intElementID], [intKeyNameID], [strValueType], CASE WHEN [strValue] IS NULL THEN CAST([txtValue] AS nvarchar(max)) ELSE [strValue] END AS [strValue]
	FROM [dbo].[DSG_UserSettingsToAccount]
	WHERE [intAccountID] = @intAccountID
GO

/* a value longer than 4000 characters comes in @txtValue */
CREATE PROCEDURE [dbo].[DSG_UserSettingsToAccount_Insert]
	@intElementID int,
	@intAccountID int,
	@intKeyNameID int,
	@strValue nvarchar(4000),
	@strValueType nvarchar(255),
	@txtValue ntext
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_UserSettingsToAccount] WHERE [intElementID] = @intElementID AND [intAccountID] = @intAccountID AND [intKeyNameID] = @intKeyNameID
	INSERT INTO [dbo].[DSG_UserSettingsToAccount] ([intElementID], [intAccountID], [intKeyNameID], [strValue], [strValueType], [txtValue])
	VALUES (@intElementID, @intAccountID, @intKeyNameID, @strValue, @strValueType, @txtValue)
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_EraseUserSettings]
	@intAccountID int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_UserSettingsToAccount] WHERE [intAccountID] = @intAccountID
GO

CREATE PROCEDURE [dbo].[DSG_UserSettings_Erase]
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_UserSettingsToAccount]
	DELETE FROM [dbo].[DSG_UserSettings_KeyName]
	DELETE FROM [dbo].[DSG_UserSettings_Element]
GO

/* ---------------------------------------------------------------------------------------------
	Designer: form sizes and grid columns
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[DSG_FormSizeToAccount_Insert]
	@intAccountID int,
	@intFormID int,
	@strFormName nvarchar(255),
	@intLeft int,
	@intTop int,
	@intWidth int,
	@intHeight int,
	@intState int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_FormSizeToAccount] WHERE [intAccountID] = @intAccountID AND [intFormID] = @intFormID
	INSERT INTO [dbo].[DSG_FormSizeToAccount] ([intAccountID], [intFormID], [strFormName], [intLeft], [intTop], [intWidth], [intHeight], [intState])
	VALUES (@intAccountID, @intFormID, @strFormName, @intLeft, @intTop, @intWidth, @intHeight, @intState)
GO

CREATE PROCEDURE [dbo].[DSG_FormSizeToAccount_Get]
	@intAccountID int,
	@intFormID int
AS
SET NOCOUNT ON
	SELECT [intLeft], [intTop], [intWidth], [intHeight], [intState], [strFormName]
	FROM [dbo].[DSG_FormSizeToAccount]
	WHERE [intAccountID] = @intAccountID AND [intFormID] = @intFormID
GO

CREATE PROCEDURE [dbo].[DSG_Grid_GetInfo]
	@intGridID int
AS
SET NOCOUNT ON
	SELECT [intID], [strName], [strCollectionClass], [strCollectionItemClass] FROM [dbo].[DSG_Grid] WHERE [intID] = @intGridID
GO

/* the columns of a grid as the account arranged them, or as the grid defines them when he did not */
CREATE PROCEDURE [dbo].[DSG_GridColumnsToAccount_Get]
	@intGridID int,
	@intAccountID int,
	@intGridVariation int
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [intColumnID] FROM [dbo].[DSG_GridColumnsToAccount] WHERE [intGridID] = @intGridID AND [intAccountID] = @intAccountID AND [intGridVariation] = ISNULL(@intGridVariation, 0))
		SELECT C.[intID], C.[strColumnName], C.[intColumnNameTextID], C.[intColumnNameDescID], C.[intColumnAlignment], C.[bitCanSort],
			A.[bitVisible], A.[intWidth], C.[strPropertyFullName], C.[strPropertyType], C.[bitMassReplaceDisabled], A.[bitSortEnabled], A.[bitSortDirection]
		FROM [dbo].[DSG_GridColumnsToAccount] A INNER JOIN [dbo].[DSG_GridColumn] C ON C.[intID] = A.[intColumnID]
		WHERE A.[intGridID] = @intGridID AND A.[intAccountID] = @intAccountID AND A.[intGridVariation] = ISNULL(@intGridVariation, 0)
		ORDER BY A.[intDisplayIndex]
	ELSE
		SELECT C.[intID], C.[strColumnName], C.[intColumnNameTextID], C.[intColumnNameDescID], C.[intColumnAlignment], C.[bitCanSort],
			C.[bitVisible], C.[intWidth], C.[strPropertyFullName], C.[strPropertyType], C.[bitMassReplaceDisabled], CAST(0 AS bit) AS [bitSortEnabled], CAST(0 AS bit) AS [bitSortDirection]
		FROM [dbo].[DSG_GridColumn] C
		WHERE C.[intGridID] = @intGridID
		ORDER BY C.[intDisplayIndex]
GO

CREATE PROCEDURE [dbo].[DSG_GridColumnsToAccount_Delete]
	@intGridID int,
	@intAccountID int,
	@intGridVariation int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_GridColumnsToAccount] WHERE [intGridID] = @intGridID AND [intAccountID] = @intAccountID AND [intGridVariation] = ISNULL(@intGridVariation, 0)
GO

CREATE PROCEDURE [dbo].[DSG_GridColumnsToAccount_Insert]
	@intGridID int,
	@intAccountID int,
	@intColumnID int,
	@intWidth int,
	@bitVisible bit,
	@intDisplayIndex int,
	@bitSortEnabled bit,
	@bitSortDirection bit,
	@intGridVariation int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_GridColumnsToAccount] ([intGridID], [intAccountID], [intColumnID], [intWidth], [bitVisible], [intDisplayIndex], [bitSortEnabled], [bitSortDirection], [intGridVariation])
	VALUES (@intGridID, @intAccountID, @intColumnID, @intWidth, ISNULL(@bitVisible, 1), @intDisplayIndex, ISNULL(@bitSortEnabled, 0), ISNULL(@bitSortDirection, 0), ISNULL(@intGridVariation, 0))
GO

/* ---------------------------------------------------------------------------------------------
	Designer: filters
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[DSG_Filters_GetConstraints]
	@guidModuleID uniqueidentifier
AS
SET NOCOUNT ON
	SELECT [intID], [guidModuleID], [strConstraint], [strConstraintDescription], [strDataType], [strPossibleValues], [strPossibleValuesDescription]
	FROM [dbo].[DSG_Filters_Constraints]
	WHERE [guidModuleID] = @guidModuleID
	ORDER BY [intID]
GO

CREATE PROCEDURE [dbo].[DSG_Filters_GetAllConstraints]
AS
SET NOCOUNT ON
	SELECT [intID], [guidModuleID], [strConstraint], [strConstraintDescription], [strDataType], [strPossibleValues], [strPossibleValuesDescription]
	FROM [dbo].[DSG_Filters_Constraints]
	ORDER BY [intID]
GO

/* 1 when the module has filter constraints, else 0 */
CREATE PROCEDURE [dbo].[DSG_Filters_ModuleConstraintsExists]
	@guidModuleID uniqueidentifier
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [intID] FROM [dbo].[DSG_Filters_Constraints] WHERE [guidModuleID] = @guidModuleID)
		SELECT 1
	ELSE
		SELECT 0
GO

/* the common filters of a module and those of the account */
CREATE PROCEDURE [dbo].[DSG_Filters_SelectModuleFilters]
	@guidModuleID uniqueidentifier,
	@intAccountID int
AS
SET NOCOUNT ON
	SELECT [intID], [strName], [intRootLevelID], [intAccountID], [guidModuleID], [bitIsFastFilter]
	FROM [dbo].[DSG_Filters]
	WHERE [guidModuleID] = @guidModuleID AND ([intAccountID] IS NULL OR [intAccountID] = @intAccountID)
	ORDER BY [intID]
GO

CREATE PROCEDURE [dbo].[DSG_Filters_SelectFilter]
	@intID int
AS
SET NOCOUNT ON
	SELECT [intID], [strName], [intRootLevelID], [intAccountID], [guidModuleID], [bitIsFastFilter]
	FROM [dbo].[DSG_Filters]
	WHERE [intID] = @intID
GO

/* the level tree of a filter, parents before their children */
CREATE PROCEDURE [dbo].[DSG_Filters_SelectLevelsByFilterID]
	@intFilterID int
AS
SET NOCOUNT ON
	CREATE TABLE #levels ([intID] int)
	INSERT INTO #levels ([intID]) SELECT [intRootLevelID] FROM [dbo].[DSG_Filters] WHERE [intID] = @intFilterID AND [intRootLevelID] IS NOT NULL
	WHILE @@ROWCOUNT > 0
		INSERT INTO #levels ([intID])
		SELECT L.[intID] FROM [dbo].[DSG_Filters_Levels] L INNER JOIN #levels P ON P.[intID] = L.[intParentID]
		WHERE L.[intID] NOT IN (SELECT [intID] FROM #levels)
	SELECT L.[intID], L.[intOperator], L.[intParentID]
	FROM [dbo].[DSG_Filters_Levels] L INNER JOIN #levels T ON T.[intID] = L.[intID]
	ORDER BY L.[intID]
	DROP TABLE #levels
GO

CREATE PROCEDURE [dbo].[DSG_Filters_SelectConditionsInLevel]
	@intLevelID int
AS
SET NOCOUNT ON
	SELECT [intID], [intLevelID], [intConstraintID], [intOperator], [intOrder], [strValue]
	FROM [dbo].[DSG_Filters_Conditions]
	WHERE [intLevelID] = @intLevelID
	ORDER BY [intOrder]
GO

CREATE PROCEDURE [dbo].[DSG_Filters_InsertFilter]
	@strName nvarchar(255),
	@intRootLevelID int,
	@intAccountID int,
	@guidModuleID uniqueidentifier,
	@bitIsFastFilter bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_Filters] ([strName], [intRootLevelID], [intAccountID], [guidModuleID], [bitIsFastFilter])
	VALUES (@strName, @intRootLevelID, CASE WHEN @intAccountID < 0 THEN NULL ELSE @intAccountID END, @guidModuleID, ISNULL(@bitIsFastFilter, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[DSG_Filters_UpdateFilter]
	@intID int,
	@strName nvarchar(255),
	@intRootLevelID int,
	@bitIsFastFilter bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[DSG_Filters] SET [strName] = @strName, [intRootLevelID] = @intRootLevelID, [bitIsFastFilter] = ISNULL(@bitIsFastFilter, 0)
	WHERE [intID] = @intID
GO

CREATE PROCEDURE [dbo].[DSG_Filters_InsertLevel]
	@intOperator int,
	@intParentID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_Filters_Levels] ([intOperator], [intParentID]) VALUES (@intOperator, @intParentID)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[DSG_Filters_InsertCondition]
	@intLevelID int,
	@intConstraintID int,
	@intOperator int,
	@intOrder int,
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_Filters_Conditions] ([intLevelID], [intConstraintID], [intOperator], [intOrder], [strValue])
	VALUES (@intLevelID, @intConstraintID, @intOperator, @intOrder, @strValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

/* removes the levels and conditions of a filter, the filter row stays */
CREATE PROCEDURE [dbo].[DSG_Filters_DeleteLevelsTree]
	@intFilterID int
AS
SET NOCOUNT ON
	CREATE TABLE #levels ([intID] int)
	INSERT INTO #levels ([intID]) SELECT [intRootLevelID] FROM [dbo].[DSG_Filters] WHERE [intID] = @intFilterID AND [intRootLevelID] IS NOT NULL
	WHILE @@ROWCOUNT > 0
		INSERT INTO #levels ([intID])
		SELECT L.[intID] FROM [dbo].[DSG_Filters_Levels] L INNER JOIN #levels P ON P.[intID] = L.[intParentID]
		WHERE L.[intID] NOT IN (SELECT [intID] FROM #levels)
	DELETE FROM [dbo].[DSG_Filters_Conditions] WHERE [intLevelID] IN (SELECT [intID] FROM #levels)
	DELETE FROM [dbo].[DSG_Filters_Levels] WHERE [intID] IN (SELECT [intID] FROM #levels)
	UPDATE [dbo].[DSG_Filters] SET [intRootLevelID] = NULL WHERE [intID] = @intFilterID
	DROP TABLE #levels
GO

CREATE PROCEDURE [dbo].[DSG_Filters_DeleteFilter]
	@intID int
AS
SET NOCOUNT ON
	EXEC [dbo].[DSG_Filters_DeleteLevelsTree] @intID
	DELETE FROM [dbo].[DSG_Filters] WHERE [intID] = @intID
GO

/* ---------------------------------------------------------------------------------------------
	Designer: files in the database (SQLFileSystem); @intSubLevelID -1 means every sub level
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[DSG_SQLFS_Files_Get]
	@intLevelID int,
	@intSubLevelID int
AS
SET NOCOUNT ON
	SELECT [guidID], [intLevelID], [intSubLevelID], [strOriginalFileName], [strOriginalExtension], [strOriginalPath], [intSize], [intDataWidth], [intDataHeight], [intType], [blobThumbnail], [datChangedOn], [intDataHashCode]
	FROM [dbo].[DSG_SQLFS_File]
	WHERE [intLevelID] = @intLevelID AND (@intSubLevelID = -1 OR [intSubLevelID] = @intSubLevelID)
GO

CREATE PROCEDURE [dbo].[DSG_SQLFS_File_GetRawData]
	@guidID uniqueidentifier
AS
SET NOCOUNT ON
	SELECT [blobData] FROM [dbo].[DSG_SQLFS_File] WHERE [guidID] = @guidID
GO

CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Insert]
	@guidID uniqueidentifier,
	@intLevelID int,
	@intSubLevelID int,
	@strOriginalFileName nvarchar(255),
	@strOriginalExtension nvarchar(50),
	@strOriginalPath nvarchar(1000),
	@intSize int,
	@intDataWidth int,
	@intDataHeight int,
	@intType int,
	@blobThumbnail image,
	@blobData image,
	@datChangedOn datetime,
	@intDataHashCode bigint
AS
SET NOCOUNT ON
	IF @guidID IS NULL
		SET @guidID = NEWID()
	INSERT INTO [dbo].[DSG_SQLFS_File] ([guidID], [intLevelID], [intSubLevelID], [strOriginalFileName], [strOriginalExtension], [strOriginalPath], [intSize], [intDataWidth], [intDataHeight], [intType], [blobThumbnail], [blobData], [datChangedOn], [intDataHashCode])
	VALUES (@guidID, @intLevelID, @intSubLevelID, @strOriginalFileName, @strOriginalExtension, @strOriginalPath, @intSize, @intDataWidth, @intDataHeight, @intType, @blobThumbnail, @blobData, @datChangedOn, @intDataHashCode)
	SELECT @guidID
GO

CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Update]
	@guidID uniqueidentifier,
	@intLevelID int,
	@intSubLevelID int,
	@strOriginalFileName nvarchar(255),
	@strOriginalExtension nvarchar(50),
	@strOriginalPath nvarchar(1000),
	@intSize int,
	@intDataWidth int,
	@intDataHeight int,
	@intType int,
	@blobThumbnail image,
	@blobData image,
	@datChangedOn datetime,
	@intDataHashCode bigint
AS
SET NOCOUNT ON
	UPDATE [dbo].[DSG_SQLFS_File] SET
		[intLevelID] = @intLevelID,
		[intSubLevelID] = @intSubLevelID,
		[strOriginalFileName] = @strOriginalFileName,
		[strOriginalExtension] = @strOriginalExtension,
		[strOriginalPath] = @strOriginalPath,
		[intSize] = @intSize,
		[intDataWidth] = @intDataWidth,
		[intDataHeight] = @intDataHeight,
		[intType] = @intType,
		[blobThumbnail] = @blobThumbnail,
		[blobData] = @blobData,
		[datChangedOn] = @datChangedOn,
		[intDataHashCode] = @intDataHashCode
	WHERE [guidID] = @guidID
	SELECT @guidID
GO

CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Delete]
	@guidID uniqueidentifier
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_SQLFS_File] WHERE [guidID] = @guidID
GO

CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Delete_Ex]
	@intLevelID int,
	@intSubLevelID int
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_SQLFS_File] WHERE [intLevelID] = @intLevelID AND (@intSubLevelID = -1 OR [intSubLevelID] = @intSubLevelID)
GO

/* ---------------------------------------------------------------------------------------------
	Log (LogObject.SendMessageToService): values in the order the log object sends them
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[LOG_InsertMessage]
	@guidID uniqueidentifier,
	@intLogFileID int,
	@intShopID int,
	@intUserID int,
	@intPriority int,
	@datTimeStamp datetime,
	@intRequestType int,
	@strMessage nvarchar(4000),
	@txtDescription ntext
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LOG_Message] ([guidID], [intLogFileID], [intShopID], [intUserID], [intPriority], [datTimeStamp], [intRequestType], [strMessage], [txtDescription])
	VALUES (@guidID, @intLogFileID, @intShopID, @intUserID, @intPriority, @datTimeStamp, @intRequestType, @strMessage, @txtDescription)
GO

CREATE PROCEDURE [dbo].[LOG_InsertAction]
	@guidActionID uniqueidentifier,
	@intLogFileID int,
	@intShopID int,
	@intUserID int,
	@intPriority int,
	@datTimeStamp datetime,
	@numDuration float,
	@intRequestType int,
	@strMessage nvarchar(4000),
	@txtDescription ntext
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LOG_Action] ([guidActionID], [intLogFileID], [intShopID], [intUserID], [intPriority], [datTimeStamp], [numDuration], [intRequestType], [strMessage], [txtDescription])
	VALUES (@guidActionID, @intLogFileID, @intShopID, @intUserID, @intPriority, @datTimeStamp, @numDuration, @intRequestType, @strMessage, @txtDescription)
GO

/* ---------------------------------------------------------------------------------------------
	Version and start data (InshopInstaller.RunInstall/Upgrade). Each spInstall* procedure gets the
	whole XML file of its data as @xmltext and keeps data that is already present, so the start data
	can be loaded again by every upgrade.
--------------------------------------------------------------------------------------------- */
/* a new version is stored with the data not yet imported (bitDataSucces = 0); the same version
   again leaves the flag as the data import set it */
CREATE PROCEDURE [dbo].[UpdateVersionInfo]
	@MajorVersion int,
	@MinorVersion int,
	@SubVersion int = 0
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [strKey] FROM [dbo].[APP_Version] WHERE [strKey] = N'DB')
	BEGIN
		IF NOT EXISTS (SELECT [strKey] FROM [dbo].[APP_Version] WHERE [strKey] = N'DB' AND [intMajorVersion] = @MajorVersion AND [intMinorVersion] = @MinorVersion AND [intSubVersion] = ISNULL(@SubVersion, 0))
			UPDATE [dbo].[APP_Version] SET [intMajorVersion] = @MajorVersion, [intMinorVersion] = @MinorVersion, [intSubVersion] = ISNULL(@SubVersion, 0), [bitDataSucces] = 0
			WHERE [strKey] = N'DB'
	END
	ELSE
		INSERT INTO [dbo].[APP_Version] ([strKey], [intMajorVersion], [intMinorVersion], [intSubVersion], [bitDataSucces])
		VALUES (N'DB', @MajorVersion, @MinorVersion, ISNULL(@SubVersion, 0), 0)
GO

/* isobjecttype.xml: <ISOBJECTTYPES><ISOBJECTTYPE intIDISObjectType=".." strDescription=".." .../></ISOBJECTTYPES> */
CREATE PROCEDURE [dbo].[spInstallISObjectType]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[ISObjectType] WHERE [intIDISObjectType] IN (
		SELECT [intIDISObjectType] FROM OPENXML(@hDoc, '/ISOBJECTTYPES/ISOBJECTTYPE', 1) WITH ([intIDISObjectType] int))
	INSERT INTO [dbo].[ISObjectType] ([intIDISObjectType], [bitEXECUTEEnabled], [bitACCESSEnabled], [bitREADEnabled], [bitCHANGEEnabled], [bitCHANGERIGHTSEnabled], [bitWRITEEnabled], [bitDELETEEnabled], [strDescription], [strConfigName], [strConfigCollection])
	SELECT [intIDISObjectType], ISNULL([bitEXECUTEEnabled], 0), ISNULL([bitACCESSEnabled], 1), ISNULL([bitREADEnabled], 1), ISNULL([bitCHANGEEnabled], 1), ISNULL([bitCHANGERIGHTSEnabled], 1), ISNULL([bitWRITEEnabled], 1), ISNULL([bitDELETEEnabled], 1), [strDescription], [strConfigName], [strConfigCollection]
	FROM OPENXML(@hDoc, '/ISOBJECTTYPES/ISOBJECTTYPE', 1)
	WITH ([intIDISObjectType] int, [bitEXECUTEEnabled] bit, [bitACCESSEnabled] bit, [bitREADEnabled] bit, [bitCHANGEEnabled] bit, [bitCHANGERIGHTSEnabled] bit, [bitWRITEEnabled] bit, [bitDELETEEnabled] bit, [strDescription] nvarchar(255), [strConfigName] nvarchar(100), [strConfigCollection] nvarchar(100))
	EXEC sp_xml_removedocument @hDoc
GO

/* GlobalRestrictions.xml: <GLOBALRESTRICTIONS><RESTRICTION KeyName=".." Value=".." ValueType=".." .../></GLOBALRESTRICTIONS>;
   a restriction already stored (set by a licence) is kept */
CREATE PROCEDURE [dbo].[spInstallGlobalRestrictions]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[Global_Restrictions] ([KeyName], [Value], [ValueType], [Version], [Rank], [BuyEnabled], [LastModified])
	SELECT X.[KeyName], X.[Value], X.[ValueType], X.[Version], X.[Rank], ISNULL(X.[BuyEnabled], 0), GETDATE()
	FROM OPENXML(@hDoc, '/GLOBALRESTRICTIONS/RESTRICTION', 1)
	WITH ([KeyName] nvarchar(100), [Value] nvarchar(4000), [ValueType] nvarchar(255), [Version] nvarchar(50), [Rank] int, [BuyEnabled] bit) X
	WHERE X.[KeyName] NOT IN (SELECT [KeyName] FROM [dbo].[Global_Restrictions])
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_Grid.xml: <DSG_GRIDS><DSG_GRID intID=".." strName=".." strCollectionClass=".." strCollectionItemClass=".."/></DSG_GRIDS> */
CREATE PROCEDURE [dbo].[spInstallDSGGrid]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_Grid] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_GRIDS/DSG_GRID', 1) WITH ([intID] int))
	INSERT INTO [dbo].[DSG_Grid] ([intID], [strName], [strCollectionClass], [strCollectionItemClass])
	SELECT [intID], [strName], [strCollectionClass], [strCollectionItemClass]
	FROM OPENXML(@hDoc, '/DSG_GRIDS/DSG_GRID', 1)
	WITH ([intID] int, [strName] nvarchar(255), [strCollectionClass] nvarchar(500), [strCollectionItemClass] nvarchar(500))
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_GridColumn.xml: <DSG_GRIDCOLUMNS><DSG_GRIDCOLUMN intID=".." intGridID=".." strColumnName=".." .../></DSG_GRIDCOLUMNS> */
CREATE PROCEDURE [dbo].[spInstallDSGGrid_Column]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_GridColumn] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_GRIDCOLUMNS/DSG_GRIDCOLUMN', 1) WITH ([intID] int))
	INSERT INTO [dbo].[DSG_GridColumn] ([intID], [intGridID], [strColumnName], [intColumnNameTextID], [intColumnNameDescID], [intColumnAlignment], [bitCanSort], [bitVisible], [intWidth], [intDisplayIndex], [strPropertyFullName], [strPropertyType], [bitMassReplaceDisabled])
	SELECT [intID], [intGridID], [strColumnName], [intColumnNameTextID], [intColumnNameDescID], [intColumnAlignment], ISNULL([bitCanSort], 1), ISNULL([bitVisible], 1), [intWidth], [intDisplayIndex], [strPropertyFullName], [strPropertyType], [bitMassReplaceDisabled]
	FROM OPENXML(@hDoc, '/DSG_GRIDCOLUMNS/DSG_GRIDCOLUMN', 1)
	WITH ([intID] int, [intGridID] int, [strColumnName] nvarchar(255), [intColumnNameTextID] int, [intColumnNameDescID] int, [intColumnAlignment] int, [bitCanSort] bit, [bitVisible] bit, [intWidth] int, [intDisplayIndex] int, [strPropertyFullName] nvarchar(500), [strPropertyType] nvarchar(500), [bitMassReplaceDisabled] bit)
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_Filters_Constraints.xml: <DSG_FILTERS_CONSTRAINTS><CONSTRAINT intID=".." guidModuleID=".." strConstraint=".." .../></DSG_FILTERS_CONSTRAINTS> */
CREATE PROCEDURE [dbo].[spInstallDSGFiltersConstraints]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_Filters_Constraints] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_FILTERS_CONSTRAINTS/CONSTRAINT', 1) WITH ([intID] int))
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Constraints] ON
	INSERT INTO [dbo].[DSG_Filters_Constraints] ([intID], [guidModuleID], [strConstraint], [strConstraintDescription], [strDataType], [strPossibleValues], [strPossibleValuesDescription])
	SELECT [intID], [guidModuleID], [strConstraint], [strConstraintDescription], [strDataType], [strPossibleValues], [strPossibleValuesDescription]
	FROM OPENXML(@hDoc, '/DSG_FILTERS_CONSTRAINTS/CONSTRAINT', 1)
	WITH ([intID] int, [guidModuleID] uniqueidentifier, [strConstraint] nvarchar(255), [strConstraintDescription] nvarchar(255), [strDataType] nvarchar(255), [strPossibleValues] nvarchar(4000), [strPossibleValuesDescription] nvarchar(4000))
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Constraints] OFF
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_Filters.xml: <DSG_FILTERS><FILTER intID=".." strName=".." intRootLevelID=".." guidModuleID=".." bitIsFastFilter=".."/></DSG_FILTERS> */
CREATE PROCEDURE [dbo].[spInstallDSGFilters]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_Filters] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_FILTERS/FILTER', 1) WITH ([intID] int))
	SET IDENTITY_INSERT [dbo].[DSG_Filters] ON
	INSERT INTO [dbo].[DSG_Filters] ([intID], [strName], [intRootLevelID], [intAccountID], [guidModuleID], [bitIsFastFilter])
	SELECT [intID], [strName], [intRootLevelID], [intAccountID], [guidModuleID], ISNULL([bitIsFastFilter], 0)
	FROM OPENXML(@hDoc, '/DSG_FILTERS/FILTER', 1)
	WITH ([intID] int, [strName] nvarchar(255), [intRootLevelID] int, [intAccountID] int, [guidModuleID] uniqueidentifier, [bitIsFastFilter] bit)
	SET IDENTITY_INSERT [dbo].[DSG_Filters] OFF
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_Filters_Levels.xml: <DSG_FILTERS_LEVELS><LEVEL intID=".." intOperator=".." intParentID=".."/></DSG_FILTERS_LEVELS> */
CREATE PROCEDURE [dbo].[spInstallDSGFiltersLevels]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_Filters_Levels] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_FILTERS_LEVELS/LEVEL', 1) WITH ([intID] int))
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Levels] ON
	INSERT INTO [dbo].[DSG_Filters_Levels] ([intID], [intOperator], [intParentID])
	SELECT [intID], [intOperator], [intParentID]
	FROM OPENXML(@hDoc, '/DSG_FILTERS_LEVELS/LEVEL', 1)
	WITH ([intID] int, [intOperator] int, [intParentID] int)
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Levels] OFF
	EXEC sp_xml_removedocument @hDoc
GO

/* DSG_Filters_Conditions.xml: <DSG_FILTERS_CONDITIONS><CONDITION intID=".." intLevelID=".." intConstraintID=".." intOperator=".." intOrder=".." strValue=".."/></DSG_FILTERS_CONDITIONS> */
CREATE PROCEDURE [dbo].[spInstallDSGFiltersConditions]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	DELETE FROM [dbo].[DSG_Filters_Conditions] WHERE [intID] IN (SELECT [intID] FROM OPENXML(@hDoc, '/DSG_FILTERS_CONDITIONS/CONDITION', 1) WITH ([intID] int))
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Conditions] ON
	INSERT INTO [dbo].[DSG_Filters_Conditions] ([intID], [intLevelID], [intConstraintID], [intOperator], [intOrder], [strValue])
	SELECT [intID], [intLevelID], [intConstraintID], [intOperator], [intOrder], [strValue]
	FROM OPENXML(@hDoc, '/DSG_FILTERS_CONDITIONS/CONDITION', 1)
	WITH ([intID] int, [intLevelID] int, [intConstraintID] int, [intOperator] int, [intOrder] int, [strValue] nvarchar(4000))
	SET IDENTITY_INSERT [dbo].[DSG_Filters_Conditions] OFF
	EXEC sp_xml_removedocument @hDoc
GO

/* basic data of a new shop: the "Server" nest (nest 1, the one the data belongs to), the Czech
   language with its currency, the Czech Republic and its VAT rates; data already present is kept */
CREATE PROCEDURE [dbo].[spInsertBasicAppData]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDISObject int
	DECLARE @intIDLanguage int
	DECLARE @intIDCurrency int
	DECLARE @intIDCountry int
	DECLARE @intIDVATRate int
	DECLARE @intIDLanguageDependant int

	IF NOT EXISTS (SELECT [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server')
		INSERT INTO [dbo].[Nest] ([strTextID], [intUseBuyingPriceListInPriceCalculations]) VALUES (N'Server', 0)
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'

	IF NOT EXISTS (SELECT L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'CS')
	BEGIN
		/* Czech crown */
		INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
		SET @intIDLanguageDependant = SCOPE_IDENTITY()
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (14, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CZK', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[Currency] ([intIDISObject], [strCode], [strSymbol], [bitIsRoot], [numRootCurrencyExchangeRate], [intIDLanguageDependant], [strCurrencyFormat], [numRoundProductPrice], [numRoundOrderPrice], [intDualCurrencyRoundType])
		VALUES (@intIDISObject, N'CZK', N'Kč', 1, 1, @intIDLanguageDependant, N'STANDARD', 0.5, 0.5, 0)
		SET @intIDCurrency = SCOPE_IDENTITY()

		/* Czech, the default language */
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (11, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CS', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[Language] ([intIDISObject], [strName], [intIDCurrency], [bitIsDefault])
		VALUES (@intIDISObject, N'Čeština', @intIDCurrency, 1)
		SET @intIDLanguage = SCOPE_IDENTITY()
		INSERT INTO [dbo].[CurrenciesForLanguage] ([intIDLanguage], [intIDCurrency]) VALUES (@intIDLanguage, @intIDCurrency)
		INSERT INTO [dbo].[LanguageAttrs] ([strName], [intIDLanguage], [intIDLanguageDependant], [bitDisabled])
		VALUES (N'Česká koruna', @intIDLanguage, @intIDLanguageDependant, 0)

		/* Czech Republic and its VAT rates */
		INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
		SET @intIDLanguageDependant = SCOPE_IDENTITY()
		INSERT INTO [dbo].[LanguageAttrs] ([strName], [intIDLanguage], [intIDLanguageDependant], [bitDisabled])
		VALUES (N'Česká republika', @intIDLanguage, @intIDLanguageDependant, 0)
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (9, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CZ', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[Country] ([intIDISObject], [strTextCode], [intIDLanguageDependant], [strAddressFormat], [bitDisabled])
		VALUES (@intIDISObject, N'CZ', @intIDLanguageDependant, N'STANDARD', 0)
		SET @intIDCountry = SCOPE_IDENTITY()

		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (21, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'BASIC', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[VATRate] ([intIDISObject], [strDescription]) VALUES (@intIDISObject, N'Základní sazba')
		SET @intIDVATRate = SCOPE_IDENTITY()
		INSERT INTO [dbo].[CountryVATRate] ([numRate], [intIDCountry], [intIDVatRate]) VALUES (21, @intIDCountry, @intIDVATRate)

		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (21, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'REDUCED', 1)
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[VATRate] ([intIDISObject], [strDescription]) VALUES (@intIDISObject, N'Snížená sazba')
		SET @intIDVATRate = SCOPE_IDENTITY()
		INSERT INTO [dbo].[CountryVATRate] ([numRate], [intIDCountry], [intIDVatRate]) VALUES (12, @intIDCountry, @intIDVATRate)
	END
GO
