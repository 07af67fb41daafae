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

/* Data exchange (UploadDBFilesAction): the shop's files downloaded into the same store */
CREATE PROCEDURE [dbo].[EXCH_SQLFS_File_Insert]
	@guidID uniqueidentifier,
	@strOriginalFileName nvarchar(255),
	@strOriginalExtension nvarchar(50),
	@strOriginalPath nvarchar(1000),
	@intSize int,
	@blobData image,
	@intLevelID int,
	@intSubLevelID int,
	@intType int,
	@intHeight int,
	@intWidth int,
	@ThumbData image,
	@intDataHashCode bigint
AS
SET NOCOUNT ON
	DECLARE @datChangedOn datetime
	SET @datChangedOn = GETDATE()
	EXEC [dbo].[DSG_SQLFS_File_Insert] @guidID, @intLevelID, @intSubLevelID, @strOriginalFileName, @strOriginalExtension, @strOriginalPath, @intSize, @intWidth, @intHeight, @intType, @ThumbData, @blobData, @datChangedOn, @intDataHashCode
GO

CREATE PROCEDURE [dbo].[EXCH_SQLFS_File_Update]
	@guidID uniqueidentifier,
	@strOriginalFileName nvarchar(255),
	@strOriginalExtension nvarchar(50),
	@strOriginalPath nvarchar(1000),
	@intSize int,
	@blobData image,
	@ThumbData image,
	@intDataHashCode bigint
AS
SET NOCOUNT ON
	UPDATE [dbo].[DSG_SQLFS_File] SET
		[strOriginalFileName] = @strOriginalFileName,
		[strOriginalExtension] = @strOriginalExtension,
		[strOriginalPath] = @strOriginalPath,
		[intSize] = @intSize,
		[blobThumbnail] = @ThumbData,
		[blobData] = @blobData,
		[datChangedOn] = GETDATE(),
		[intDataHashCode] = @intDataHashCode
	WHERE [guidID] = @guidID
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
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID], [strTextID])
		VALUES (9, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CZ', 1, N'Česká republika')
		SET @intIDISObject = SCOPE_IDENTITY()
		INSERT INTO [dbo].[Country] ([intIDISObject], [strTextCode], [intIDLanguageDependant], [strAddressFormat], [bitDisabled])
		VALUES (@intIDISObject, N'CZ', @intIDLanguageDependant, N'STANDARD', 0)
		SET @intIDCountry = SCOPE_IDENTITY()

		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (21, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'VATRATE_STANDARD', 1)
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

	/* the web shop's start data (layout, catalogue, profile) */
	EXEC [dbo].[spInsertShopStartData]

	/* the auction site's account of the auction module (003) */
	EXEC [dbo].[spInstallAukroProvider]
GO

/* =============================================================================================
	Web shop: layout module (070), shop modules (ShopManager), visit statistics (StatLog)
============================================================================================= */
/* layout module objects: read, read by external id, create, update, delete as above */
CREATE PROCEDURE [dbo].[sp_read_ConfigParam]
	@intIDConfigParam int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDConfigParam],
		T.[intIDISObject],
		T.[strPossibleValues],
		T.[intTypeValue],
		T.[strDefaultStringValue],
		T.[numDefaultNumValue],
		T.[intDefaultLogValue],
		T.[datDefaultDateValue],
		T.[intIDConfigParamGroup],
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
	FROM [dbo].[LAY_ConfigParam] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDConfigParam] = @intIDConfigParam
GO

CREATE PROCEDURE [dbo].[sp_read_ConfigParam_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDConfigParam],
		T.[intIDISObject],
		T.[strPossibleValues],
		T.[intTypeValue],
		T.[strDefaultStringValue],
		T.[numDefaultNumValue],
		T.[intDefaultLogValue],
		T.[datDefaultDateValue],
		T.[intIDConfigParamGroup],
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
	FROM [dbo].[LAY_ConfigParam] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_ConfigParam]
	@intIDISObject int,
	@strPossibleValues nvarchar(4000),
	@intTypeValue int,
	@strDefaultStringValue nvarchar(4000),
	@numDefaultNumValue float,
	@intDefaultLogValue smallint,
	@datDefaultDateValue datetime,
	@intIDConfigParamGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ConfigParam] ([intIDISObject], [strPossibleValues], [intTypeValue], [strDefaultStringValue], [numDefaultNumValue], [intDefaultLogValue], [datDefaultDateValue], [intIDConfigParamGroup])
	VALUES (@intIDISObject, @strPossibleValues, @intTypeValue, @strDefaultStringValue, @numDefaultNumValue, @intDefaultLogValue, @datDefaultDateValue, @intIDConfigParamGroup)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ConfigParam]
	@intIDConfigParam int,
	@strPossibleValues nvarchar(4000),
	@intTypeValue int,
	@strDefaultStringValue nvarchar(4000),
	@numDefaultNumValue float,
	@intDefaultLogValue smallint,
	@datDefaultDateValue datetime,
	@intIDConfigParamGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ConfigParam] SET
		[strPossibleValues] = @strPossibleValues,
		[intTypeValue] = @intTypeValue,
		[strDefaultStringValue] = @strDefaultStringValue,
		[numDefaultNumValue] = @numDefaultNumValue,
		[intDefaultLogValue] = @intDefaultLogValue,
		[datDefaultDateValue] = @datDefaultDateValue,
		[intIDConfigParamGroup] = @intIDConfigParamGroup
	WHERE [intIDConfigParam] = @intIDConfigParam
GO

CREATE PROCEDURE [dbo].[sp_delete_ConfigParam]
	@intIDConfigParam int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_ConfigParam] WHERE [intIDConfigParam] = @intIDConfigParam
		DELETE FROM [dbo].[LAY_ConfigParam] WHERE [intIDConfigParam] = @intIDConfigParam
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_ConfigParam] WHERE [intIDConfigParam] = @intIDConfigParam)
GO

CREATE PROCEDURE [dbo].[sp_read_ConfigParamValue]
	@intIDProfile int
AS
SET NOCOUNT ON
	SELECT
		T.[intValueType],
		T.[strStringValue],
		T.[numNumberValue],
		T.[datDateValue],
		T.[intLogicalValue],
		T.[intIDProfile],
		T.[intIDConfigParam]
	FROM [dbo].[LAY_ConfigParamValue] T
	WHERE T.[intIDProfile] = @intIDProfile
GO

CREATE PROCEDURE [dbo].[sp_create_ConfigParamValue]
	@intValueType int,
	@strStringValue nvarchar(4000),
	@numNumberValue float,
	@datDateValue datetime,
	@intLogicalValue smallint,
	@intIDProfile int,
	@intIDConfigParam int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ConfigParamValue] ([intValueType], [strStringValue], [numNumberValue], [datDateValue], [intLogicalValue], [intIDProfile], [intIDConfigParam])
	VALUES (@intValueType, @strStringValue, @numNumberValue, @datDateValue, @intLogicalValue, @intIDProfile, @intIDConfigParam)
	SELECT @intIDProfile
GO

CREATE PROCEDURE [dbo].[sp_update_ConfigParamValue]
	@intIDProfile int,
	@intIDConfigParam int,
	@intValueType int,
	@strStringValue nvarchar(4000),
	@numNumberValue float,
	@datDateValue datetime,
	@intLogicalValue smallint
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ConfigParamValue] SET
		[intValueType] = @intValueType,
		[strStringValue] = @strStringValue,
		[numNumberValue] = @numNumberValue,
		[datDateValue] = @datDateValue,
		[intLogicalValue] = @intLogicalValue
	WHERE [intIDProfile] = @intIDProfile AND [intIDConfigParam] = @intIDConfigParam
GO

CREATE PROCEDURE [dbo].[sp_delete_ConfigParamValue]
	@intIDProfile int,
	@intIDConfigParam int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_ConfigParamValue] WHERE [intIDProfile] = @intIDProfile AND [intIDConfigParam] = @intIDConfigParam
GO

CREATE PROCEDURE [dbo].[sp_read_Filter]
	@intFiltrID int
AS
SET NOCOUNT ON
	SELECT
		T.[intFiltrID],
		T.[intIDISObject],
		T.[bitIsFullTimeFilter],
		T.[bitIsEnabled],
		T.[intIDName],
		T.[intIDDescription],
		T.[intIDSelectConditionNode],
		T.[intIDFilterGroup],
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
	FROM [dbo].[LAY_Filter] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intFiltrID] = @intFiltrID
GO

CREATE PROCEDURE [dbo].[sp_read_Filter_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intFiltrID],
		T.[intIDISObject],
		T.[bitIsFullTimeFilter],
		T.[bitIsEnabled],
		T.[intIDName],
		T.[intIDDescription],
		T.[intIDSelectConditionNode],
		T.[intIDFilterGroup],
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
	FROM [dbo].[LAY_Filter] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Filter]
	@intIDISObject int,
	@bitIsFullTimeFilter bit,
	@bitIsEnabled bit,
	@intIDName int,
	@intIDDescription int,
	@intIDSelectConditionNode int,
	@intIDFilterGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Filter] ([intIDISObject], [bitIsFullTimeFilter], [bitIsEnabled], [intIDName], [intIDDescription], [intIDSelectConditionNode], [intIDFilterGroup])
	VALUES (@intIDISObject, ISNULL(@bitIsFullTimeFilter, 0), ISNULL(@bitIsEnabled, 0), @intIDName, @intIDDescription, @intIDSelectConditionNode, @intIDFilterGroup)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Filter]
	@intFiltrID int,
	@bitIsFullTimeFilter bit,
	@bitIsEnabled bit,
	@intIDName int,
	@intIDDescription int,
	@intIDSelectConditionNode int,
	@intIDFilterGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Filter] SET
		[bitIsFullTimeFilter] = ISNULL(@bitIsFullTimeFilter, 0),
		[bitIsEnabled] = ISNULL(@bitIsEnabled, 0),
		[intIDName] = @intIDName,
		[intIDDescription] = @intIDDescription,
		[intIDSelectConditionNode] = @intIDSelectConditionNode,
		[intIDFilterGroup] = @intIDFilterGroup
	WHERE [intFiltrID] = @intFiltrID
GO

CREATE PROCEDURE [dbo].[sp_delete_Filter]
	@intFiltrID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Filter] WHERE [intFiltrID] = @intFiltrID
		DELETE FROM [dbo].[LAY_Filter] WHERE [intFiltrID] = @intFiltrID
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Filter] WHERE [intFiltrID] = @intFiltrID)
GO

CREATE PROCEDURE [dbo].[sp_read_FilterGroup]
	@intIDFilterGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDFilterGroup],
		T.[intIDISObject],
		T.[intIDUserText],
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
	FROM [dbo].[LAY_FilterGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDFilterGroup] = @intIDFilterGroup
GO

CREATE PROCEDURE [dbo].[sp_read_FilterGroup_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDFilterGroup],
		T.[intIDISObject],
		T.[intIDUserText],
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
	FROM [dbo].[LAY_FilterGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_FilterGroup]
	@intIDISObject int,
	@intIDUserText int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_FilterGroup] ([intIDISObject], [intIDUserText])
	VALUES (@intIDISObject, @intIDUserText)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_FilterGroup]
	@intIDFilterGroup int,
	@intIDUserText int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_FilterGroup] SET
		[intIDUserText] = @intIDUserText
	WHERE [intIDFilterGroup] = @intIDFilterGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_FilterGroup]
	@intIDFilterGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_FilterGroup] WHERE [intIDFilterGroup] = @intIDFilterGroup
		DELETE FROM [dbo].[LAY_FilterGroup] WHERE [intIDFilterGroup] = @intIDFilterGroup
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_FilterGroup] WHERE [intIDFilterGroup] = @intIDFilterGroup)
GO

CREATE PROCEDURE [dbo].[sp_read_Image]
	@intIDImage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImage],
		T.[intIDISObject],
		T.[strPath],
		T.[intHeight],
		T.[intWidth],
		T.[strGuid],
		T.[intIDSchema],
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
	FROM [dbo].[LAY_Image] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDImage] = @intIDImage
GO

CREATE PROCEDURE [dbo].[sp_read_Image_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImage],
		T.[intIDISObject],
		T.[strPath],
		T.[intHeight],
		T.[intWidth],
		T.[strGuid],
		T.[intIDSchema],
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
	FROM [dbo].[LAY_Image] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Image]
	@intIDISObject int,
	@strPath nvarchar(4000),
	@intHeight int,
	@intWidth int,
	@strGuid nvarchar(4000),
	@intIDSchema int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Image] ([intIDISObject], [strPath], [intHeight], [intWidth], [strGuid], [intIDSchema])
	VALUES (@intIDISObject, @strPath, @intHeight, @intWidth, @strGuid, @intIDSchema)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Image]
	@intIDImage int,
	@strPath nvarchar(4000),
	@intHeight int,
	@intWidth int,
	@strGuid nvarchar(4000),
	@intIDSchema int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Image] SET
		[strPath] = @strPath,
		[intHeight] = @intHeight,
		[intWidth] = @intWidth,
		[strGuid] = @strGuid,
		[intIDSchema] = @intIDSchema
	WHERE [intIDImage] = @intIDImage
GO

CREATE PROCEDURE [dbo].[sp_delete_Image]
	@intIDImage int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Image] WHERE [intIDImage] = @intIDImage
		DELETE FROM [dbo].[LAY_Image] WHERE [intIDImage] = @intIDImage
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Image] WHERE [intIDImage] = @intIDImage)
GO

CREATE PROCEDURE [dbo].[sp_read_ImageIdentifier]
	@intIDImageIdentifier int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImageIdentifier],
		T.[strName],
		T.[strDescription],
		T.[intPriority]
	FROM [dbo].[LAY_ImageIdentifier] T
	WHERE T.[intIDImageIdentifier] = @intIDImageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_create_ImageIdentifier]
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intPriority int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ImageIdentifier] ([strName], [strDescription], [intPriority])
	VALUES (@strName, @strDescription, @intPriority)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ImageIdentifier]
	@intIDImageIdentifier int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intPriority int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ImageIdentifier] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[intPriority] = @intPriority
	WHERE [intIDImageIdentifier] = @intIDImageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_delete_ImageIdentifier]
	@intIDImageIdentifier int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_ImageIdentifier] WHERE [intIDImageIdentifier] = @intIDImageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_read_ImageSet]
	@intIDImageSet int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImageSet],
		T.[intIDISObject],
		T.[strName],
		T.[strDescription],
		T.[strDirectory],
		T.[bitBuiltIn],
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
	FROM [dbo].[LAY_ImageSet] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDImageSet] = @intIDImageSet
GO

CREATE PROCEDURE [dbo].[sp_read_ImageSet_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImageSet],
		T.[intIDISObject],
		T.[strName],
		T.[strDescription],
		T.[strDirectory],
		T.[bitBuiltIn],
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
	FROM [dbo].[LAY_ImageSet] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_ImageSet]
	@intIDISObject int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@strDirectory nvarchar(4000),
	@bitBuiltIn bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ImageSet] ([intIDISObject], [strName], [strDescription], [strDirectory], [bitBuiltIn])
	VALUES (@intIDISObject, @strName, @strDescription, @strDirectory, ISNULL(@bitBuiltIn, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ImageSet]
	@intIDImageSet int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@strDirectory nvarchar(4000),
	@bitBuiltIn bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ImageSet] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[strDirectory] = @strDirectory,
		[bitBuiltIn] = ISNULL(@bitBuiltIn, 0)
	WHERE [intIDImageSet] = @intIDImageSet
GO

CREATE PROCEDURE [dbo].[sp_delete_ImageSet]
	@intIDImageSet int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_ImageSet] WHERE [intIDImageSet] = @intIDImageSet
		DELETE FROM [dbo].[LAY_ImageSet] WHERE [intIDImageSet] = @intIDImageSet
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_ImageSet] WHERE [intIDImageSet] = @intIDImageSet)
GO

CREATE PROCEDURE [dbo].[sp_read_ImageUsageCondition]
	@intIDImageUsageCondition int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDImageUsageCondition],
		T.[intIDSchema],
		T.[intIDLanguage],
		T.[intIDImageIdentifier],
		T.[intIDImage]
	FROM [dbo].[LAY_ImageUsageCondition] T
	WHERE T.[intIDImageUsageCondition] = @intIDImageUsageCondition
GO

CREATE PROCEDURE [dbo].[sp_create_ImageUsageCondition]
	@intIDSchema int,
	@intIDLanguage int,
	@intIDImageIdentifier int,
	@intIDImage int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ImageUsageCondition] ([intIDSchema], [intIDLanguage], [intIDImageIdentifier], [intIDImage])
	VALUES (@intIDSchema, @intIDLanguage, @intIDImageIdentifier, @intIDImage)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ImageUsageCondition]
	@intIDImageUsageCondition int,
	@intIDSchema int,
	@intIDLanguage int,
	@intIDImageIdentifier int,
	@intIDImage int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ImageUsageCondition] SET
		[intIDSchema] = @intIDSchema,
		[intIDLanguage] = @intIDLanguage,
		[intIDImageIdentifier] = @intIDImageIdentifier,
		[intIDImage] = @intIDImage
	WHERE [intIDImageUsageCondition] = @intIDImageUsageCondition
GO

CREATE PROCEDURE [dbo].[sp_delete_ImageUsageCondition]
	@intIDImageUsageCondition int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_ImageUsageCondition] WHERE [intIDImageUsageCondition] = @intIDImageUsageCondition
GO

CREATE PROCEDURE [dbo].[sp_read_InputCondition]
	@intIDInputCondition int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDInputCondition],
		T.[strURL],
		T.[intTest],
		T.[strURLAtributes],
		T.[intIDProfile],
		T.[strGuid],
		T.[strStartConditions],
		T.[strFilterConditions]
	FROM [dbo].[LAY_InputCondition] T
	WHERE T.[intIDInputCondition] = @intIDInputCondition
GO

CREATE PROCEDURE [dbo].[sp_create_InputCondition]
	@strURL nvarchar(4000),
	@intTest smallint,
	@strURLAtributes nvarchar(4000),
	@intIDProfile int,
	@strGuid nvarchar(4000),
	@strStartConditions nvarchar(4000),
	@strFilterConditions nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_InputCondition] ([strURL], [intTest], [strURLAtributes], [intIDProfile], [strGuid], [strStartConditions], [strFilterConditions])
	VALUES (@strURL, @intTest, @strURLAtributes, @intIDProfile, @strGuid, @strStartConditions, @strFilterConditions)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_InputCondition]
	@intIDInputCondition int,
	@strURL nvarchar(4000),
	@intTest smallint,
	@strURLAtributes nvarchar(4000),
	@intIDProfile int,
	@strGuid nvarchar(4000),
	@strStartConditions nvarchar(4000),
	@strFilterConditions nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_InputCondition] SET
		[strURL] = @strURL,
		[intTest] = @intTest,
		[strURLAtributes] = @strURLAtributes,
		[intIDProfile] = @intIDProfile,
		[strGuid] = @strGuid,
		[strStartConditions] = @strStartConditions,
		[strFilterConditions] = @strFilterConditions
	WHERE [intIDInputCondition] = @intIDInputCondition
GO

CREATE PROCEDURE [dbo].[sp_delete_InputCondition]
	@intIDInputCondition int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_InputCondition] WHERE [intIDInputCondition] = @intIDInputCondition
GO

CREATE PROCEDURE [dbo].[sp_read_OrderCondition]
	@intOrderConditionID int
AS
SET NOCOUNT ON
	SELECT
		T.[intOrderConditionID],
		T.[bitOrderType],
		T.[intPriority],
		T.[intFiltrID],
		T.[strConstraint]
	FROM [dbo].[LAY_OrderCondition] T
	WHERE T.[intOrderConditionID] = @intOrderConditionID
GO

CREATE PROCEDURE [dbo].[sp_create_OrderCondition]
	@bitOrderType bit,
	@intPriority int,
	@intFiltrID int,
	@strConstraint nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_OrderCondition] ([bitOrderType], [intPriority], [intFiltrID], [strConstraint])
	VALUES (ISNULL(@bitOrderType, 0), @intPriority, @intFiltrID, @strConstraint)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderCondition]
	@intOrderConditionID int,
	@bitOrderType bit,
	@intPriority int,
	@intFiltrID int,
	@strConstraint nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_OrderCondition] SET
		[bitOrderType] = ISNULL(@bitOrderType, 0),
		[intPriority] = @intPriority,
		[intFiltrID] = @intFiltrID,
		[strConstraint] = @strConstraint
	WHERE [intOrderConditionID] = @intOrderConditionID
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderCondition]
	@intOrderConditionID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_OrderCondition] WHERE [intOrderConditionID] = @intOrderConditionID
GO

CREATE PROCEDURE [dbo].[sp_read_PageIdentifier]
	@intIDPageIdentifier int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPageIdentifier],
		T.[strName],
		T.[intIDNativeModule],
		T.[bitDefault],
		T.[strKeyword],
		T.[strDescription]
	FROM [dbo].[LAY_PageIdentifier] T
	WHERE T.[intIDPageIdentifier] = @intIDPageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_create_PageIdentifier]
	@strName nvarchar(4000),
	@intIDNativeModule int,
	@bitDefault bit,
	@strKeyword nvarchar(4000),
	@strDescription nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [intIDNativeModule], [bitDefault], [strKeyword], [strDescription])
	VALUES (@strName, @intIDNativeModule, ISNULL(@bitDefault, 0), @strKeyword, @strDescription)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_PageIdentifier]
	@intIDPageIdentifier int,
	@strName nvarchar(4000),
	@intIDNativeModule int,
	@bitDefault bit,
	@strKeyword nvarchar(4000),
	@strDescription nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_PageIdentifier] SET
		[strName] = @strName,
		[intIDNativeModule] = @intIDNativeModule,
		[bitDefault] = ISNULL(@bitDefault, 0),
		[strKeyword] = @strKeyword,
		[strDescription] = @strDescription
	WHERE [intIDPageIdentifier] = @intIDPageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_delete_PageIdentifier]
	@intIDPageIdentifier int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_PageIdentifier] WHERE [intIDPageIdentifier] = @intIDPageIdentifier
GO

CREATE PROCEDURE [dbo].[sp_read_Profile]
	@intIDProfile int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProfile],
		T.[intIDISObject],
		T.[intDefaultLevelID],
		T.[intDefaultPriceList],
		T.[bitIsDefault],
		T.[intIDDefaultDelivery],
		T.[intIDDefaultPayment],
		T.[intDefRecPriceListID],
		T.[intDefBuyingPriceListID],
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
	FROM [dbo].[LAY_Profile] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProfile] = @intIDProfile
GO

CREATE PROCEDURE [dbo].[sp_read_Profile_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProfile],
		T.[intIDISObject],
		T.[intDefaultLevelID],
		T.[intDefaultPriceList],
		T.[bitIsDefault],
		T.[intIDDefaultDelivery],
		T.[intIDDefaultPayment],
		T.[intDefRecPriceListID],
		T.[intDefBuyingPriceListID],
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
	FROM [dbo].[LAY_Profile] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Profile]
	@intIDISObject int,
	@intDefaultLevelID int,
	@intDefaultPriceList int,
	@bitIsDefault bit,
	@intIDDefaultDelivery int,
	@intIDDefaultPayment int,
	@intDefRecPriceListID int,
	@intDefBuyingPriceListID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Profile] ([intIDISObject], [intDefaultLevelID], [intDefaultPriceList], [bitIsDefault], [intIDDefaultDelivery], [intIDDefaultPayment], [intDefRecPriceListID], [intDefBuyingPriceListID])
	VALUES (@intIDISObject, @intDefaultLevelID, @intDefaultPriceList, ISNULL(@bitIsDefault, 0), @intIDDefaultDelivery, @intIDDefaultPayment, @intDefRecPriceListID, @intDefBuyingPriceListID)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Profile]
	@intIDProfile int,
	@intDefaultLevelID int,
	@intDefaultPriceList int,
	@bitIsDefault bit,
	@intIDDefaultDelivery int,
	@intIDDefaultPayment int,
	@intDefRecPriceListID int,
	@intDefBuyingPriceListID int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Profile] SET
		[intDefaultLevelID] = @intDefaultLevelID,
		[intDefaultPriceList] = @intDefaultPriceList,
		[bitIsDefault] = ISNULL(@bitIsDefault, 0),
		[intIDDefaultDelivery] = @intIDDefaultDelivery,
		[intIDDefaultPayment] = @intIDDefaultPayment,
		[intDefRecPriceListID] = @intDefRecPriceListID,
		[intDefBuyingPriceListID] = @intDefBuyingPriceListID
	WHERE [intIDProfile] = @intIDProfile
GO

CREATE PROCEDURE [dbo].[sp_delete_Profile]
	@intIDProfile int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Profile] WHERE [intIDProfile] = @intIDProfile
		DELETE FROM [dbo].[LAY_Profile] WHERE [intIDProfile] = @intIDProfile
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Profile] WHERE [intIDProfile] = @intIDProfile)
GO

CREATE PROCEDURE [dbo].[sp_read_ProfileFilter]
	@intIDProfileFilter int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProfileFilter],
		T.[intFiltrID],
		T.[intIDProfile]
	FROM [dbo].[LAY_ProfileFilter] T
	WHERE T.[intIDProfileFilter] = @intIDProfileFilter
GO

CREATE PROCEDURE [dbo].[sp_create_ProfileFilter]
	@intFiltrID int,
	@intIDProfile int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ProfileFilter] ([intFiltrID], [intIDProfile])
	VALUES (@intFiltrID, @intIDProfile)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProfileFilter]
	@intIDProfileFilter int,
	@intFiltrID int,
	@intIDProfile int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ProfileFilter] SET
		[intFiltrID] = @intFiltrID,
		[intIDProfile] = @intIDProfile
	WHERE [intIDProfileFilter] = @intIDProfileFilter
GO

CREATE PROCEDURE [dbo].[sp_delete_ProfileFilter]
	@intIDProfileFilter int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_ProfileFilter] WHERE [intIDProfileFilter] = @intIDProfileFilter
GO

CREATE PROCEDURE [dbo].[sp_read_ProfileLanguage]
	@intRowID int
AS
SET NOCOUNT ON
	SELECT
		T.[intRowID],
		T.[bitIsDefault],
		T.[intIDProfile],
		T.[intIDLanguage],
		T.[intIDFlagImage],
		T.[strFlagImage]
	FROM [dbo].[LAY_ProfileLanguage] T
	WHERE T.[intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_create_ProfileLanguage]
	@bitIsDefault bit,
	@intIDProfile int,
	@intIDLanguage int,
	@intIDFlagImage int,
	@strFlagImage nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_ProfileLanguage] ([bitIsDefault], [intIDProfile], [intIDLanguage], [intIDFlagImage], [strFlagImage])
	VALUES (ISNULL(@bitIsDefault, 0), @intIDProfile, @intIDLanguage, @intIDFlagImage, @strFlagImage)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProfileLanguage]
	@intRowID int,
	@bitIsDefault bit,
	@intIDProfile int,
	@intIDLanguage int,
	@intIDFlagImage int,
	@strFlagImage nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_ProfileLanguage] SET
		[bitIsDefault] = ISNULL(@bitIsDefault, 0),
		[intIDProfile] = @intIDProfile,
		[intIDLanguage] = @intIDLanguage,
		[intIDFlagImage] = @intIDFlagImage,
		[strFlagImage] = @strFlagImage
	WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_delete_ProfileLanguage]
	@intRowID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_ProfileLanguage] WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_read_Schema]
	@intIDSchema int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSchema],
		T.[intIDISObject],
		T.[strFilesPath],
		T.[strDirectory],
		T.[strSelectedLayout],
		T.[strPossibleSchemata],
		T.[strLayoutIdentifiers],
		T.[intIDOriginalSchema],
		T.[strInsertedCss],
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
	FROM [dbo].[LAY_Schema] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDSchema] = @intIDSchema
GO

CREATE PROCEDURE [dbo].[sp_read_Schema_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSchema],
		T.[intIDISObject],
		T.[strFilesPath],
		T.[strDirectory],
		T.[strSelectedLayout],
		T.[strPossibleSchemata],
		T.[strLayoutIdentifiers],
		T.[intIDOriginalSchema],
		T.[strInsertedCss],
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
	FROM [dbo].[LAY_Schema] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Schema]
	@intIDISObject int,
	@strFilesPath nvarchar(4000),
	@strDirectory nvarchar(4000),
	@strSelectedLayout nvarchar(4000),
	@strPossibleSchemata nvarchar(4000),
	@strLayoutIdentifiers nvarchar(4000),
	@intIDOriginalSchema int,
	@strInsertedCss nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Schema] ([intIDISObject], [strFilesPath], [strDirectory], [strSelectedLayout], [strPossibleSchemata], [strLayoutIdentifiers], [intIDOriginalSchema], [strInsertedCss])
	VALUES (@intIDISObject, @strFilesPath, @strDirectory, @strSelectedLayout, @strPossibleSchemata, @strLayoutIdentifiers, @intIDOriginalSchema, @strInsertedCss)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Schema]
	@intIDSchema int,
	@strFilesPath nvarchar(4000),
	@strDirectory nvarchar(4000),
	@strSelectedLayout nvarchar(4000),
	@strPossibleSchemata nvarchar(4000),
	@strLayoutIdentifiers nvarchar(4000),
	@intIDOriginalSchema int,
	@strInsertedCss nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Schema] SET
		[strFilesPath] = @strFilesPath,
		[strDirectory] = @strDirectory,
		[strSelectedLayout] = @strSelectedLayout,
		[strPossibleSchemata] = @strPossibleSchemata,
		[strLayoutIdentifiers] = @strLayoutIdentifiers,
		[intIDOriginalSchema] = @intIDOriginalSchema,
		[strInsertedCss] = @strInsertedCss
	WHERE [intIDSchema] = @intIDSchema
GO

CREATE PROCEDURE [dbo].[sp_delete_Schema]
	@intIDSchema int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Schema] WHERE [intIDSchema] = @intIDSchema
		DELETE FROM [dbo].[LAY_Schema] WHERE [intIDSchema] = @intIDSchema
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Schema] WHERE [intIDSchema] = @intIDSchema)
GO

CREATE PROCEDURE [dbo].[sp_read_SchemaUsage]
	@intIDSchemaUsage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSchemaUsage],
		T.[intIDSchema],
		T.[intIDTemplateSet]
	FROM [dbo].[LAY_SchemaUsage] T
	WHERE T.[intIDSchemaUsage] = @intIDSchemaUsage
GO

CREATE PROCEDURE [dbo].[sp_create_SchemaUsage]
	@intIDSchema int,
	@intIDTemplateSet int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_SchemaUsage] ([intIDSchema], [intIDTemplateSet])
	VALUES (@intIDSchema, @intIDTemplateSet)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_SchemaUsage]
	@intIDSchemaUsage int,
	@intIDSchema int,
	@intIDTemplateSet int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_SchemaUsage] SET
		[intIDSchema] = @intIDSchema,
		[intIDTemplateSet] = @intIDTemplateSet
	WHERE [intIDSchemaUsage] = @intIDSchemaUsage
GO

CREATE PROCEDURE [dbo].[sp_delete_SchemaUsage]
	@intIDSchemaUsage int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_SchemaUsage] WHERE [intIDSchemaUsage] = @intIDSchemaUsage
GO

CREATE PROCEDURE [dbo].[sp_read_SelectCondition]
	@intSelectConditionID int
AS
SET NOCOUNT ON
	SELECT
		T.[intSelectConditionID],
		T.[strPossibleValues],
		T.[intSearchOperator],
		T.[strConstraint],
		T.[bitIsDynamicCondition],
		T.[intIDSelectConditionNode]
	FROM [dbo].[LAY_SelectCondition] T
	WHERE T.[intSelectConditionID] = @intSelectConditionID
GO

CREATE PROCEDURE [dbo].[sp_create_SelectCondition]
	@strPossibleValues nvarchar(4000),
	@intSearchOperator int,
	@strConstraint nvarchar(4000),
	@bitIsDynamicCondition bit,
	@intIDSelectConditionNode int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_SelectCondition] ([strPossibleValues], [intSearchOperator], [strConstraint], [bitIsDynamicCondition], [intIDSelectConditionNode])
	VALUES (@strPossibleValues, @intSearchOperator, @strConstraint, ISNULL(@bitIsDynamicCondition, 0), @intIDSelectConditionNode)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_SelectCondition]
	@intSelectConditionID int,
	@strPossibleValues nvarchar(4000),
	@intSearchOperator int,
	@strConstraint nvarchar(4000),
	@bitIsDynamicCondition bit,
	@intIDSelectConditionNode int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_SelectCondition] SET
		[strPossibleValues] = @strPossibleValues,
		[intSearchOperator] = @intSearchOperator,
		[strConstraint] = @strConstraint,
		[bitIsDynamicCondition] = ISNULL(@bitIsDynamicCondition, 0),
		[intIDSelectConditionNode] = @intIDSelectConditionNode
	WHERE [intSelectConditionID] = @intSelectConditionID
GO

CREATE PROCEDURE [dbo].[sp_delete_SelectCondition]
	@intSelectConditionID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_SelectCondition] WHERE [intSelectConditionID] = @intSelectConditionID
GO

CREATE PROCEDURE [dbo].[sp_read_SelectConditionNode]
	@intIDSelectConditionNode int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSelectConditionNode],
		T.[intOperator],
		T.[intIDSelectConditionNodeParent]
	FROM [dbo].[LAY_SelectConditionNode] T
	WHERE T.[intIDSelectConditionNode] = @intIDSelectConditionNode
GO

CREATE PROCEDURE [dbo].[sp_create_SelectConditionNode]
	@intOperator smallint,
	@intIDSelectConditionNodeParent int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_SelectConditionNode] ([intOperator], [intIDSelectConditionNodeParent])
	VALUES (@intOperator, @intIDSelectConditionNodeParent)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_SelectConditionNode]
	@intIDSelectConditionNode int,
	@intOperator smallint,
	@intIDSelectConditionNodeParent int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_SelectConditionNode] SET
		[intOperator] = @intOperator,
		[intIDSelectConditionNodeParent] = @intIDSelectConditionNodeParent
	WHERE [intIDSelectConditionNode] = @intIDSelectConditionNode
GO

CREATE PROCEDURE [dbo].[sp_delete_SelectConditionNode]
	@intIDSelectConditionNode int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_SelectConditionNode] WHERE [intIDSelectConditionNode] = @intIDSelectConditionNode
GO

CREATE PROCEDURE [dbo].[sp_read_Skin]
	@intIDSkin int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSkin],
		T.[intIDISObject],
		T.[intIDTemplateSet],
		T.[intIDSchema],
		T.[intIDDefaultTemplateSet],
		T.[intIDDefaultSchema],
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
	FROM [dbo].[LAY_Skin] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDSkin] = @intIDSkin
GO

CREATE PROCEDURE [dbo].[sp_read_Skin_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSkin],
		T.[intIDISObject],
		T.[intIDTemplateSet],
		T.[intIDSchema],
		T.[intIDDefaultTemplateSet],
		T.[intIDDefaultSchema],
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
	FROM [dbo].[LAY_Skin] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Skin]
	@intIDISObject int,
	@intIDTemplateSet int,
	@intIDSchema int,
	@intIDDefaultTemplateSet int,
	@intIDDefaultSchema int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Skin] ([intIDISObject], [intIDTemplateSet], [intIDSchema], [intIDDefaultTemplateSet], [intIDDefaultSchema])
	VALUES (@intIDISObject, @intIDTemplateSet, @intIDSchema, @intIDDefaultTemplateSet, @intIDDefaultSchema)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Skin]
	@intIDSkin int,
	@intIDTemplateSet int,
	@intIDSchema int,
	@intIDDefaultTemplateSet int,
	@intIDDefaultSchema int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Skin] SET
		[intIDTemplateSet] = @intIDTemplateSet,
		[intIDSchema] = @intIDSchema,
		[intIDDefaultTemplateSet] = @intIDDefaultTemplateSet,
		[intIDDefaultSchema] = @intIDDefaultSchema
	WHERE [intIDSkin] = @intIDSkin
GO

CREATE PROCEDURE [dbo].[sp_delete_Skin]
	@intIDSkin int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Skin] WHERE [intIDSkin] = @intIDSkin
		DELETE FROM [dbo].[LAY_Skin] WHERE [intIDSkin] = @intIDSkin
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Skin] WHERE [intIDSkin] = @intIDSkin)
GO

CREATE PROCEDURE [dbo].[sp_read_SkinUsageCondition]
	@intRowID int
AS
SET NOCOUNT ON
	SELECT
		T.[intRowID],
		T.[intIDLevel],
		T.[intIDProduct],
		T.[intIDLanguage],
		T.[intIDManufacturer],
		T.[intIDSkin],
		T.[intIDProfile],
		T.[bitIsDefault],
		T.[strGuid]
	FROM [dbo].[LAY_SkinUsageCondition] T
	WHERE T.[intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_create_SkinUsageCondition]
	@intIDLevel int,
	@intIDProduct int,
	@intIDLanguage int,
	@intIDManufacturer int,
	@intIDSkin int,
	@intIDProfile int,
	@bitIsDefault bit,
	@strGuid nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_SkinUsageCondition] ([intIDLevel], [intIDProduct], [intIDLanguage], [intIDManufacturer], [intIDSkin], [intIDProfile], [bitIsDefault], [strGuid])
	VALUES (@intIDLevel, @intIDProduct, @intIDLanguage, @intIDManufacturer, @intIDSkin, @intIDProfile, ISNULL(@bitIsDefault, 0), @strGuid)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_SkinUsageCondition]
	@intRowID int,
	@intIDLevel int,
	@intIDProduct int,
	@intIDLanguage int,
	@intIDManufacturer int,
	@intIDSkin int,
	@intIDProfile int,
	@bitIsDefault bit,
	@strGuid nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_SkinUsageCondition] SET
		[intIDLevel] = @intIDLevel,
		[intIDProduct] = @intIDProduct,
		[intIDLanguage] = @intIDLanguage,
		[intIDManufacturer] = @intIDManufacturer,
		[intIDSkin] = @intIDSkin,
		[intIDProfile] = @intIDProfile,
		[bitIsDefault] = ISNULL(@bitIsDefault, 0),
		[strGuid] = @strGuid
	WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_delete_SkinUsageCondition]
	@intRowID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_SkinUsageCondition] WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_read_Tag]
	@intIDTag int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTag],
		T.[strName],
		T.[strDescription],
		T.[intIDTagGroups],
		T.[intPriority]
	FROM [dbo].[Tag] T
	WHERE T.[intIDTag] = @intIDTag
GO

CREATE PROCEDURE [dbo].[sp_create_Tag]
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intIDTagGroups int,
	@intPriority int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority])
	VALUES (@strName, @strDescription, @intIDTagGroups, @intPriority)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Tag]
	@intIDTag int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intIDTagGroups int,
	@intPriority int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Tag] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[intIDTagGroups] = @intIDTagGroups,
		[intPriority] = @intPriority
	WHERE [intIDTag] = @intIDTag
GO

CREATE PROCEDURE [dbo].[sp_delete_Tag]
	@intIDTag int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Tag] WHERE [intIDTag] = @intIDTag
GO

CREATE PROCEDURE [dbo].[sp_read_TagGroups]
	@intIDTagGroups int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTagGroups],
		T.[intIDISObject],
		T.[strName],
		T.[strDescription],
		T.[intPriority],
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
	FROM [dbo].[TagGroups] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDTagGroups] = @intIDTagGroups
GO

CREATE PROCEDURE [dbo].[sp_read_TagGroups_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTagGroups],
		T.[intIDISObject],
		T.[strName],
		T.[strDescription],
		T.[intPriority],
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
	FROM [dbo].[TagGroups] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_TagGroups]
	@intIDISObject int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intPriority int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority])
	VALUES (@intIDISObject, @strName, @strDescription, @intPriority)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TagGroups]
	@intIDTagGroups int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@intPriority int
AS
SET NOCOUNT ON
	UPDATE [dbo].[TagGroups] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[intPriority] = @intPriority
	WHERE [intIDTagGroups] = @intIDTagGroups
GO

CREATE PROCEDURE [dbo].[sp_delete_TagGroups]
	@intIDTagGroups int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[TagGroups] WHERE [intIDTagGroups] = @intIDTagGroups
		DELETE FROM [dbo].[TagGroups] WHERE [intIDTagGroups] = @intIDTagGroups
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[TagGroups] WHERE [intIDTagGroups] = @intIDTagGroups)
GO

CREATE PROCEDURE [dbo].[sp_read_TagProperties]
	@intIDTagProperties int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTagProperties],
		T.[strName],
		T.[strDescription],
		T.[strType],
		T.[intIDTag],
		T.[strDefaultValue],
		T.[strPossibleValues],
		T.[strPossibleTexts],
		T.[intPriority],
		T.[intHidden],
		T.[strTextID],
		T.[intUsing],
		T.[bitLangDependant],
		T.[bitManagerHidden]
	FROM [dbo].[TagProperties] T
	WHERE T.[intIDTagProperties] = @intIDTagProperties
GO

CREATE PROCEDURE [dbo].[sp_create_TagProperties]
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@strType nvarchar(4000),
	@intIDTag int,
	@strDefaultValue nvarchar(4000),
	@strPossibleValues nvarchar(4000),
	@strPossibleTexts nvarchar(4000),
	@intPriority int,
	@intHidden int,
	@strTextID nvarchar(4000),
	@intUsing int,
	@bitLangDependant bit,
	@bitManagerHidden bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [strPossibleTexts], [intPriority], [intHidden], [strTextID], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (@strName, @strDescription, @strType, @intIDTag, @strDefaultValue, @strPossibleValues, @strPossibleTexts, @intPriority, @intHidden, @strTextID, @intUsing, ISNULL(@bitLangDependant, 0), ISNULL(@bitManagerHidden, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TagProperties]
	@intIDTagProperties int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000),
	@strType nvarchar(4000),
	@intIDTag int,
	@strDefaultValue nvarchar(4000),
	@strPossibleValues nvarchar(4000),
	@strPossibleTexts nvarchar(4000),
	@intPriority int,
	@intHidden int,
	@strTextID nvarchar(4000),
	@intUsing int,
	@bitLangDependant bit,
	@bitManagerHidden bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[TagProperties] SET
		[strName] = @strName,
		[strDescription] = @strDescription,
		[strType] = @strType,
		[intIDTag] = @intIDTag,
		[strDefaultValue] = @strDefaultValue,
		[strPossibleValues] = @strPossibleValues,
		[strPossibleTexts] = @strPossibleTexts,
		[intPriority] = @intPriority,
		[intHidden] = @intHidden,
		[strTextID] = @strTextID,
		[intUsing] = @intUsing,
		[bitLangDependant] = ISNULL(@bitLangDependant, 0),
		[bitManagerHidden] = ISNULL(@bitManagerHidden, 0)
	WHERE [intIDTagProperties] = @intIDTagProperties
GO

CREATE PROCEDURE [dbo].[sp_delete_TagProperties]
	@intIDTagProperties int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TagProperties] WHERE [intIDTagProperties] = @intIDTagProperties
GO

CREATE PROCEDURE [dbo].[sp_read_TagPropertiesValues]
	@intIDTagPropertiesValues int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTagPropertiesValues],
		T.[intIDTagProperties],
		T.[intIDProfile],
		T.[strValue]
	FROM [dbo].[TagPropertiesValues] T
	WHERE T.[intIDTagPropertiesValues] = @intIDTagPropertiesValues
GO

CREATE PROCEDURE [dbo].[sp_create_TagPropertiesValues]
	@intIDTagProperties int,
	@intIDProfile int,
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TagPropertiesValues] ([intIDTagProperties], [intIDProfile], [strValue])
	VALUES (@intIDTagProperties, @intIDProfile, @strValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TagPropertiesValues]
	@intIDTagPropertiesValues int,
	@intIDTagProperties int,
	@intIDProfile int,
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[TagPropertiesValues] SET
		[intIDTagProperties] = @intIDTagProperties,
		[intIDProfile] = @intIDProfile,
		[strValue] = @strValue
	WHERE [intIDTagPropertiesValues] = @intIDTagPropertiesValues
GO

CREATE PROCEDURE [dbo].[sp_delete_TagPropertiesValues]
	@intIDTagPropertiesValues int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TagPropertiesValues] WHERE [intIDTagPropertiesValues] = @intIDTagPropertiesValues
GO

CREATE PROCEDURE [dbo].[sp_read_TagPropertyLangValue]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDTagProperties],
		T.[intIDLanguage],
		T.[intIDProfile],
		T.[strValue]
	FROM [dbo].[TagPropertyLangValue] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_TagPropertyLangValue]
	@intIDTagProperties int,
	@intIDLanguage int,
	@intIDProfile int,
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TagPropertyLangValue] ([intIDTagProperties], [intIDLanguage], [intIDProfile], [strValue])
	VALUES (@intIDTagProperties, @intIDLanguage, @intIDProfile, @strValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TagPropertyLangValue]
	@intIDRow int,
	@intIDTagProperties int,
	@intIDLanguage int,
	@intIDProfile int,
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[TagPropertyLangValue] SET
		[intIDTagProperties] = @intIDTagProperties,
		[intIDLanguage] = @intIDLanguage,
		[intIDProfile] = @intIDProfile,
		[strValue] = @strValue
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_TagPropertyLangValue]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TagPropertyLangValue] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_Template]
	@intIDTemplate int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplate],
		T.[intIDISObject],
		T.[strPath],
		T.[intIDTemplateSet],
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
	FROM [dbo].[LAY_Template] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDTemplate] = @intIDTemplate
GO

CREATE PROCEDURE [dbo].[sp_read_Template_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplate],
		T.[intIDISObject],
		T.[strPath],
		T.[intIDTemplateSet],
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
	FROM [dbo].[LAY_Template] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Template]
	@intIDISObject int,
	@strPath nvarchar(4000),
	@intIDTemplateSet int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet])
	VALUES (@intIDISObject, @strPath, @intIDTemplateSet)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Template]
	@intIDTemplate int,
	@strPath nvarchar(4000),
	@intIDTemplateSet int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_Template] SET
		[strPath] = @strPath,
		[intIDTemplateSet] = @intIDTemplateSet
	WHERE [intIDTemplate] = @intIDTemplate
GO

CREATE PROCEDURE [dbo].[sp_delete_Template]
	@intIDTemplate int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_Template] WHERE [intIDTemplate] = @intIDTemplate
		DELETE FROM [dbo].[LAY_Template] WHERE [intIDTemplate] = @intIDTemplate
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_Template] WHERE [intIDTemplate] = @intIDTemplate)
GO

CREATE PROCEDURE [dbo].[sp_read_TemplateSet]
	@intIDTemplateSet int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplateSet],
		T.[intIDISObject],
		T.[strName],
		T.[strDirectory],
		T.[bitBuiltIn],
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
	FROM [dbo].[LAY_TemplateSet] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDTemplateSet] = @intIDTemplateSet
GO

CREATE PROCEDURE [dbo].[sp_read_TemplateSet_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplateSet],
		T.[intIDISObject],
		T.[strName],
		T.[strDirectory],
		T.[bitBuiltIn],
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
	FROM [dbo].[LAY_TemplateSet] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_TemplateSet]
	@intIDISObject int,
	@strName nvarchar(4000),
	@strDirectory nvarchar(4000),
	@bitBuiltIn bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_TemplateSet] ([intIDISObject], [strName], [strDirectory], [bitBuiltIn])
	VALUES (@intIDISObject, @strName, @strDirectory, ISNULL(@bitBuiltIn, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TemplateSet]
	@intIDTemplateSet int,
	@strName nvarchar(4000),
	@strDirectory nvarchar(4000),
	@bitBuiltIn bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_TemplateSet] SET
		[strName] = @strName,
		[strDirectory] = @strDirectory,
		[bitBuiltIn] = ISNULL(@bitBuiltIn, 0)
	WHERE [intIDTemplateSet] = @intIDTemplateSet
GO

CREATE PROCEDURE [dbo].[sp_delete_TemplateSet]
	@intIDTemplateSet int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_TemplateSet] WHERE [intIDTemplateSet] = @intIDTemplateSet
		DELETE FROM [dbo].[LAY_TemplateSet] WHERE [intIDTemplateSet] = @intIDTemplateSet
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_TemplateSet] WHERE [intIDTemplateSet] = @intIDTemplateSet)
GO

CREATE PROCEDURE [dbo].[sp_read_TemplateUsage]
	@intIDTemplateUsage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplateUsage],
		T.[intIDTemplateSet],
		T.[intIDTemplateUsageType],
		T.[intIDPageIdentifier],
		T.[intIDTemplate]
	FROM [dbo].[LAY_TemplateUsage] T
	WHERE T.[intIDTemplateUsage] = @intIDTemplateUsage
GO

CREATE PROCEDURE [dbo].[sp_create_TemplateUsage]
	@intIDTemplateSet int,
	@intIDTemplateUsageType int,
	@intIDPageIdentifier int,
	@intIDTemplate int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	VALUES (@intIDTemplateSet, @intIDTemplateUsageType, @intIDPageIdentifier, @intIDTemplate)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TemplateUsage]
	@intIDTemplateUsage int,
	@intIDTemplateSet int,
	@intIDTemplateUsageType int,
	@intIDPageIdentifier int,
	@intIDTemplate int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_TemplateUsage] SET
		[intIDTemplateSet] = @intIDTemplateSet,
		[intIDTemplateUsageType] = @intIDTemplateUsageType,
		[intIDPageIdentifier] = @intIDPageIdentifier,
		[intIDTemplate] = @intIDTemplate
	WHERE [intIDTemplateUsage] = @intIDTemplateUsage
GO

CREATE PROCEDURE [dbo].[sp_delete_TemplateUsage]
	@intIDTemplateUsage int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_TemplateUsage] WHERE [intIDTemplateUsage] = @intIDTemplateUsage
GO

CREATE PROCEDURE [dbo].[sp_read_TemplateUsageType]
	@intIDTemplateUsageType int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTemplateUsageType],
		T.[strName],
		T.[strDescription]
	FROM [dbo].[LAY_TemplateUsageType] T
	WHERE T.[intIDTemplateUsageType] = @intIDTemplateUsageType
GO

CREATE PROCEDURE [dbo].[sp_create_TemplateUsageType]
	@strName nvarchar(4000),
	@strDescription nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_TemplateUsageType] ([strName], [strDescription])
	VALUES (@strName, @strDescription)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TemplateUsageType]
	@intIDTemplateUsageType int,
	@strName nvarchar(4000),
	@strDescription nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_TemplateUsageType] SET
		[strName] = @strName,
		[strDescription] = @strDescription
	WHERE [intIDTemplateUsageType] = @intIDTemplateUsageType
GO

CREATE PROCEDURE [dbo].[sp_delete_TemplateUsageType]
	@intIDTemplateUsageType int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_TemplateUsageType] WHERE [intIDTemplateUsageType] = @intIDTemplateUsageType
GO

CREATE PROCEDURE [dbo].[sp_read_TextGroup]
	@intIDTextGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTextGroup],
		T.[intIDISObject],
		T.[intPriority],
		T.[intOrderPriority],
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
	FROM [dbo].[LAY_TextGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDTextGroup] = @intIDTextGroup
GO

CREATE PROCEDURE [dbo].[sp_read_TextGroup_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTextGroup],
		T.[intIDISObject],
		T.[intPriority],
		T.[intOrderPriority],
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
	FROM [dbo].[LAY_TextGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_TextGroup]
	@intIDISObject int,
	@intPriority int,
	@intOrderPriority int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_TextGroup] ([intIDISObject], [intPriority], [intOrderPriority])
	VALUES (@intIDISObject, @intPriority, @intOrderPriority)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TextGroup]
	@intIDTextGroup int,
	@intPriority int,
	@intOrderPriority int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_TextGroup] SET
		[intPriority] = @intPriority,
		[intOrderPriority] = @intOrderPriority
	WHERE [intIDTextGroup] = @intIDTextGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_TextGroup]
	@intIDTextGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_TextGroup] WHERE [intIDTextGroup] = @intIDTextGroup
		DELETE FROM [dbo].[LAY_TextGroup] WHERE [intIDTextGroup] = @intIDTextGroup
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_TextGroup] WHERE [intIDTextGroup] = @intIDTextGroup)
GO

CREATE PROCEDURE [dbo].[sp_read_UserLanguageText]
	@intRowID int
AS
SET NOCOUNT ON
	SELECT
		T.[intRowID],
		T.[strDefaultText],
		T.[strText],
		T.[bitUseUserText],
		T.[intIDProfile],
		T.[intIDLanguage],
		T.[intIDUserText]
	FROM [dbo].[LAY_UserLanguageText] T
	WHERE T.[intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_create_UserLanguageText]
	@strDefaultText nvarchar(4000),
	@strText nvarchar(4000),
	@bitUseUserText bit,
	@intIDProfile int,
	@intIDLanguage int,
	@intIDUserText int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_UserLanguageText] ([strDefaultText], [strText], [bitUseUserText], [intIDProfile], [intIDLanguage], [intIDUserText])
	VALUES (@strDefaultText, @strText, ISNULL(@bitUseUserText, 0), @intIDProfile, @intIDLanguage, @intIDUserText)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_UserLanguageText]
	@intRowID int,
	@strDefaultText nvarchar(4000),
	@strText nvarchar(4000),
	@bitUseUserText bit,
	@intIDProfile int,
	@intIDLanguage int,
	@intIDUserText int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_UserLanguageText] SET
		[strDefaultText] = @strDefaultText,
		[strText] = @strText,
		[bitUseUserText] = ISNULL(@bitUseUserText, 0),
		[intIDProfile] = @intIDProfile,
		[intIDLanguage] = @intIDLanguage,
		[intIDUserText] = @intIDUserText
	WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_delete_UserLanguageText]
	@intRowID int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_UserLanguageText] WHERE [intRowID] = @intRowID
GO

CREATE PROCEDURE [dbo].[sp_read_UserText]
	@intIDUserText int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDUserText],
		T.[intIDISObject],
		T.[strUserTextIdentifier],
		T.[intCategory],
		T.[intOrderPriority],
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
	FROM [dbo].[LAY_UserText] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDUserText] = @intIDUserText
GO

CREATE PROCEDURE [dbo].[sp_read_UserText_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDUserText],
		T.[intIDISObject],
		T.[strUserTextIdentifier],
		T.[intCategory],
		T.[intOrderPriority],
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
	FROM [dbo].[LAY_UserText] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_UserText]
	@intIDISObject int,
	@strUserTextIdentifier nvarchar(4000),
	@intCategory int,
	@intOrderPriority int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority])
	VALUES (@intIDISObject, @strUserTextIdentifier, @intCategory, @intOrderPriority)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_UserText]
	@intIDUserText int,
	@strUserTextIdentifier nvarchar(4000),
	@intCategory int,
	@intOrderPriority int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_UserText] SET
		[strUserTextIdentifier] = @strUserTextIdentifier,
		[intCategory] = @intCategory,
		[intOrderPriority] = @intOrderPriority
	WHERE [intIDUserText] = @intIDUserText
GO

CREATE PROCEDURE [dbo].[sp_delete_UserText]
	@intIDUserText int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[LAY_UserText] WHERE [intIDUserText] = @intIDUserText
		DELETE FROM [dbo].[LAY_UserText] WHERE [intIDUserText] = @intIDUserText
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_UserText] WHERE [intIDUserText] = @intIDUserText)
GO

CREATE PROCEDURE [dbo].[sp_read_UserTextInTextGroup]
	@intIDUserTextInTextGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDUserTextInTextGroup],
		T.[intIDUserText],
		T.[intIDTextGroup]
	FROM [dbo].[LAY_UserTextInTextGroup] T
	WHERE T.[intIDUserTextInTextGroup] = @intIDUserTextInTextGroup
GO

CREATE PROCEDURE [dbo].[sp_create_UserTextInTextGroup]
	@intIDUserText int,
	@intIDTextGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LAY_UserTextInTextGroup] ([intIDUserText], [intIDTextGroup])
	VALUES (@intIDUserText, @intIDTextGroup)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_UserTextInTextGroup]
	@intIDUserTextInTextGroup int,
	@intIDUserText int,
	@intIDTextGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[LAY_UserTextInTextGroup] SET
		[intIDUserText] = @intIDUserText,
		[intIDTextGroup] = @intIDTextGroup
	WHERE [intIDUserTextInTextGroup] = @intIDUserTextInTextGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_UserTextInTextGroup]
	@intIDUserTextInTextGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LAY_UserTextInTextGroup] WHERE [intIDUserTextInTextGroup] = @intIDUserTextInTextGroup
GO

CREATE PROCEDURE [dbo].[sp_read_Level]
	@intIDLevel int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLevel],
		T.[intIDISObject],
		T.[intType],
		T.[intOrdering],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[bitHidden],
		T.[bitShowLeafProducts],
		T.[bitSaleForbidden],
		T.[intIDParentLevel],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[intIDPropertyGroup],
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
	FROM [dbo].[Level] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDLevel] = @intIDLevel
GO

CREATE PROCEDURE [dbo].[sp_read_Level_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLevel],
		T.[intIDISObject],
		T.[intType],
		T.[intOrdering],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[bitHidden],
		T.[bitShowLeafProducts],
		T.[bitSaleForbidden],
		T.[intIDParentLevel],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[intIDPropertyGroup],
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
	FROM [dbo].[Level] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Level]
	@intIDISObject int,
	@intType smallint,
	@intOrdering int,
	@strThumbnail nvarchar(4000),
	@strPicture nvarchar(4000),
	@strIDThumbnail nvarchar(4000),
	@strIDPicture nvarchar(4000),
	@bitHidden bit,
	@bitShowLeafProducts bit,
	@bitSaleForbidden bit,
	@intIDParentLevel int,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime,
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@intIDPropertyGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [strThumbnail], [strPicture], [strIDThumbnail], [strIDPicture], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel], [datDate1], [datDate2], [datDate3], [numNumber1], [numNumber2], [numNumber3], [intIDPropertyGroup])
	VALUES (@intIDISObject, @intType, @intOrdering, @strThumbnail, @strPicture, @strIDThumbnail, @strIDPicture, ISNULL(@bitHidden, 0), ISNULL(@bitShowLeafProducts, 0), ISNULL(@bitSaleForbidden, 0), @intIDParentLevel, @datDate1, @datDate2, @datDate3, @numNumber1, @numNumber2, @numNumber3, @intIDPropertyGroup)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Level]
	@intIDLevel int,
	@intType smallint,
	@intOrdering int,
	@strThumbnail nvarchar(4000),
	@strPicture nvarchar(4000),
	@strIDThumbnail nvarchar(4000),
	@strIDPicture nvarchar(4000),
	@bitHidden bit,
	@bitShowLeafProducts bit,
	@bitSaleForbidden bit,
	@intIDParentLevel int,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime,
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@intIDPropertyGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Level] SET
		[intType] = @intType,
		[intOrdering] = @intOrdering,
		[strThumbnail] = @strThumbnail,
		[strPicture] = @strPicture,
		[strIDThumbnail] = @strIDThumbnail,
		[strIDPicture] = @strIDPicture,
		[bitHidden] = ISNULL(@bitHidden, 0),
		[bitShowLeafProducts] = ISNULL(@bitShowLeafProducts, 0),
		[bitSaleForbidden] = ISNULL(@bitSaleForbidden, 0),
		[intIDParentLevel] = @intIDParentLevel,
		[datDate1] = @datDate1,
		[datDate2] = @datDate2,
		[datDate3] = @datDate3,
		[numNumber1] = @numNumber1,
		[numNumber2] = @numNumber2,
		[numNumber3] = @numNumber3,
		[intIDPropertyGroup] = @intIDPropertyGroup
	WHERE [intIDLevel] = @intIDLevel
GO

CREATE PROCEDURE [dbo].[sp_delete_Level]
	@intIDLevel int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Level] WHERE [intIDLevel] = @intIDLevel
		DELETE FROM [dbo].[Level] WHERE [intIDLevel] = @intIDLevel
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Level] WHERE [intIDLevel] = @intIDLevel)
GO

CREATE PROCEDURE [dbo].[sp_read_LevelLangAttrs]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[strName],
		T.[strKeywords],
		T.[strDescription],
		T.[strEnhancedDescription],
		T.[intIDLevel],
		T.[intIDLanguage],
		T.[strFriendlyName],
		T.[strAutoFriendlyName],
		T.[strTitle],
		T.[strPageDescription],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[bitDisabled],
		T.[strBanner],
		T.[strIDBanner],
		T.[intIDRow]
	FROM [dbo].[LevelLangAttrs] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_LevelLangAttrs]
	@strName nvarchar(4000),
	@strKeywords nvarchar(4000),
	@strDescription nvarchar(4000),
	@strEnhancedDescription nvarchar(4000),
	@intIDLevel int,
	@intIDLanguage int,
	@strFriendlyName nvarchar(4000),
	@strAutoFriendlyName nvarchar(4000),
	@strTitle nvarchar(4000),
	@strPageDescription nvarchar(4000),
	@strText1 nvarchar(4000),
	@strText2 nvarchar(4000),
	@strText3 nvarchar(4000),
	@strText4 nvarchar(4000),
	@strText5 nvarchar(4000),
	@bitDisabled bit,
	@strBanner nvarchar(4000),
	@strIDBanner nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strKeywords], [strDescription], [strEnhancedDescription], [intIDLevel], [intIDLanguage], [strFriendlyName], [strAutoFriendlyName], [strTitle], [strPageDescription], [strText1], [strText2], [strText3], [strText4], [strText5], [bitDisabled], [strBanner], [strIDBanner])
	VALUES (@strName, @strKeywords, @strDescription, @strEnhancedDescription, @intIDLevel, @intIDLanguage, @strFriendlyName, @strAutoFriendlyName, @strTitle, @strPageDescription, @strText1, @strText2, @strText3, @strText4, @strText5, ISNULL(@bitDisabled, 0), @strBanner, @strIDBanner)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_LevelLangAttrs]
	@intIDRow int,
	@strName nvarchar(4000),
	@strKeywords nvarchar(4000),
	@strDescription nvarchar(4000),
	@strEnhancedDescription nvarchar(4000),
	@intIDLevel int,
	@intIDLanguage int,
	@strFriendlyName nvarchar(4000),
	@strAutoFriendlyName nvarchar(4000),
	@strTitle nvarchar(4000),
	@strPageDescription nvarchar(4000),
	@strText1 nvarchar(4000),
	@strText2 nvarchar(4000),
	@strText3 nvarchar(4000),
	@strText4 nvarchar(4000),
	@strText5 nvarchar(4000),
	@bitDisabled bit,
	@strBanner nvarchar(4000),
	@strIDBanner nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[LevelLangAttrs] SET
		[strName] = @strName,
		[strKeywords] = @strKeywords,
		[strDescription] = @strDescription,
		[strEnhancedDescription] = @strEnhancedDescription,
		[intIDLevel] = @intIDLevel,
		[intIDLanguage] = @intIDLanguage,
		[strFriendlyName] = @strFriendlyName,
		[strAutoFriendlyName] = @strAutoFriendlyName,
		[strTitle] = @strTitle,
		[strPageDescription] = @strPageDescription,
		[strText1] = @strText1,
		[strText2] = @strText2,
		[strText3] = @strText3,
		[strText4] = @strText4,
		[strText5] = @strText5,
		[bitDisabled] = ISNULL(@bitDisabled, 0),
		[strBanner] = @strBanner,
		[strIDBanner] = @strIDBanner
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_LevelLangAttrs]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[LevelLangAttrs] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_URLReference]
	@intIDURLReference int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDURLReference],
		T.[strIcon],
		T.[intReferenceType],
		T.[intDisplayText],
		T.[intIDISObject],
		T.[strGuid],
		T.[bitLangInDependent],
		T.[strURLAddress],
		T.[strDescription],
		T.[intOrdering],
		T.[strIconGuid],
		T.[intWindowType],
		T.[strFileList]
	FROM [dbo].[URLReference] T
	WHERE T.[intIDURLReference] = @intIDURLReference
GO

CREATE PROCEDURE [dbo].[sp_create_URLReference]
	@strIcon nvarchar(4000),
	@intReferenceType smallint,
	@intDisplayText smallint,
	@intIDISObject int,
	@strGuid nvarchar(4000),
	@bitLangInDependent bit,
	@strURLAddress nvarchar(4000),
	@strDescription nvarchar(4000),
	@intOrdering int,
	@strIconGuid nvarchar(4000),
	@intWindowType smallint,
	@strFileList nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[URLReference] ([strIcon], [intReferenceType], [intDisplayText], [intIDISObject], [strGuid], [bitLangInDependent], [strURLAddress], [strDescription], [intOrdering], [strIconGuid], [intWindowType], [strFileList])
	VALUES (@strIcon, @intReferenceType, @intDisplayText, @intIDISObject, @strGuid, ISNULL(@bitLangInDependent, 0), @strURLAddress, @strDescription, @intOrdering, @strIconGuid, @intWindowType, @strFileList)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_URLReference]
	@intIDURLReference int,
	@strIcon nvarchar(4000),
	@intReferenceType smallint,
	@intDisplayText smallint,
	@intIDISObject int,
	@strGuid nvarchar(4000),
	@bitLangInDependent bit,
	@strURLAddress nvarchar(4000),
	@strDescription nvarchar(4000),
	@intOrdering int,
	@strIconGuid nvarchar(4000),
	@intWindowType smallint,
	@strFileList nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[URLReference] SET
		[strIcon] = @strIcon,
		[intReferenceType] = @intReferenceType,
		[intDisplayText] = @intDisplayText,
		[intIDISObject] = @intIDISObject,
		[strGuid] = @strGuid,
		[bitLangInDependent] = ISNULL(@bitLangInDependent, 0),
		[strURLAddress] = @strURLAddress,
		[strDescription] = @strDescription,
		[intOrdering] = @intOrdering,
		[strIconGuid] = @strIconGuid,
		[intWindowType] = @intWindowType,
		[strFileList] = @strFileList
	WHERE [intIDURLReference] = @intIDURLReference
GO

CREATE PROCEDURE [dbo].[sp_delete_URLReference]
	@intIDURLReference int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[URLReference] WHERE [intIDURLReference] = @intIDURLReference
GO

CREATE PROCEDURE [dbo].[sp_read_URLReferenceLangAttrs]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[strDescription],
		T.[strURLAddress],
		T.[intIDURLReference],
		T.[intIDLanguage],
		T.[strFileList]
	FROM [dbo].[URLReferenceLangAttrs] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_URLReferenceLangAttrs]
	@strDescription nvarchar(4000),
	@strURLAddress nvarchar(4000),
	@intIDURLReference int,
	@intIDLanguage int,
	@strFileList nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[URLReferenceLangAttrs] ([strDescription], [strURLAddress], [intIDURLReference], [intIDLanguage], [strFileList])
	VALUES (@strDescription, @strURLAddress, @intIDURLReference, @intIDLanguage, @strFileList)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_URLReferenceLangAttrs]
	@intIDRow int,
	@strDescription nvarchar(4000),
	@strURLAddress nvarchar(4000),
	@intIDURLReference int,
	@intIDLanguage int,
	@strFileList nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[URLReferenceLangAttrs] SET
		[strDescription] = @strDescription,
		[strURLAddress] = @strURLAddress,
		[intIDURLReference] = @intIDURLReference,
		[intIDLanguage] = @intIDLanguage,
		[strFileList] = @strFileList
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_URLReferenceLangAttrs]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[URLReferenceLangAttrs] WHERE [intIDRow] = @intIDRow
GO

/* ---------------------------------------------------------------------------------------------
	Levels of the catalogue with their texts in a language (LevelLangAttrs_*) and in the default
	language (DefaultLevelLangAttrs_*): by key, and the root level (the level without a parent)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_Level_LangTexts]
	@intIDLevel int,
	@intIDLanguage int,
	@intIDDefLanguage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDLevel],
		T.[intIDISObject],
		T.[intType],
		T.[intOrdering],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[bitHidden],
		T.[bitShowLeafProducts],
		T.[bitSaleForbidden],
		T.[intIDParentLevel],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[intIDPropertyGroup],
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
		ISO.[intChangedByNest] AS [ISO_intChangedByNest],
		LLA.[strName] AS [LevelLangAttrs_strName],
		LLA.[strKeywords] AS [LevelLangAttrs_strKeywords],
		LLA.[strDescription] AS [LevelLangAttrs_strDescription],
		LLA.[strEnhancedDescription] AS [LevelLangAttrs_strEnhancedDescription],
		LLA.[intIDLevel] AS [LevelLangAttrs_intIDLevel],
		LLA.[intIDLanguage] AS [LevelLangAttrs_intIDLanguage],
		LLA.[strFriendlyName] AS [LevelLangAttrs_strFriendlyName],
		LLA.[strAutoFriendlyName] AS [LevelLangAttrs_strAutoFriendlyName],
		LLA.[strTitle] AS [LevelLangAttrs_strTitle],
		LLA.[strPageDescription] AS [LevelLangAttrs_strPageDescription],
		LLA.[strText1] AS [LevelLangAttrs_strText1],
		LLA.[strText2] AS [LevelLangAttrs_strText2],
		LLA.[strText3] AS [LevelLangAttrs_strText3],
		LLA.[strText4] AS [LevelLangAttrs_strText4],
		LLA.[strText5] AS [LevelLangAttrs_strText5],
		LLA.[bitDisabled] AS [LevelLangAttrs_bitDisabled],
		LLA.[strBanner] AS [LevelLangAttrs_strBanner],
		LLA.[strIDBanner] AS [LevelLangAttrs_strIDBanner],
		LLA.[intIDRow] AS [LevelLangAttrs_intIDRow],
		DLLA.[strName] AS [DefaultLevelLangAttrs_strName],
		DLLA.[strKeywords] AS [DefaultLevelLangAttrs_strKeywords],
		DLLA.[strDescription] AS [DefaultLevelLangAttrs_strDescription],
		DLLA.[strEnhancedDescription] AS [DefaultLevelLangAttrs_strEnhancedDescription],
		DLLA.[intIDLevel] AS [DefaultLevelLangAttrs_intIDLevel],
		DLLA.[intIDLanguage] AS [DefaultLevelLangAttrs_intIDLanguage],
		DLLA.[strFriendlyName] AS [DefaultLevelLangAttrs_strFriendlyName],
		DLLA.[strAutoFriendlyName] AS [DefaultLevelLangAttrs_strAutoFriendlyName],
		DLLA.[strTitle] AS [DefaultLevelLangAttrs_strTitle],
		DLLA.[strPageDescription] AS [DefaultLevelLangAttrs_strPageDescription],
		DLLA.[strText1] AS [DefaultLevelLangAttrs_strText1],
		DLLA.[strText2] AS [DefaultLevelLangAttrs_strText2],
		DLLA.[strText3] AS [DefaultLevelLangAttrs_strText3],
		DLLA.[strText4] AS [DefaultLevelLangAttrs_strText4],
		DLLA.[strText5] AS [DefaultLevelLangAttrs_strText5],
		DLLA.[bitDisabled] AS [DefaultLevelLangAttrs_bitDisabled],
		DLLA.[strBanner] AS [DefaultLevelLangAttrs_strBanner],
		DLLA.[strIDBanner] AS [DefaultLevelLangAttrs_strIDBanner],
		DLLA.[intIDRow] AS [DefaultLevelLangAttrs_intIDRow]
	FROM [dbo].[Level] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
		LEFT JOIN [dbo].[LevelLangAttrs] LLA ON LLA.[intIDLevel] = T.[intIDLevel] AND LLA.[intIDLanguage] = @intIDLanguage
		LEFT JOIN [dbo].[LevelLangAttrs] DLLA ON DLLA.[intIDLevel] = T.[intIDLevel] AND DLLA.[intIDLanguage] = @intIDDefLanguage
	WHERE T.[intIDLevel] = @intIDLevel
GO

CREATE PROCEDURE [dbo].[sp_read_LevelRootData]
	@IDCurrentLanguage int,
	@IDDefLang int
AS
SET NOCOUNT ON
	SELECT TOP 1
		T.[intIDLevel],
		T.[intIDISObject],
		T.[intType],
		T.[intOrdering],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[bitHidden],
		T.[bitShowLeafProducts],
		T.[bitSaleForbidden],
		T.[intIDParentLevel],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[intIDPropertyGroup],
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
		ISO.[intChangedByNest] AS [ISO_intChangedByNest],
		LLA.[strName] AS [LevelLangAttrs_strName],
		LLA.[strKeywords] AS [LevelLangAttrs_strKeywords],
		LLA.[strDescription] AS [LevelLangAttrs_strDescription],
		LLA.[strEnhancedDescription] AS [LevelLangAttrs_strEnhancedDescription],
		LLA.[intIDLevel] AS [LevelLangAttrs_intIDLevel],
		LLA.[intIDLanguage] AS [LevelLangAttrs_intIDLanguage],
		LLA.[strFriendlyName] AS [LevelLangAttrs_strFriendlyName],
		LLA.[strAutoFriendlyName] AS [LevelLangAttrs_strAutoFriendlyName],
		LLA.[strTitle] AS [LevelLangAttrs_strTitle],
		LLA.[strPageDescription] AS [LevelLangAttrs_strPageDescription],
		LLA.[strText1] AS [LevelLangAttrs_strText1],
		LLA.[strText2] AS [LevelLangAttrs_strText2],
		LLA.[strText3] AS [LevelLangAttrs_strText3],
		LLA.[strText4] AS [LevelLangAttrs_strText4],
		LLA.[strText5] AS [LevelLangAttrs_strText5],
		LLA.[bitDisabled] AS [LevelLangAttrs_bitDisabled],
		LLA.[strBanner] AS [LevelLangAttrs_strBanner],
		LLA.[strIDBanner] AS [LevelLangAttrs_strIDBanner],
		LLA.[intIDRow] AS [LevelLangAttrs_intIDRow],
		DLLA.[strName] AS [DefaultLevelLangAttrs_strName],
		DLLA.[strKeywords] AS [DefaultLevelLangAttrs_strKeywords],
		DLLA.[strDescription] AS [DefaultLevelLangAttrs_strDescription],
		DLLA.[strEnhancedDescription] AS [DefaultLevelLangAttrs_strEnhancedDescription],
		DLLA.[intIDLevel] AS [DefaultLevelLangAttrs_intIDLevel],
		DLLA.[intIDLanguage] AS [DefaultLevelLangAttrs_intIDLanguage],
		DLLA.[strFriendlyName] AS [DefaultLevelLangAttrs_strFriendlyName],
		DLLA.[strAutoFriendlyName] AS [DefaultLevelLangAttrs_strAutoFriendlyName],
		DLLA.[strTitle] AS [DefaultLevelLangAttrs_strTitle],
		DLLA.[strPageDescription] AS [DefaultLevelLangAttrs_strPageDescription],
		DLLA.[strText1] AS [DefaultLevelLangAttrs_strText1],
		DLLA.[strText2] AS [DefaultLevelLangAttrs_strText2],
		DLLA.[strText3] AS [DefaultLevelLangAttrs_strText3],
		DLLA.[strText4] AS [DefaultLevelLangAttrs_strText4],
		DLLA.[strText5] AS [DefaultLevelLangAttrs_strText5],
		DLLA.[bitDisabled] AS [DefaultLevelLangAttrs_bitDisabled],
		DLLA.[strBanner] AS [DefaultLevelLangAttrs_strBanner],
		DLLA.[strIDBanner] AS [DefaultLevelLangAttrs_strIDBanner],
		DLLA.[intIDRow] AS [DefaultLevelLangAttrs_intIDRow]
	FROM [dbo].[Level] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
		LEFT JOIN [dbo].[LevelLangAttrs] LLA ON LLA.[intIDLevel] = T.[intIDLevel] AND LLA.[intIDLanguage] = @IDCurrentLanguage
		LEFT JOIN [dbo].[LevelLangAttrs] DLLA ON DLLA.[intIDLevel] = T.[intIDLevel] AND DLLA.[intIDLanguage] = @IDDefLang
	WHERE T.[intIDParentLevel] IS NULL AND ISO.[bitIsDeleted] = 0
	ORDER BY T.[intIDLevel]
GO

/* ---------------------------------------------------------------------------------------------
	Layout module lookups by name or default bit (MicroCore.LayoutModule.Read*)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_Profile_ByDefaultBit]
	@defaultbit bit
AS
SET NOCOUNT ON
	SELECT TOP 1 T.*, ISO.[intIDISObject] AS [ISO_intIDISObject], ISO.[intIDISObjectType] AS [ISO_intIDISObjectType], ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest], ISO.[intIDAccount] AS [ISO_intIDAccount], ISO.[datCreatedOn] AS [ISO_datCreatedOn], ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy], ISO.[bitIsDeleted] AS [ISO_bitIsDeleted], ISO.[bitBuiltIn] AS [ISO_bitBuiltIn], ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID], ISO.[intServerVersionID] AS [ISO_intServerVersionID], ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating], ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[LAY_Profile] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[bitIsDefault] = @defaultbit AND ISO.[bitIsDeleted] = 0
	ORDER BY T.[intIDProfile]
GO

CREATE PROCEDURE [dbo].[sp_read_PageIdentifier_ByName]
	@pageidentname nvarchar(255)
AS
SET NOCOUNT ON
	SELECT T.* FROM [dbo].[LAY_PageIdentifier] T WHERE T.[strName] = @pageidentname
GO

CREATE PROCEDURE [dbo].[sp_read_PageIdentifier_ByDefaultBit]
	@defaultbit bit
AS
SET NOCOUNT ON
	SELECT TOP 1 T.* FROM [dbo].[LAY_PageIdentifier] T WHERE T.[bitDefault] = @defaultbit ORDER BY T.[intIDPageIdentifier]
GO

CREATE PROCEDURE [dbo].[sp_read_ImageIdentifier_ByName]
	@imageidentname nvarchar(255)
AS
SET NOCOUNT ON
	SELECT T.* FROM [dbo].[LAY_ImageIdentifier] T WHERE T.[strName] = @imageidentname
GO

CREATE PROCEDURE [dbo].[sp_read_Tag_ByName]
	@tagname nvarchar(255)
AS
SET NOCOUNT ON
	SELECT T.* FROM [dbo].[Tag] T WHERE T.[strName] = @tagname
GO

CREATE PROCEDURE [dbo].[sp_read_TemplateUsageType_ByName]
	@strTemplateUsageTypeName nvarchar(255)
AS
SET NOCOUNT ON
	SELECT T.* FROM [dbo].[LAY_TemplateUsageType] T WHERE T.[strName] = @strTemplateUsageTypeName
GO

CREATE PROCEDURE [dbo].[sp_read_UserText_ByIdentifier]
	@strUserTextIdentifier nvarchar(255)
AS
SET NOCOUNT ON
	SELECT T.*, ISO.[intIDISObject] AS [ISO_intIDISObject], ISO.[intIDISObjectType] AS [ISO_intIDISObjectType], ISO.[strTextID] AS [ISO_strTextID],
		ISO.[intIDNest] AS [ISO_intIDNest], ISO.[intIDAccount] AS [ISO_intIDAccount], ISO.[datCreatedOn] AS [ISO_datCreatedOn], ISO.[datChangedOn] AS [ISO_datChangedOn],
		ISO.[intChangedBy] AS [ISO_intChangedBy], ISO.[bitIsDeleted] AS [ISO_bitIsDeleted], ISO.[bitBuiltIn] AS [ISO_bitBuiltIn], ISO.[strExternalID] AS [ISO_strExternalID],
		ISO.[intVersionID] AS [ISO_intVersionID], ISO.[intServerVersionID] AS [ISO_intServerVersionID], ISO.[intServerPrimaryKey] AS [ISO_intServerPrimaryKey],
		ISO.[datServerUpdating] AS [ISO_datServerUpdating], ISO.[intChangedByNest] AS [ISO_intChangedByNest]
	FROM [dbo].[LAY_UserText] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[strUserTextIdentifier] = @strUserTextIdentifier AND ISO.[bitIsDeleted] = 0
GO

/* the configuration of a profile: the properties of the config tags with the profile's value
   (column 5, NULL: the default value) or, by language, the language values */
CREATE PROCEDURE [dbo].[sp_read_ConfigValues]
	@intIDProfile int
AS
SET NOCOUNT ON
	SELECT TA.[strName] AS [Tag_Name], TP.[strName] AS [TagProperty_Name], TP.[strType] AS [TagProperty_Type],
		TP.[strDefaultValue] AS [TagProperty_DefaultValue], TP.[intIDTagProperties] AS [TagProperty_ID], TPV.[strValue] AS [TagProperty_Value]
	FROM [dbo].[Tag] TA
		INNER JOIN [dbo].[TagProperties] TP ON TP.[intIDTag] = TA.[intIDTag]
		LEFT JOIN [dbo].[TagPropertiesValues] TPV ON TPV.[intIDTagProperties] = TP.[intIDTagProperties] AND TPV.[intIDProfile] = @intIDProfile
	ORDER BY TA.[intIDTag], TP.[intPriority]
GO

CREATE PROCEDURE [dbo].[sp_read_ConfigLangValues]
	@intIDProfile int,
	@intIDLanguage int
AS
SET NOCOUNT ON
	SELECT TA.[strName] AS [Tag_Name], TP.[strName] AS [TagProperty_Name], TP.[strType] AS [TagProperty_Type], TPL.[strValue] AS [TagProperty_Value]
	FROM [dbo].[Tag] TA
		INNER JOIN [dbo].[TagProperties] TP ON TP.[intIDTag] = TA.[intIDTag]
		INNER JOIN [dbo].[TagPropertyLangValue] TPL ON TPL.[intIDTagProperties] = TP.[intIDTagProperties]
	WHERE TPL.[intIDProfile] = @intIDProfile AND TPL.[intIDLanguage] = @intIDLanguage
GO

/* the texts of a profile in a language (the default language's where the language has none),
   of the text groups above the given priority and of no group */
CREATE PROCEDURE [dbo].[spLoadTexts]
	@intIDProfile int,
	@intIDLanguage int,
	@intIDDefLanguage int,
	@intPriority int
AS
SET NOCOUNT ON
	SELECT UT.[strUserTextIdentifier],
		COALESCE(
			(SELECT TOP 1 CASE WHEN ULT.[bitUseUserText] = 1 THEN ULT.[strText] ELSE ULT.[strDefaultText] END FROM [dbo].[LAY_UserLanguageText] ULT
				WHERE ULT.[intIDUserText] = UT.[intIDUserText] AND ULT.[intIDProfile] = @intIDProfile AND ULT.[intIDLanguage] = @intIDLanguage),
			(SELECT TOP 1 CASE WHEN ULT.[bitUseUserText] = 1 THEN ULT.[strText] ELSE ULT.[strDefaultText] END FROM [dbo].[LAY_UserLanguageText] ULT
				WHERE ULT.[intIDUserText] = UT.[intIDUserText] AND ULT.[intIDProfile] = @intIDProfile AND ULT.[intIDLanguage] = @intIDDefLanguage))
	FROM [dbo].[LAY_UserText] UT
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = UT.[intIDISObject]
	WHERE ISO.[bitIsDeleted] = 0
		AND ISNULL((SELECT MIN(TXG.[intPriority]) FROM [dbo].[LAY_UserTextInTextGroup] UTG INNER JOIN [dbo].[LAY_TextGroup] TXG ON TXG.[intIDTextGroup] = UTG.[intIDTextGroup]
			WHERE UTG.[intIDUserText] = UT.[intIDUserText]), 2147483647) > @intPriority
GO

CREATE PROCEDURE [dbo].[sp_read_IsImageUsedByOtherIdentifier]
	@intIDImage int,
	@intIDImageIdentifier int
AS
SET NOCOUNT ON
	SELECT COUNT(*) FROM [dbo].[LAY_ImageUsageCondition] WHERE [intIDImage] = @intIDImage AND [intIDImageIdentifier] <> @intIDImageIdentifier
GO

/* ---------------------------------------------------------------------------------------------
	Shop modules (InShopModuleManager)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[SMA_InShopModule_Insert]
	@strModuleName nvarchar(255),
	@strModuleFileName nvarchar(255),
	@strModuleDescription nvarchar(2048),
	@intModuleMajorVersion int,
	@intModuleMinorVersion int,
	@strAuthor nvarchar(255),
	@strCompany nvarchar(255),
	@strCopyright nvarchar(255),
	@strActivationKey nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModule] ([strModuleName], [strModuleFileName], [strModuleDescription], [intModuleMajorVersion], [intModuleMinorVersion], [strAuthor], [strCompany], [strCopyright], [strActivationKey])
	VALUES (@strModuleName, @strModuleFileName, @strModuleDescription, @intModuleMajorVersion, @intModuleMinorVersion, @strAuthor, @strCompany, @strCopyright, @strActivationKey)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModule_Delete]
	@strModuleFileName nvarchar(255)
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[SMA_InShopModuleTagParameter] WHERE [intTagID] IN (SELECT T.[intTagID] FROM [dbo].[SMA_InShopModuleTag] T
		INNER JOIN [dbo].[SMA_InShopModuleTagProcessor] TP ON TP.[intTagProcessorID] = T.[intTagProcessorID]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = TP.[intModuleID] WHERE M.[strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleTag] WHERE [intTagProcessorID] IN (SELECT TP.[intTagProcessorID] FROM [dbo].[SMA_InShopModuleTagProcessor] TP
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = TP.[intModuleID] WHERE M.[strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleTagProcessor] WHERE [intModuleID] IN (SELECT [intModuleID] FROM [dbo].[SMA_InShopModule] WHERE [strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleActionParameter] WHERE [intActionID] IN (SELECT A.[intActionID] FROM [dbo].[SMA_InShopModuleAction] A
		INNER JOIN [dbo].[SMA_InShopModuleActionProcessor] AP ON AP.[intActionProcessorID] = A.[intActionProcessorID]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID] WHERE M.[strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleAction] WHERE [intActionProcessorID] IN (SELECT AP.[intActionProcessorID] FROM [dbo].[SMA_InShopModuleActionProcessor] AP
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID] WHERE M.[strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InshopModuleEventProcessor] WHERE [intIDActionProcessor] IN (SELECT AP.[intActionProcessorID] FROM [dbo].[SMA_InShopModuleActionProcessor] AP
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID] WHERE M.[strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleActionProcessor] WHERE [intModuleID] IN (SELECT [intModuleID] FROM [dbo].[SMA_InShopModule] WHERE [strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModuleEventInterface] WHERE [intModuleID] IN (SELECT [intModuleID] FROM [dbo].[SMA_InShopModule] WHERE [strModuleFileName] = @strModuleFileName)
	DELETE FROM [dbo].[SMA_InShopModule] WHERE [strModuleFileName] = @strModuleFileName
GO

CREATE PROCEDURE [dbo].[SMA_InShopModule_DeleteAllModules]
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[SMA_InShopModuleTagParameter]
	DELETE FROM [dbo].[SMA_InShopModuleTag]
	DELETE FROM [dbo].[SMA_InShopModuleTagProcessor]
	DELETE FROM [dbo].[SMA_InShopModuleActionParameter]
	DELETE FROM [dbo].[SMA_InShopModuleAction]
	DELETE FROM [dbo].[SMA_InshopModuleEventProcessor]
	DELETE FROM [dbo].[SMA_InShopModuleActionProcessor]
	DELETE FROM [dbo].[SMA_InShopModuleEventInterface]
	DELETE FROM [dbo].[SMA_InShopModule]
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleTagProcessor_Insert]
	@intModuleID int,
	@strClassName nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleTagProcessor] ([intModuleID], [strClassName]) VALUES (@intModuleID, @strClassName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleTag_Insert]
	@intTagProcessorID int,
	@strTagName nvarchar(255),
	@strTagDescription nvarchar(2048),
	@intTagType int,
	@intPrecompilableType int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleTag] ([intTagProcessorID], [strTagName], [strTagDescription], [intTagType], [intPrecompilableType], [bitEnabled])
	VALUES (@intTagProcessorID, @strTagName, @strTagDescription, @intTagType, @intPrecompilableType, 1)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleTagParameter_Insert]
	@intTagID int,
	@strParamName nvarchar(255),
	@strParamDescription nvarchar(2048),
	@strParamType nvarchar(255),
	@strDefaultValue nvarchar(2048),
	@bitRequired bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleTagParameter] ([intTagID], [strParamName], [strParamDescription], [strParamType], [strDefaultValue], [bitRequired])
	VALUES (@intTagID, @strParamName, @strParamDescription, @strParamType, @strDefaultValue, ISNULL(@bitRequired, 0))
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleActionProcessor_Insert]
	@intModuleID int,
	@strClassName nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleActionProcessor] ([intModuleID], [strClassName]) VALUES (@intModuleID, @strClassName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleAction_Insert]
	@intActionProcessorID int,
	@strActionName nvarchar(255),
	@strActionDescription nvarchar(2048)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleAction] ([intActionProcessorID], [strActionName], [strActionDescription], [bitEnabled])
	VALUES (@intActionProcessorID, @strActionName, @strActionDescription, 1)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleActionParameter_Insert]
	@intActionID int,
	@strParamName nvarchar(255),
	@strParamDescription nvarchar(2048),
	@strParamType nvarchar(255),
	@strDefaultValue nvarchar(2048),
	@bitRequired bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleActionParameter] ([intActionID], [strParamName], [strParamDescription], [strParamType], [strDefaultValue], [bitRequired])
	VALUES (@intActionID, @strParamName, @strParamDescription, @strParamType, @strDefaultValue, ISNULL(@bitRequired, 0))
GO

/* a page identifier of a module is a page identifier of the layout (LAY_PageIdentifier) */
CREATE PROCEDURE [dbo].[SMA_InShopModulePageIdentifier_Insert]
	@strPageIdentName nvarchar(255),
	@intModuleID int,
	@bitDefault bit,
	@strPageIdentDescription nvarchar(2048),
	@strKeyword nvarchar(255)
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [intIDPageIdentifier] FROM [dbo].[LAY_PageIdentifier] WHERE [strName] = @strPageIdentName)
		UPDATE [dbo].[LAY_PageIdentifier] SET [intIDNativeModule] = @intModuleID, [bitDefault] = ISNULL(@bitDefault, 0),
			[strDescription] = @strPageIdentDescription, [strKeyword] = @strKeyword
		WHERE [strName] = @strPageIdentName
	ELSE
		INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [intIDNativeModule], [bitDefault], [strKeyword], [strDescription])
		VALUES (@strPageIdentName, @intModuleID, ISNULL(@bitDefault, 0), @strKeyword, @strPageIdentDescription)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleEventInterface_Insert]
	@intModuleID int,
	@strClassName nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InShopModuleEventInterface] ([intModuleID], [strClassName]) VALUES (@intModuleID, @strClassName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleEventProcessor_Insert]
	@intIDActionProcessor int,
	@interface nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SMA_InshopModuleEventProcessor] ([intIDActionProcessor], [intIDEventInterface], [strInterface])
	VALUES (@intIDActionProcessor, (SELECT TOP 1 [intEventsInterfaceID] FROM [dbo].[SMA_InShopModuleEventInterface] WHERE [strClassName] = @interface), @interface)
GO

/* tag or action of a registered module with the module's file; nothing for a module that is no longer registered */
CREATE PROCEDURE [dbo].[SMA_InShopModuleTag_GetTagInfo]
	@strTagName nvarchar(255)
AS
SET NOCOUNT ON
	SELECT TP.[strClassName], T.[bitEnabled], M.[strModuleFileName], M.[intModuleID], T.[intTagID], T.[strTagName], T.[intTagProcessorID], T.[intTagType], T.[intPrecompilableType]
	FROM [dbo].[SMA_InShopModuleTag] T
		INNER JOIN [dbo].[SMA_InShopModuleTagProcessor] TP ON TP.[intTagProcessorID] = T.[intTagProcessorID]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = TP.[intModuleID]
	WHERE LOWER(T.[strTagName]) = LOWER(@strTagName)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleTagParameter_GetTagParameters]
	@intTagID int
AS
SET NOCOUNT ON
	SELECT [intParamID], [strParamName], [bitRequired], [strParamType], [strDefaultValue]
	FROM [dbo].[SMA_InShopModuleTagParameter] WHERE [intTagID] = @intTagID ORDER BY [intParamID]
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleAction_GetActionInfo]
	@strActionName nvarchar(255)
AS
SET NOCOUNT ON
	SELECT AP.[strClassName], A.[bitEnabled], M.[strModuleFileName], M.[intModuleID], A.[intActionID], A.[strActionName], A.[intActionProcessorID]
	FROM [dbo].[SMA_InShopModuleAction] A
		INNER JOIN [dbo].[SMA_InShopModuleActionProcessor] AP ON AP.[intActionProcessorID] = A.[intActionProcessorID]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID]
	WHERE LOWER(A.[strActionName]) = LOWER(@strActionName)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleActionParameter_GetActionParameters]
	@intActionID int
AS
SET NOCOUNT ON
	SELECT [intParamID], [strParamName], [bitRequired], [strParamType], [strDefaultValue]
	FROM [dbo].[SMA_InShopModuleActionParameter] WHERE [intActionID] = @intActionID ORDER BY [intParamID]
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleTag_SetTagState]
	@strTagName nvarchar(255),
	@bitEnabled bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[SMA_InShopModuleTag] SET [bitEnabled] = @bitEnabled WHERE LOWER([strTagName]) = LOWER(@strTagName)
GO

CREATE PROCEDURE [dbo].[SMA_InShopModuleAction_SetActionState]
	@strActionName nvarchar(255),
	@bitEnabled bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[SMA_InShopModuleAction] SET [bitEnabled] = @bitEnabled WHERE LOWER([strActionName]) = LOWER(@strActionName)
GO

/* the action processors subscribed to an event interface (by full or short class name): processor id,
   class name, module file, module id */
CREATE PROCEDURE [dbo].[SMA_InshopModuleEvent_GetProcessors_By_FullName]
	@strName nvarchar(255)
AS
SET NOCOUNT ON
	SELECT AP.[intActionProcessorID], AP.[strClassName], M.[strModuleFileName], M.[intModuleID]
	FROM [dbo].[SMA_InshopModuleEventProcessor] EP
		INNER JOIN [dbo].[SMA_InShopModuleActionProcessor] AP ON AP.[intActionProcessorID] = EP.[intIDActionProcessor]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID]
	WHERE EP.[strInterface] = @strName
GO

CREATE PROCEDURE [dbo].[SMA_InshopModuleEvent_GetProcessors_By_ShortName]
	@strName nvarchar(255)
AS
SET NOCOUNT ON
	SELECT AP.[intActionProcessorID], AP.[strClassName], M.[strModuleFileName], M.[intModuleID]
	FROM [dbo].[SMA_InshopModuleEventProcessor] EP
		INNER JOIN [dbo].[SMA_InShopModuleActionProcessor] AP ON AP.[intActionProcessorID] = EP.[intIDActionProcessor]
		INNER JOIN [dbo].[SMA_InShopModule] M ON M.[intModuleID] = AP.[intModuleID]
	WHERE EP.[strInterface] = @strName OR EP.[strInterface] LIKE N'%.' + @strName
GO

/* advanced tags of a plug-in assembly (InshopTagManager.RegisterTag): the tag, its parameters and their
   default values per profile */
CREATE PROCEDURE [dbo].[sp_register_AdvancedTag]
	@strName nvarchar(255),
	@strDescription nvarchar(2048),
	@intIDTagGroups int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (@strName, @strDescription, @intIDTagGroups, 0)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_register_AdvancedTagParam]
	@strName nvarchar(255),
	@strDescription nvarchar(2048),
	@intIDTag int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [intIDTag], [intPriority], [intHidden], [intUsing]) VALUES (@strName, @strDescription, @intIDTag, 0, 0, 0)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_register_AdvancedTagParamValue]
	@intIDTagProperties int,
	@intIDProfile int,
	@strValue nvarchar(4000),
	@strType nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[TagProperties] SET [strType] = @strType WHERE [intIDTagProperties] = @intIDTagProperties
	INSERT INTO [dbo].[TagPropertiesValues] ([intIDTagProperties], [intIDProfile], [strValue]) VALUES (@intIDTagProperties, @intIDProfile, @strValue)
GO

/* ---------------------------------------------------------------------------------------------
	Visit statistics (StatLog Logger)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[VLOG_spGetNewVisitID]
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[VLOG_VisitID] ([datCreated]) VALUES (GETDATE())
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[VLOG_spAddVisit]
	@IDVisit int,
	@entryPoint int,
	@entryPointIDItem int,
	@IPAddress nvarchar(255),
	@isRegistered bit,
	@Referer nvarchar(255),
	@Account int,
	@AccountPartner int,
	@Profile int,
	@Campaign nvarchar(50),
	@isOldVisitor bit,
	@Robot int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[VLOG_Visit] ([intIDVisit], [datVisit], [intEntryPoint], [intEntryPointIDItem], [strIPAddress], [bitIsRegistered], [strReferer], [intIDAccount], [intIDAccountPartner], [intIDProfile], [strCampaign], [bitIsOldVisitor], [intRobot])
	VALUES (@IDVisit, GETDATE(), @entryPoint, @entryPointIDItem, @IPAddress, ISNULL(@isRegistered, 0), @Referer, @Account, @AccountPartner, @Profile, @Campaign, ISNULL(@isOldVisitor, 0), @Robot)
	SELECT @IDVisit
GO

CREATE PROCEDURE [dbo].[VLOG_spAddVisitAction]
	@IDVisit int,
	@Action int,
	@IDProduct int,
	@IDLevel int,
	@IDAccount int,
	@Par1 int,
	@Par2 int,
	@Par3 int,
	@numValue1 float,
	@strValue1 nvarchar(255),
	@Result bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[VLOG_VisitAction] ([intIDVisit], [datAction], [intAction], [intIDProduct], [intIDLevel], [intIDAccount], [intPar1], [intPar2], [intPar3], [numValue1], [strValue1], [bitResult])
	VALUES (@IDVisit, GETDATE(), @Action, @IDProduct, @IDLevel, @IDAccount, @Par1, @Par2, @Par3, @numValue1, @strValue1, ISNULL(@Result, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[VLOG_spUpdateVisitAccount]
	@IDVisit int,
	@NewAccount int,
	@isRegistered bit,
	@isNew bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[VLOG_Visit] SET [intIDAccount] = @NewAccount, [bitIsRegistered] = ISNULL(@isRegistered, 0), [bitIsNewAccount] = ISNULL(@isNew, 0)
	WHERE [intIDVisit] = @IDVisit
GO

/* a global setting by section, subsection and key (GlobalSettValue KEYNAME) */
CREATE PROCEDURE [dbo].[sp_read_GlobalSettValue_ByKeyName]
	@strSection nvarchar(100),
	@strSubSection nvarchar(100),
	@strKeyName nvarchar(100)
AS
SET NOCOUNT ON
	SELECT V.[intIDGlobalSettValue], V.[intIDGlobalSettSubSection], V.[strKeyName], V.[strValue], V.[strValueType], V.[strDefaultValue]
	FROM [dbo].[GlobalSettValue] V
		INNER JOIN [dbo].[GlobalSettSubSection] SS ON SS.[intIDGlobalSettSubSection] = V.[intIDGlobalSettSubSection]
		INNER JOIN [dbo].[GlobalSettSection] S ON S.[intIDGlobalSettSection] = SS.[intIDGlobalSettSection]
	WHERE S.[strSectionCode] = @strSection AND SS.[strSubSectionCode] = @strSubSection AND V.[strKeyName] = @strKeyName
GO

/* ---------------------------------------------------------------------------------------------
	Start data of the layout (InshopInstaller.InstallStartData): LAY_ImageIdentifier.xml and
	LAY_TemplateUsageType.xml (usage type names are TemplatePosition names)
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[spInstallImageIdentifier]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[LAY_ImageIdentifier] ([strName], [strDescription], [intPriority])
	SELECT X.[strName], X.[strDescription], X.[intPriority]
	FROM OPENXML(@hDoc, '/IMAGEIDENTIFIERS/IMAGEIDENTIFIER', 1)
	WITH ([strName] nvarchar(255), [strDescription] nvarchar(2048), [intPriority] int) X
	WHERE NOT EXISTS (SELECT [intIDImageIdentifier] FROM [dbo].[LAY_ImageIdentifier] I WHERE I.[strName] = X.[strName])
	EXEC sp_xml_removedocument @hDoc
GO

CREATE PROCEDURE [dbo].[spInstallTemplateUsageType]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[LAY_TemplateUsageType] ([strName], [strDescription])
	SELECT X.[strName], X.[strDescription]
	FROM OPENXML(@hDoc, '/TEMPLATEUSAGETYPES/TEMPLATEUSAGETYPE', 1)
	WITH ([strName] nvarchar(255), [strDescription] nvarchar(2048)) X
	WHERE NOT EXISTS (SELECT [intIDTemplateUsageType] FROM [dbo].[LAY_TemplateUsageType] T WHERE T.[strName] = X.[strName])
	EXEC sp_xml_removedocument @hDoc
GO

/* ---------------------------------------------------------------------------------------------
	The shop's start data (run by spInsertBasicAppData): English with the euro beside Czech, a
	catalogue (root, department, categorization, two categories), the default template set
	(layout/templates/default), schema and skin, the page identifiers and the templates of their
	positions, the default profile with both languages, and the config tags Basic and Basic1
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[spInsertShopStartData]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDISObject int
	DECLARE @intIDLanguageDependant int
	DECLARE @intIDLangCS int
	DECLARE @intIDLangEN int
	DECLARE @intIDCurrencyEUR int
	DECLARE @intIDRoot int
	DECLARE @intIDDepartment int
	DECLARE @intIDCategorization int
	DECLARE @intIDCategory int
	DECLARE @intIDTemplateSet int
	DECLARE @intIDSchema int
	DECLARE @intIDSkin int
	DECLARE @intIDProfile int
	DECLARE @intIDTag int
	DECLARE @intIDTagGroups int
	DECLARE @intIDLayoutPage int
	DECLARE @intIDPage int
	DECLARE @intIDTemplate int

	IF EXISTS (SELECT [intIDProfile] FROM [dbo].[LAY_Profile]) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDLangCS = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'CS'

	/* English with the euro */
	INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
	SET @intIDLanguageDependant = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (14, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'EUR', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Currency] ([intIDISObject], [strCode], [strSymbol], [bitIsRoot], [numRootCurrencyExchangeRate], [intIDLanguageDependant], [strCurrencyFormat], [numRoundProductPrice], [numRoundOrderPrice], [intDualCurrencyRoundType])
	VALUES (@intIDISObject, N'EUR', N'€', 0, 25, @intIDLanguageDependant, N'STANDARD', 0.01, 0.01, 0)
	SET @intIDCurrencyEUR = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LanguageAttrs] ([strName], [intIDLanguage], [intIDLanguageDependant], [bitDisabled]) VALUES (N'Euro', @intIDLangCS, @intIDLanguageDependant, 0)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (11, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'EN', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Language] ([intIDISObject], [strName], [intIDCurrency], [bitIsDefault]) VALUES (@intIDISObject, N'English', @intIDCurrencyEUR, 0)
	SET @intIDLangEN = SCOPE_IDENTITY()
	INSERT INTO [dbo].[CurrenciesForLanguage] ([intIDLanguage], [intIDCurrency]) VALUES (@intIDLangEN, @intIDCurrencyEUR)
	INSERT INTO [dbo].[CurrenciesForLanguage] ([intIDLanguage], [intIDCurrency])
	SELECT @intIDLangCS, @intIDCurrencyEUR

	/* the catalogue */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (12, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'ROOT', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel])
	VALUES (@intIDISObject, 4, 1, 0, 0, 0, NULL)
	SET @intIDRoot = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Katalog', @intIDRoot, @intIDLangCS, 0)
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Catalogue', @intIDRoot, @intIDLangEN, 0)

	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (12, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'SHOP', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel])
	VALUES (@intIDISObject, 3, 1, 0, 0, 0, @intIDRoot)
	SET @intIDDepartment = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Obchod', N'obchod', @intIDDepartment, @intIDLangCS, 0)
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Shop', N'shop', @intIDDepartment, @intIDLangEN, 0)

	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (12, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'GARDEN', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel])
	VALUES (@intIDISObject, 2, 1, 0, 1, 0, @intIDDepartment)
	SET @intIDCategorization = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Zahrada', N'zahrada', @intIDCategorization, @intIDLangCS, 0)
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Garden', N'garden', @intIDCategorization, @intIDLangEN, 0)

	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (12, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'TOOLS', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel])
	VALUES (@intIDISObject, 1, 1, 0, 1, 0, @intIDCategorization)
	SET @intIDCategory = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Nářadí', N'naradi', @intIDCategory, @intIDLangCS, 0)
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Tools', N'tools', @intIDCategory, @intIDLangEN, 0)

	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (12, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'PLANTS', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Level] ([intIDISObject], [intType], [intOrdering], [bitHidden], [bitShowLeafProducts], [bitSaleForbidden], [intIDParentLevel])
	VALUES (@intIDISObject, 1, 2, 0, 1, 0, @intIDCategorization)
	SET @intIDCategory = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Rostliny', N'rostliny', @intIDCategory, @intIDLangCS, 0)
	INSERT INTO [dbo].[LevelLangAttrs] ([strName], [strFriendlyName], [intIDLevel], [intIDLanguage], [bitDisabled]) VALUES (N'Plants', N'plants', @intIDCategory, @intIDLangEN, 0)

	/* template set, schema and skin: layout/templates/default */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5015, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'DEFAULT', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateSet] ([intIDISObject], [strName], [strDirectory], [bitBuiltIn]) VALUES (@intIDISObject, N'Default', N'default', 1)
	SET @intIDTemplateSet = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5017, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'DEFAULT', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_Schema] ([intIDISObject], [strFilesPath], [strDirectory], [strSelectedLayout], [strPossibleSchemata], [strLayoutIdentifiers])
	VALUES (@intIDISObject, N'schema.css', N'default', N'H_3COL', N'schema.css', N'H_3COL')
	SET @intIDSchema = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_SchemaUsage] ([intIDSchema], [intIDTemplateSet]) VALUES (@intIDSchema, @intIDTemplateSet)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID], [strTextID])
	VALUES (5001, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'DEFAULT', 1, N'Default')
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_Skin] ([intIDISObject], [intIDTemplateSet], [intIDSchema], [intIDDefaultTemplateSet], [intIDDefaultSchema])
	VALUES (@intIDISObject, @intIDTemplateSet, @intIDSchema, @intIDTemplateSet, @intIDSchema)
	SET @intIDSkin = SCOPE_IDENTITY()

	/* page identifiers: the common layout of every page (default) and the pages of the start, errors and invalid actions */
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strDescription]) VALUES (N'layout', 1, N'Common layout of the pages')
	SET @intIDLayoutPage = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strDescription]) VALUES (N'welcome', 0, N'Start page')
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strDescription]) VALUES (N'error', 0, N'Error page')
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strDescription]) VALUES (N'invalidaction', 0, N'Unknown action')

	/* the templates of the positions: layout, header, left bar and footer of every page, the main bar by page */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'layout.ascx', @intIDTemplateSet)
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, [intIDTemplateUsageType], @intIDLayoutPage, SCOPE_IDENTITY() FROM [dbo].[LAY_TemplateUsageType] WHERE [strName] = N'LAYOUT'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'header.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, [intIDTemplateUsageType], @intIDLayoutPage, @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] WHERE [strName] = N'HEADER'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'leftbar.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, [intIDTemplateUsageType], @intIDLayoutPage, @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] WHERE [strName] = N'LEFTBAR'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'footer.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, [intIDTemplateUsageType], @intIDLayoutPage, @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] WHERE [strName] = N'FOOTER'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'main.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] = N'welcome'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'error.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] IN (N'error', N'invalidaction')

	/* the default profile: Czech (default) and English, the default skin */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5000, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'DEFAULTPROFILE', 1)
	SET @intIDISObject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_Profile] ([intIDISObject], [intDefaultLevelID], [bitIsDefault]) VALUES (@intIDISObject, @intIDDepartment, 1)
	SET @intIDProfile = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_ProfileLanguage] ([bitIsDefault], [intIDProfile], [intIDLanguage]) VALUES (1, @intIDProfile, @intIDLangCS)
	INSERT INTO [dbo].[LAY_ProfileLanguage] ([bitIsDefault], [intIDProfile], [intIDLanguage]) VALUES (0, @intIDProfile, @intIDLangEN)
	INSERT INTO [dbo].[LAY_SkinUsageCondition] ([intIDSkin], [intIDProfile], [bitIsDefault], [strGuid]) VALUES (@intIDSkin, @intIDProfile, 1, N'{6C0D5F3E-2B1A-4D8E-9A47-3E5B1C2D7F90}')

	/* the shop's name in both languages (text ShopName of the profile; its text group in spInsertShopTexts) */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5020, N'Název obchodu', @intIDNest, GETDATE(), GETDATE(), 0, 1, N'ShopName', 1)
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority]) VALUES (SCOPE_IDENTITY(), N'ShopName', 1, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_UserLanguageText] ([strDefaultText], [strText], [bitUseUserText], [intIDProfile], [intIDLanguage], [intIDUserText])
	VALUES (N'Obchod InShop', N'Obchod InShop', 1, @intIDProfile, @intIDLangCS, @intIDTag)
	INSERT INTO [dbo].[LAY_UserLanguageText] ([strDefaultText], [strText], [bitUseUserText], [intIDProfile], [intIDLanguage], [intIDUserText])
	VALUES (N'InShop store', N'InShop store', 1, @intIDProfile, @intIDLangEN, @intIDTag)

	/* price settings the price module reads: the default country, and the surcharges section */
	IF NOT EXISTS (SELECT [intIDGlobalSettSection] FROM [dbo].[GlobalSettSection] WHERE [strSectionCode] = N'PRICESETTINGS')
	BEGIN
		DECLARE @intIDSection int
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'PRICESETTINGS', 1)
		INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'PRICESETTINGS')
		SET @intIDSection = SCOPE_IDENTITY()
		INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Basic price settings', N'BASIC')
		INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
		VALUES (SCOPE_IDENTITY(), N'DEFAULTCOUNTRY', N'', N'System.String', N'CZ')
		INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
		VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'EXTRAPAY', 1)
		INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'EXTRAPAY')
	END

	/* the config tags the shop reads (ShopManager.GetConfigValue): Basic (page head) and Basic1 (product lists), in their tag group */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'Basic', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'Basic', N'Nastavení obchodu', 0)
	SET @intIDTagGroups = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'Basic', N'Základní nastavení stránek', @intIDTagGroups, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'IncludeCss', N'Připojit styl schématu v hlavičce stránky', N'System.Boolean', @intIDTag, N'true', 1, 0, 0, 0, 0)
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'Basic1', N'Seznamy výrobků', @intIDTagGroups, 2)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [strPossibleTexts], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'InitialTemplate', N'Zobrazení seznamu výrobků: catalogue (katalog) nebo pricelist (ceník)', N'System.String', @intIDTag, N'catalogue', N'catalogue;pricelist', N'Katalog;Ceník', 1, 0, 0, 0, 0)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [strPossibleTexts], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'ImplicitOrdering', N'Řazení seznamu výrobků', N'System.String', @intIDTag, N'Name', N'Name;ProductName;ProductCatalogueNumber;DateCreated', N'Název;Název výrobku;Katalogové číslo;Datum přidání', 2, 0, 0, 0, 0)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'IsDescOrdering', N'Sestupné řazení', N'System.Boolean', @intIDTag, N'false', 3, 0, 0, 0, 0)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [strPossibleTexts], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'PreOrdering', N'Řazení použité před zvoleným', N'System.String', @intIDTag, N'none', N'none;Name;ProductName;ProductCatalogueNumber;DateCreated', N'Žádné;Název;Název výrobku;Katalogové číslo;Datum přidání', 4, 0, 0, 0, 0)

	/* the catalogue's products, prices and pages (catalogue module) */
	EXEC [dbo].[spInsertCatalogueStartData]
	/* the polls module's first poll (Designer module 026) */
	EXEC [dbo].[spInsertEnquiryStartData]
	/* the discussions' pages, forum and obliged entries (Designer module 054) */
	EXEC [dbo].[spInsertDiscussionStartData]
	/* the shop's texts: the words of the shipped templates (088 site/layout/templates/default), the messages of the polls, discussions and administration login */
	EXEC [dbo].[spInsertShopTexts]
	/* the style sheet of the default schema (Designer module 071) */
	EXEC [dbo].[spInsertSkinsStartData]
	/* the shop's first customers, a person and a firm (Designer module 002) */
	EXEC [dbo].[spInsertAccountSeed]
	/* the first order of a new shop, placed by its customer novak (Designer module 083) */
	EXEC [dbo].[spInsertOrderSeed]
GO


/* scheduler (Quaretix.InShop.Modules.Scheduler): read, create, update and delete of its objects */
CREATE PROCEDURE [dbo].[sp_read_TaskBase]
	@intIDTaskBase int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTaskBase],
		T.[strTaskIdent],
		T.[strStr1],
		T.[strStr2],
		T.[strStr3],
		T.[intNum1],
		T.[intNum2],
		T.[intNum3],
		T.[txtUniversal]
	FROM [dbo].[TaskBase] T
	WHERE T.[intIDTaskBase] = @intIDTaskBase
GO

CREATE PROCEDURE [dbo].[sp_create_TaskBase]
	@strTaskIdent nvarchar(100),
	@strStr1 nvarchar(4000),
	@strStr2 nvarchar(4000),
	@strStr3 nvarchar(4000),
	@intNum1 int,
	@intNum2 int,
	@intNum3 int,
	@txtUniversal ntext
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TaskBase] ([strTaskIdent], [strStr1], [strStr2], [strStr3], [intNum1], [intNum2], [intNum3], [txtUniversal])
	VALUES (@strTaskIdent, @strStr1, @strStr2, @strStr3, @intNum1, @intNum2, @intNum3, @txtUniversal)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TaskBase]
	@intIDTaskBase int,
	@strTaskIdent nvarchar(100),
	@strStr1 nvarchar(4000),
	@strStr2 nvarchar(4000),
	@strStr3 nvarchar(4000),
	@intNum1 int,
	@intNum2 int,
	@intNum3 int,
	@txtUniversal ntext
AS
SET NOCOUNT ON
	UPDATE [dbo].[TaskBase] SET
		[strTaskIdent] = @strTaskIdent,
		[strStr1] = @strStr1,
		[strStr2] = @strStr2,
		[strStr3] = @strStr3,
		[intNum1] = @intNum1,
		[intNum2] = @intNum2,
		[intNum3] = @intNum3,
		[txtUniversal] = @txtUniversal
	WHERE [intIDTaskBase] = @intIDTaskBase
GO

CREATE PROCEDURE [dbo].[sp_delete_TaskBase]
	@intIDTaskBase int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TaskBase] WHERE [intIDTaskBase] = @intIDTaskBase
GO

CREATE PROCEDURE [dbo].[sp_read_TaskTiming]
	@intIDTaskTiming int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTaskTiming],
		T.[intPeriod],
		T.[intPeriodUnit],
		T.[intTimingType],
		T.[datRestrictedFrom],
		T.[datRestrictedTo],
		T.[intDaysInWeek],
		T.[datBaseDateTime],
		T.[bitEnabled],
		T.[intTimeToLive]
	FROM [dbo].[TaskTiming] T
	WHERE T.[intIDTaskTiming] = @intIDTaskTiming
GO

CREATE PROCEDURE [dbo].[sp_create_TaskTiming]
	@intPeriod int,
	@intPeriodUnit int,
	@intTimingType int,
	@datRestrictedFrom datetime,
	@datRestrictedTo datetime,
	@intDaysInWeek int,
	@datBaseDateTime datetime,
	@bitEnabled bit,
	@intTimeToLive int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TaskTiming] ([intPeriod], [intPeriodUnit], [intTimingType], [datRestrictedFrom], [datRestrictedTo], [intDaysInWeek], [datBaseDateTime], [bitEnabled], [intTimeToLive])
	VALUES (@intPeriod, @intPeriodUnit, @intTimingType, @datRestrictedFrom, @datRestrictedTo, @intDaysInWeek, @datBaseDateTime, @bitEnabled, @intTimeToLive)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_TaskTiming]
	@intIDTaskTiming int,
	@intPeriod int,
	@intPeriodUnit int,
	@intTimingType int,
	@datRestrictedFrom datetime,
	@datRestrictedTo datetime,
	@intDaysInWeek int,
	@datBaseDateTime datetime,
	@bitEnabled bit,
	@intTimeToLive int
AS
SET NOCOUNT ON
	UPDATE [dbo].[TaskTiming] SET
		[intPeriod] = @intPeriod,
		[intPeriodUnit] = @intPeriodUnit,
		[intTimingType] = @intTimingType,
		[datRestrictedFrom] = @datRestrictedFrom,
		[datRestrictedTo] = @datRestrictedTo,
		[intDaysInWeek] = @intDaysInWeek,
		[datBaseDateTime] = @datBaseDateTime,
		[bitEnabled] = @bitEnabled,
		[intTimeToLive] = @intTimeToLive
	WHERE [intIDTaskTiming] = @intIDTaskTiming
GO

CREATE PROCEDURE [dbo].[sp_delete_TaskTiming]
	@intIDTaskTiming int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TaskTiming] WHERE [intIDTaskTiming] = @intIDTaskTiming
GO

CREATE PROCEDURE [dbo].[sp_read_ScheduledTask]
	@intIDScheduledTask int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDScheduledTask],
		T.[intIDTaskBase],
		T.[intIDTaskTiming],
		T.[strRunOnPC],
		T.[strName],
		T.[bitSendEmail],
		T.[intLastRunID]
	FROM [dbo].[ScheduledTask] T
	WHERE T.[intIDScheduledTask] = @intIDScheduledTask
GO

CREATE PROCEDURE [dbo].[sp_create_ScheduledTask]
	@intIDTaskBase int,
	@intIDTaskTiming int,
	@strRunOnPC nvarchar(100),
	@strName nvarchar(255),
	@bitSendEmail bit,
	@intLastRunID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ScheduledTask] ([intIDTaskBase], [intIDTaskTiming], [strRunOnPC], [strName], [bitSendEmail], [intLastRunID])
	VALUES (@intIDTaskBase, @intIDTaskTiming, @strRunOnPC, @strName, @bitSendEmail, @intLastRunID)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ScheduledTask]
	@intIDScheduledTask int,
	@intIDTaskBase int,
	@intIDTaskTiming int,
	@strRunOnPC nvarchar(100),
	@strName nvarchar(255),
	@bitSendEmail bit,
	@intLastRunID int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ScheduledTask] SET
		[intIDTaskBase] = @intIDTaskBase,
		[intIDTaskTiming] = @intIDTaskTiming,
		[strRunOnPC] = @strRunOnPC,
		[strName] = @strName,
		[bitSendEmail] = @bitSendEmail,
		[intLastRunID] = @intLastRunID
	WHERE [intIDScheduledTask] = @intIDScheduledTask
GO

CREATE PROCEDURE [dbo].[sp_delete_ScheduledTask]
	@intIDScheduledTask int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ScheduledTaskLog] WHERE [intIDScheduledTaskRun] IN (SELECT [intIDScheduledTaskRun] FROM [dbo].[ScheduledTaskRun] WHERE [intIDScheduledTask] = @intIDScheduledTask)
	DELETE FROM [dbo].[ScheduledTaskRun] WHERE [intIDScheduledTask] = @intIDScheduledTask
	DELETE FROM [dbo].[TaskTiming] WHERE [intIDTaskTiming] IN (SELECT [intIDTaskTiming] FROM [dbo].[ScheduledTask] WHERE [intIDScheduledTask] = @intIDScheduledTask)
	DELETE FROM [dbo].[TaskBase] WHERE [intIDTaskBase] IN (SELECT [intIDTaskBase] FROM [dbo].[ScheduledTask] WHERE [intIDScheduledTask] = @intIDScheduledTask)
	DELETE FROM [dbo].[ScheduledTask] WHERE [intIDScheduledTask] = @intIDScheduledTask
GO

CREATE PROCEDURE [dbo].[sp_read_ScheduledTaskRun]
	@intIDScheduledTaskRun int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDScheduledTaskRun],
		T.[intIDScheduledTask],
		T.[strPC_Name],
		T.[datRun],
		T.[datFinish],
		T.[intTaskResult],
		T.[txtResultContext],
		T.[intLastErrorCounter],
		T.[strLastErrorDesc],
		T.[strPhase],
		T.[datPhaseChange]
	FROM [dbo].[ScheduledTaskRun] T
	WHERE T.[intIDScheduledTaskRun] = @intIDScheduledTaskRun
GO

CREATE PROCEDURE [dbo].[sp_create_ScheduledTaskRun]
	@intIDScheduledTask int,
	@strPC_Name nvarchar(100),
	@datRun datetime,
	@datFinish datetime,
	@intTaskResult int,
	@txtResultContext ntext,
	@intLastErrorCounter int,
	@strLastErrorDesc nvarchar(4000),
	@strPhase nvarchar(255),
	@datPhaseChange datetime
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ScheduledTaskRun] ([intIDScheduledTask], [strPC_Name], [datRun], [datFinish], [intTaskResult], [txtResultContext], [intLastErrorCounter], [strLastErrorDesc], [strPhase], [datPhaseChange])
	VALUES (@intIDScheduledTask, @strPC_Name, @datRun, @datFinish, @intTaskResult, @txtResultContext, @intLastErrorCounter, @strLastErrorDesc, @strPhase, @datPhaseChange)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ScheduledTaskRun]
	@intIDScheduledTaskRun int,
	@intIDScheduledTask int,
	@strPC_Name nvarchar(100),
	@datRun datetime,
	@datFinish datetime,
	@intTaskResult int,
	@txtResultContext ntext,
	@intLastErrorCounter int,
	@strLastErrorDesc nvarchar(4000),
	@strPhase nvarchar(255),
	@datPhaseChange datetime
AS
SET NOCOUNT ON
	UPDATE [dbo].[ScheduledTaskRun] SET
		[intIDScheduledTask] = @intIDScheduledTask,
		[strPC_Name] = @strPC_Name,
		[datRun] = @datRun,
		[datFinish] = @datFinish,
		[intTaskResult] = @intTaskResult,
		[txtResultContext] = @txtResultContext,
		[intLastErrorCounter] = @intLastErrorCounter,
		[strLastErrorDesc] = @strLastErrorDesc,
		[strPhase] = @strPhase,
		[datPhaseChange] = @datPhaseChange
	WHERE [intIDScheduledTaskRun] = @intIDScheduledTaskRun
GO

CREATE PROCEDURE [dbo].[sp_delete_ScheduledTaskRun]
	@intIDScheduledTaskRun int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ScheduledTaskLog] WHERE [intIDScheduledTaskRun] = @intIDScheduledTaskRun
	DELETE FROM [dbo].[ScheduledTaskRun] WHERE [intIDScheduledTaskRun] = @intIDScheduledTaskRun
GO

CREATE PROCEDURE [dbo].[sp_read_ScheduledTaskLog]
	@intIDScheduledTaskLog int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDScheduledTaskLog],
		T.[intIDScheduledTaskRun],
		T.[intEventType],
		T.[strMessage],
		T.[datCreated]
	FROM [dbo].[ScheduledTaskLog] T
	WHERE T.[intIDScheduledTaskLog] = @intIDScheduledTaskLog
GO

CREATE PROCEDURE [dbo].[sp_create_ScheduledTaskLog]
	@intIDScheduledTaskRun int,
	@intEventType int,
	@strMessage nvarchar(4000),
	@datCreated datetime
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ScheduledTaskLog] ([intIDScheduledTaskRun], [intEventType], [strMessage], [datCreated])
	VALUES (@intIDScheduledTaskRun, @intEventType, @strMessage, @datCreated)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ScheduledTaskLog]
	@intIDScheduledTaskLog int,
	@intIDScheduledTaskRun int,
	@intEventType int,
	@strMessage nvarchar(4000),
	@datCreated datetime
AS
SET NOCOUNT ON
	UPDATE [dbo].[ScheduledTaskLog] SET
		[intIDScheduledTaskRun] = @intIDScheduledTaskRun,
		[intEventType] = @intEventType,
		[strMessage] = @strMessage,
		[datCreated] = @datCreated
	WHERE [intIDScheduledTaskLog] = @intIDScheduledTaskLog
GO

CREATE PROCEDURE [dbo].[sp_delete_ScheduledTaskLog]
	@intIDScheduledTaskLog int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ScheduledTaskLog] WHERE [intIDScheduledTaskLog] = @intIDScheduledTaskLog
GO

CREATE PROCEDURE [dbo].[sp_read_TaskLock]
	@intIDTaskLock int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDTaskLock],
		T.[intIDTaskBase],
		T.[strRunOnPC],
		T.[datCreated],
		T.[datServiceEcho],
		T.[intTaskLockGroup]
	FROM [dbo].[TaskLock] T
	WHERE T.[intIDTaskLock] = @intIDTaskLock
GO

/* the lock is one row, key 1: while it exists, a second lock fails */
CREATE PROCEDURE [dbo].[sp_create_TaskLock]
	@intIDTaskBase int,
	@strRunOnPC nvarchar(100),
	@datCreated datetime,
	@datServiceEcho datetime,
	@intTaskLockGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[TaskLock] ([intIDTaskLock], [intIDTaskBase], [strRunOnPC], [datCreated], [datServiceEcho], [intTaskLockGroup])
	VALUES (1, @intIDTaskBase, @strRunOnPC, @datCreated, @datServiceEcho, @intTaskLockGroup)
	SELECT 1
GO

CREATE PROCEDURE [dbo].[sp_update_TaskLock]
	@intIDTaskLock int,
	@intIDTaskBase int,
	@strRunOnPC nvarchar(100),
	@datCreated datetime,
	@datServiceEcho datetime,
	@intTaskLockGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[TaskLock] SET
		[intIDTaskBase] = @intIDTaskBase,
		[strRunOnPC] = @strRunOnPC,
		[datCreated] = @datCreated,
		[datServiceEcho] = @datServiceEcho,
		[intTaskLockGroup] = @intTaskLockGroup
	WHERE [intIDTaskLock] = @intIDTaskLock
GO

CREATE PROCEDURE [dbo].[sp_delete_TaskLock]
	@intIDTaskLock int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[TaskLock] WHERE [intIDTaskLock] = @intIDTaskLock
GO

/* =============================================================================================
	Shop modules: polls (025 Enquiry), discussions (023)
============================================================================================= */
/* polls: read, read by external id, create, update, delete as above */
CREATE PROCEDURE [dbo].[sp_read_ENQ_Enquiry]
	@intIDEnquiry int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDEnquiry],
		T.[intIDISObject],
		T.[intPeriod],
		T.[bitShowResult],
		T.[bitCaptcha],
		T.[bitVisibility],
		T.[datVisibilityFrom],
		T.[datVisibilityTo],
		T.[intCount1],
		T.[intCount2],
		T.[intCount3],
		T.[intCount4],
		T.[intCount5],
		T.[intCount6],
		T.[intCount7],
		T.[intCount8],
		T.[intCount9],
		T.[intCount10],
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
	FROM [dbo].[ENQ_Enquiry] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDEnquiry] = @intIDEnquiry
GO

CREATE PROCEDURE [dbo].[sp_read_ENQ_Enquiry_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDEnquiry],
		T.[intIDISObject],
		T.[intPeriod],
		T.[bitShowResult],
		T.[bitCaptcha],
		T.[bitVisibility],
		T.[datVisibilityFrom],
		T.[datVisibilityTo],
		T.[intCount1],
		T.[intCount2],
		T.[intCount3],
		T.[intCount4],
		T.[intCount5],
		T.[intCount6],
		T.[intCount7],
		T.[intCount8],
		T.[intCount9],
		T.[intCount10],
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
	FROM [dbo].[ENQ_Enquiry] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_ENQ_Enquiry]
	@intIDISObject int,
	@intPeriod int,
	@bitShowResult bit,
	@bitCaptcha bit,
	@bitVisibility bit,
	@datVisibilityFrom datetime,
	@datVisibilityTo datetime,
	@intCount1 int,
	@intCount2 int,
	@intCount3 int,
	@intCount4 int,
	@intCount5 int,
	@intCount6 int,
	@intCount7 int,
	@intCount8 int,
	@intCount9 int,
	@intCount10 int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ENQ_Enquiry] ([intIDISObject], [intPeriod], [bitShowResult], [bitCaptcha], [bitVisibility], [datVisibilityFrom], [datVisibilityTo], [intCount1], [intCount2], [intCount3], [intCount4], [intCount5], [intCount6], [intCount7], [intCount8], [intCount9], [intCount10])
	VALUES (@intIDISObject, @intPeriod, ISNULL(@bitShowResult, 0), ISNULL(@bitCaptcha, 0), ISNULL(@bitVisibility, 0), @datVisibilityFrom, @datVisibilityTo, ISNULL(@intCount1, 0), ISNULL(@intCount2, 0), ISNULL(@intCount3, 0), ISNULL(@intCount4, 0), ISNULL(@intCount5, 0), ISNULL(@intCount6, 0), ISNULL(@intCount7, 0), ISNULL(@intCount8, 0), ISNULL(@intCount9, 0), ISNULL(@intCount10, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ENQ_Enquiry]
	@intIDEnquiry int,
	@intPeriod int,
	@bitShowResult bit,
	@bitCaptcha bit,
	@bitVisibility bit,
	@datVisibilityFrom datetime,
	@datVisibilityTo datetime
AS
SET NOCOUNT ON
	UPDATE [dbo].[ENQ_Enquiry] SET
		[intPeriod] = @intPeriod,
		[bitShowResult] = ISNULL(@bitShowResult, 0),
		[bitCaptcha] = ISNULL(@bitCaptcha, 0),
		[bitVisibility] = ISNULL(@bitVisibility, 0),
		[datVisibilityFrom] = @datVisibilityFrom,
		[datVisibilityTo] = @datVisibilityTo
	WHERE [intIDEnquiry] = @intIDEnquiry
GO

CREATE PROCEDURE [dbo].[sp_delete_ENQ_Enquiry]
	@intIDEnquiry int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[ENQ_Enquiry] WHERE [intIDEnquiry] = @intIDEnquiry
		DELETE FROM [dbo].[ENQ_Enquiry] WHERE [intIDEnquiry] = @intIDEnquiry
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[ENQ_Enquiry] WHERE [intIDEnquiry] = @intIDEnquiry)
GO

/* Enquiry.LoadValidEnquiry: the newest poll shown now (Enquiry.Enabled is ACTUAL: within its dates, or
   without dates and visible) that has texts in the active or the default language */
CREATE PROCEDURE [dbo].[sp_read_ENQ_Enquiry_Valid]
	@intIDActiveLanguage int,
	@intIDDefaultLanguage int
AS
SET NOCOUNT ON
	SELECT TOP 1
		T.[intIDEnquiry],
		T.[intIDISObject],
		T.[intPeriod],
		T.[bitShowResult],
		T.[bitCaptcha],
		T.[bitVisibility],
		T.[datVisibilityFrom],
		T.[datVisibilityTo],
		T.[intCount1],
		T.[intCount2],
		T.[intCount3],
		T.[intCount4],
		T.[intCount5],
		T.[intCount6],
		T.[intCount7],
		T.[intCount8],
		T.[intCount9],
		T.[intCount10],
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
	FROM [dbo].[ENQ_Enquiry] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[bitIsDeleted] = 0
		AND ((T.[datVisibilityFrom] IS NULL AND T.[datVisibilityTo] IS NULL AND T.[bitVisibility] = 1)
			OR ((T.[datVisibilityFrom] IS NOT NULL OR T.[datVisibilityTo] IS NOT NULL)
				AND (T.[datVisibilityFrom] IS NULL OR T.[datVisibilityFrom] < GETDATE()) AND (T.[datVisibilityTo] IS NULL OR T.[datVisibilityTo] > GETDATE())))
		AND EXISTS (SELECT ELA.[intIDEnquiryLangAttrs] FROM [dbo].[ENQ_EnquiryLangAttrs] ELA
			WHERE ELA.[intIDEnquiry] = T.[intIDEnquiry] AND ELA.[intIDLanguage] IN (@intIDActiveLanguage, @intIDDefaultLanguage))
	ORDER BY T.[intIDEnquiry] DESC
GO

CREATE PROCEDURE [dbo].[sp_update_ENQ_ResetCount]
	@intIDEnquiry int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ENQ_Enquiry] SET [intCount1] = 0, [intCount2] = 0, [intCount3] = 0, [intCount4] = 0, [intCount5] = 0,
		[intCount6] = 0, [intCount7] = 0, [intCount8] = 0, [intCount9] = 0, [intCount10] = 0
	WHERE [intIDEnquiry] = @intIDEnquiry
	DELETE FROM [dbo].[ENQ_EnquiryVoted] WHERE [intIDEnquiry] = @intIDEnquiry
GO

/* 1 when the address is not among the last 10 votes of the poll (it may vote), else 0 */
CREATE PROCEDURE [dbo].[sp_read_ENQ_EnquiryVoted_TESTALL]
	@intIDEnquiry int,
	@strIPAddress nvarchar(100)
AS
SET NOCOUNT ON
	IF EXISTS (SELECT V.[intIDEnquiryVoted] FROM (SELECT TOP 10 [intIDEnquiryVoted], [strIPAddress] FROM [dbo].[ENQ_EnquiryVoted]
		WHERE [intIDEnquiry] = @intIDEnquiry ORDER BY [datLastVoted] DESC, [intIDEnquiryVoted] DESC) V WHERE V.[strIPAddress] = @strIPAddress)
		SELECT 0
	ELSE
		SELECT 1
GO

CREATE PROCEDURE [dbo].[sp_create_ENQ_EnquiryVoted]
	@intIDEnquiry int,
	@strIPAddress nvarchar(100),
	@datLastVoted datetime
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ENQ_EnquiryVoted] ([intIDEnquiry], [strIPAddress], [datLastVoted]) VALUES (@intIDEnquiry, @strIPAddress, @datLastVoted)
GO

/* the texts of a poll in a language */
CREATE PROCEDURE [dbo].[sp_read_ENQ_EnquiryLangAttrs]
	@intIDEnquiryLangAttrs int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDEnquiryLangAttrs],
		T.[intIDEnquiry],
		T.[intIDLanguage],
		T.[strTitle],
		T.[strQuestion],
		T.[strAnswer1],
		T.[strAnswer2],
		T.[strAnswer3],
		T.[strAnswer4],
		T.[strAnswer5],
		T.[strAnswer6],
		T.[strAnswer7],
		T.[strAnswer8],
		T.[strAnswer9],
		T.[strAnswer10]
	FROM [dbo].[ENQ_EnquiryLangAttrs] T
	WHERE T.[intIDEnquiryLangAttrs] = @intIDEnquiryLangAttrs
GO

CREATE PROCEDURE [dbo].[sp_read_ENQ_EnquiryLangAttrs_ByForeignKeys]
	@intIDLanguage int,
	@intIDEnquiry int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDEnquiryLangAttrs],
		T.[intIDEnquiry],
		T.[intIDLanguage],
		T.[strTitle],
		T.[strQuestion],
		T.[strAnswer1],
		T.[strAnswer2],
		T.[strAnswer3],
		T.[strAnswer4],
		T.[strAnswer5],
		T.[strAnswer6],
		T.[strAnswer7],
		T.[strAnswer8],
		T.[strAnswer9],
		T.[strAnswer10]
	FROM [dbo].[ENQ_EnquiryLangAttrs] T
	WHERE T.[intIDLanguage] = @intIDLanguage AND T.[intIDEnquiry] = @intIDEnquiry
GO

CREATE PROCEDURE [dbo].[sp_create_ENQ_EnquiryLangAttrs]
	@intIDEnquiry int,
	@intIDLanguage int,
	@strTitle nvarchar(4000),
	@strQuestion nvarchar(4000),
	@strAnswer1 nvarchar(4000),
	@strAnswer2 nvarchar(4000),
	@strAnswer3 nvarchar(4000),
	@strAnswer4 nvarchar(4000),
	@strAnswer5 nvarchar(4000),
	@strAnswer6 nvarchar(4000),
	@strAnswer7 nvarchar(4000),
	@strAnswer8 nvarchar(4000),
	@strAnswer9 nvarchar(4000),
	@strAnswer10 nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ENQ_EnquiryLangAttrs] ([intIDEnquiry], [intIDLanguage], [strTitle], [strQuestion], [strAnswer1], [strAnswer2], [strAnswer3], [strAnswer4], [strAnswer5], [strAnswer6], [strAnswer7], [strAnswer8], [strAnswer9], [strAnswer10])
	VALUES (@intIDEnquiry, @intIDLanguage, @strTitle, @strQuestion, @strAnswer1, @strAnswer2, @strAnswer3, @strAnswer4, @strAnswer5, @strAnswer6, @strAnswer7, @strAnswer8, @strAnswer9, @strAnswer10)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ENQ_EnquiryLangAttrs]
	@intIDEnquiryLangAttrs int,
	@intIDEnquiry int,
	@intIDLanguage int,
	@strTitle nvarchar(4000),
	@strQuestion nvarchar(4000),
	@strAnswer1 nvarchar(4000),
	@strAnswer2 nvarchar(4000),
	@strAnswer3 nvarchar(4000),
	@strAnswer4 nvarchar(4000),
	@strAnswer5 nvarchar(4000),
	@strAnswer6 nvarchar(4000),
	@strAnswer7 nvarchar(4000),
	@strAnswer8 nvarchar(4000),
	@strAnswer9 nvarchar(4000),
	@strAnswer10 nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[ENQ_EnquiryLangAttrs] SET
		[intIDEnquiry] = @intIDEnquiry,
		[intIDLanguage] = @intIDLanguage,
		[strTitle] = @strTitle,
		[strQuestion] = @strQuestion,
		[strAnswer1] = @strAnswer1,
		[strAnswer2] = @strAnswer2,
		[strAnswer3] = @strAnswer3,
		[strAnswer4] = @strAnswer4,
		[strAnswer5] = @strAnswer5,
		[strAnswer6] = @strAnswer6,
		[strAnswer7] = @strAnswer7,
		[strAnswer8] = @strAnswer8,
		[strAnswer9] = @strAnswer9,
		[strAnswer10] = @strAnswer10
	WHERE [intIDEnquiryLangAttrs] = @intIDEnquiryLangAttrs
GO

CREATE PROCEDURE [dbo].[sp_delete_ENQ_EnquiryLangAttrs]
	@intIDEnquiryLangAttrs int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ENQ_EnquiryLangAttrs] WHERE [intIDEnquiryLangAttrs] = @intIDEnquiryLangAttrs
GO

/* forums and their profiles */
CREATE PROCEDURE [dbo].[sp_read_DISC_Forum]
	@intIDForum int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDForum],
		T.[intIDISObject],
		T.[intIDBallotDefinition],
		T.[bitAllowBallot],
		T.[bitAnswerOnlyAdmin],
		T.[bitAnswerAllowed],
		T.[strTagGroups],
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
	FROM [dbo].[DISC_Forum] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDForum] = @intIDForum
GO

CREATE PROCEDURE [dbo].[sp_read_DISC_Forum_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDForum],
		T.[intIDISObject],
		T.[intIDBallotDefinition],
		T.[bitAllowBallot],
		T.[bitAnswerOnlyAdmin],
		T.[bitAnswerAllowed],
		T.[strTagGroups],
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
	FROM [dbo].[DISC_Forum] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_DISC_Forum]
	@intIDISObject int,
	@intIDBallotDefinition int,
	@bitAllowBallot bit,
	@bitAnswerOnlyAdmin bit,
	@bitAnswerAllowed bit,
	@strTagGroups nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DISC_Forum] ([intIDISObject], [intIDBallotDefinition], [bitAllowBallot], [bitAnswerOnlyAdmin], [bitAnswerAllowed], [strTagGroups])
	VALUES (@intIDISObject, @intIDBallotDefinition, ISNULL(@bitAllowBallot, 0), ISNULL(@bitAnswerOnlyAdmin, 0), ISNULL(@bitAnswerAllowed, 0), @strTagGroups)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_DISC_Forum]
	@intIDForum int,
	@intIDBallotDefinition int,
	@bitAllowBallot bit,
	@bitAnswerOnlyAdmin bit,
	@bitAnswerAllowed bit,
	@strTagGroups nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[DISC_Forum] SET
		[intIDBallotDefinition] = @intIDBallotDefinition,
		[bitAllowBallot] = ISNULL(@bitAllowBallot, 0),
		[bitAnswerOnlyAdmin] = ISNULL(@bitAnswerOnlyAdmin, 0),
		[bitAnswerAllowed] = ISNULL(@bitAnswerAllowed, 0),
		[strTagGroups] = @strTagGroups
	WHERE [intIDForum] = @intIDForum
GO

CREATE PROCEDURE [dbo].[sp_delete_DISC_Forum]
	@intIDForum int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[DISC_Forum] WHERE [intIDForum] = @intIDForum
		DELETE FROM [dbo].[DISC_Forum] WHERE [intIDForum] = @intIDForum
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[DISC_Forum] WHERE [intIDForum] = @intIDForum)
GO

CREATE PROCEDURE [dbo].[sp_read_DISC_ForumInProfile]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDProfile],
		T.[intIDForum]
	FROM [dbo].[DISC_ForumInProfile] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_DISC_ForumInProfile]
	@intIDProfile int,
	@intIDForum int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DISC_ForumInProfile] ([intIDProfile], [intIDForum])
	VALUES (@intIDProfile, @intIDForum)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_DISC_ForumInProfile]
	@intIDRow int,
	@intIDProfile int,
	@intIDForum int
AS
SET NOCOUNT ON
	UPDATE [dbo].[DISC_ForumInProfile] SET
		[intIDProfile] = @intIDProfile,
		[intIDForum] = @intIDForum
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_DISC_ForumInProfile]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DISC_ForumInProfile] WHERE [intIDRow] = @intIDRow
GO

/* discussion items: a new item gets its thread (root), its place in the thread (path) and a code for
   unsubscribing from replies; its parent counts it */
CREATE PROCEDURE [dbo].[sp_read_DISC_Discussion]
	@intIDDiscItem int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDiscItem],
		T.[intIDParentItem],
		T.[intIDForum],
		T.[intIDAccount],
		T.[intIDISObject],
		T.[intIDISObjectType],
		T.[strAuthor],
		T.[strEmail],
		T.[strIPAddress],
		T.[strSubject],
		T.[txtContent],
		T.[intNodeLevel],
		T.[intCntChildren],
		T.[bitHidden],
		T.[bitForbidden],
		T.[datAdded],
		T.[bitAtr1],
		T.[bitAtr2],
		T.[bitAtr3],
		T.[intAtr4],
		T.[intAtr5],
		T.[intAtr6],
		T.[strAtr7],
		T.[strAtr8],
		T.[strAtr9],
		T.[intBltVoice],
		T.[intBltSuma],
		T.[intSendReply],
		T.[strWWW],
		T.[datLastChanged]
	FROM [dbo].[DISC_Discussion] T
	WHERE T.[intIDDiscItem] = @intIDDiscItem
GO

CREATE PROCEDURE [dbo].[sp_create_DISC_Discussion]
	@intIDParentItem int,
	@intIDForum int,
	@intIDAccount int,
	@intIDISObject int,
	@intIDISObjectType int,
	@strAuthor nvarchar(4000),
	@strEmail nvarchar(4000),
	@strIPAddress nvarchar(4000),
	@strSubject nvarchar(4000),
	@txtContent ntext,
	@intNodeLevel int,
	@intCntChildren int,
	@bitHidden bit,
	@bitForbidden bit,
	@datAdded datetime,
	@bitAtr1 bit,
	@bitAtr2 bit,
	@bitAtr3 bit,
	@intAtr4 int,
	@intAtr5 int,
	@intAtr6 int,
	@strAtr7 nvarchar(4000),
	@strAtr8 nvarchar(4000),
	@strAtr9 nvarchar(4000),
	@intBltVoice int,
	@intBltSuma int,
	@intSendReply smallint,
	@strWWW nvarchar(4000)
AS
SET NOCOUNT ON
	DECLARE @intIDDiscItem int
	INSERT INTO [dbo].[DISC_Discussion] ([intIDParentItem], [intIDForum], [intIDAccount], [intIDISObject], [intIDISObjectType], [strAuthor], [strEmail], [strIPAddress], [strSubject], [txtContent], [intNodeLevel], [intCntChildren], [bitHidden], [bitForbidden], [datAdded], [bitAtr1], [bitAtr2], [bitAtr3], [intAtr4], [intAtr5], [intAtr6], [strAtr7], [strAtr8], [strAtr9], [intBltVoice], [intBltSuma], [intSendReply], [strWWW], [datLastChanged], [strGUID])
	VALUES (@intIDParentItem, @intIDForum, @intIDAccount, @intIDISObject, @intIDISObjectType, @strAuthor, @strEmail, @strIPAddress, @strSubject, @txtContent, @intNodeLevel, @intCntChildren, ISNULL(@bitHidden, 0), ISNULL(@bitForbidden, 0), @datAdded, ISNULL(@bitAtr1, 0), ISNULL(@bitAtr2, 0), ISNULL(@bitAtr3, 0), @intAtr4, @intAtr5, @intAtr6, @strAtr7, @strAtr8, @strAtr9, @intBltVoice, @intBltSuma, @intSendReply, @strWWW, GETDATE(), CAST(NEWID() AS nvarchar(100)))
	SET @intIDDiscItem = SCOPE_IDENTITY()
	DECLARE @intIDRoot int
	DECLARE @strPath nvarchar(4000)
	SELECT @intIDRoot = [intIDRoot], @strPath = [strPath] + N'/' FROM [dbo].[DISC_Discussion] WHERE [intIDDiscItem] = @intIDParentItem
	UPDATE [dbo].[DISC_Discussion] SET [intIDRoot] = ISNULL(@intIDRoot, @intIDDiscItem),
		[strPath] = ISNULL(@strPath, N'') + RIGHT(N'0000000000' + CAST(@intIDDiscItem AS nvarchar(10)), 10)
	WHERE [intIDDiscItem] = @intIDDiscItem
	UPDATE [dbo].[DISC_Discussion] SET [intCntChildren] = ISNULL([intCntChildren], 0) + 1 WHERE [intIDDiscItem] = @intIDParentItem
	UPDATE [dbo].[DISC_Discussion] SET [datLastChanged] = GETDATE() WHERE [intIDDiscItem] = @intIDRoot
	SELECT @intIDDiscItem
GO

CREATE PROCEDURE [dbo].[sp_update_DISC_Discussion]
	@intIDDiscItem int,
	@intIDParentItem int,
	@intIDForum int,
	@intIDAccount int,
	@intIDISObjectType int,
	@strAuthor nvarchar(4000),
	@strEmail nvarchar(4000),
	@strIPAddress nvarchar(4000),
	@strSubject nvarchar(4000),
	@txtContent ntext,
	@intNodeLevel int,
	@intCntChildren int,
	@bitHidden bit,
	@bitForbidden bit,
	@datAdded datetime,
	@bitAtr1 bit,
	@bitAtr2 bit,
	@bitAtr3 bit,
	@intAtr4 int,
	@intAtr5 int,
	@intAtr6 int,
	@strAtr7 nvarchar(4000),
	@strAtr8 nvarchar(4000),
	@strAtr9 nvarchar(4000),
	@intBltVoice int,
	@intBltSuma int,
	@intSendReply smallint,
	@strWWW nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[DISC_Discussion] SET
		[intIDParentItem] = @intIDParentItem,
		[intIDForum] = @intIDForum,
		[intIDAccount] = @intIDAccount,
		[intIDISObjectType] = @intIDISObjectType,
		[strAuthor] = @strAuthor,
		[strEmail] = @strEmail,
		[strIPAddress] = @strIPAddress,
		[strSubject] = @strSubject,
		[txtContent] = @txtContent,
		[intNodeLevel] = @intNodeLevel,
		[intCntChildren] = @intCntChildren,
		[bitHidden] = ISNULL(@bitHidden, 0),
		[bitForbidden] = ISNULL(@bitForbidden, 0),
		[datAdded] = @datAdded,
		[bitAtr1] = ISNULL(@bitAtr1, 0),
		[bitAtr2] = ISNULL(@bitAtr2, 0),
		[bitAtr3] = ISNULL(@bitAtr3, 0),
		[intAtr4] = @intAtr4,
		[intAtr5] = @intAtr5,
		[intAtr6] = @intAtr6,
		[strAtr7] = @strAtr7,
		[strAtr8] = @strAtr8,
		[strAtr9] = @strAtr9,
		[intBltVoice] = @intBltVoice,
		[intBltSuma] = @intBltSuma,
		[intSendReply] = @intSendReply,
		[strWWW] = @strWWW
	WHERE [intIDDiscItem] = @intIDDiscItem
GO

CREATE PROCEDURE [dbo].[sp_delete_DISC_Discussion]
	@intIDDiscItem int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DISC_Discussion] WHERE [intIDDiscItem] = @intIDDiscItem
GO

/* the addresses that get the replies in the thread of an item (mail reply, code for unsubscribing) */
CREATE PROCEDURE [dbo].[sp_get_DiscussEmails]
	@intIDDiscItem int
AS
SET NOCOUNT ON
	SELECT D.[strEmail], D.[strGUID]
	FROM [dbo].[DISC_Discussion] D INNER JOIN [dbo].[DISC_Discussion] I ON I.[intIDRoot] = D.[intIDRoot]
	WHERE I.[intIDDiscItem] = @intIDDiscItem AND D.[intIDDiscItem] <> @intIDDiscItem AND D.[intSendReply] = 1
		AND D.[strEmail] IS NOT NULL AND D.[strEmail] <> N''
GO

/* no more replies for the item of the code, or (bitAllShop) for every item of its address */
CREATE PROCEDURE [dbo].[sp_DISC_UnsubscribeEmail]
	@strGUID nvarchar(100),
	@bitAllShop bit
AS
SET NOCOUNT ON
	IF ISNULL(@bitAllShop, 0) = 1
		UPDATE [dbo].[DISC_Discussion] SET [intSendReply] = 0
		WHERE [strEmail] IN (SELECT [strEmail] FROM [dbo].[DISC_Discussion] WHERE [strGUID] = @strGUID)
	ELSE
		UPDATE [dbo].[DISC_Discussion] SET [intSendReply] = 0 WHERE [strGUID] = @strGUID
GO

/* =============================================================================================
	Data exchange (017): start data of the installer (InshopInstaller.InstallStartData), the import
	error table, the exchange protocols, the marks of the exchange and the version info the shop
	returns for uploaded objects
============================================================================================= */
/* PriceCalculationLevel.xml: <PRICECALCULATIONLEVELS><PRICECALCULATIONLEVEL intIDPriceCalculationLevel=".." strEnumName=".." .../></PRICECALCULATIONLEVELS>;
   a level already stored keeps its settings */
CREATE PROCEDURE [dbo].[spInstallPriceCalculationLevel]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[PriceCalculationLevel] ([intIDPriceCalculationLevel], [strDescription], [intRoundingType], [bitCheckBuyingPrice], [intDiscountApplicationType], [strEnumName], [intDiscountApplyWayOnPrice], [strExternalModules])
	SELECT X.[intIDPriceCalculationLevel], X.[strDescription], ISNULL(X.[intRoundingType], 0), ISNULL(X.[bitCheckBuyingPrice], 0), ISNULL(X.[intDiscountApplicationType], 0), X.[strEnumName], ISNULL(X.[intDiscountApplyWayOnPrice], 0), X.[strExternalModules]
	FROM OPENXML(@hDoc, '/PRICECALCULATIONLEVELS/PRICECALCULATIONLEVEL', 1)
	WITH ([intIDPriceCalculationLevel] int, [strDescription] nvarchar(255), [intRoundingType] smallint, [bitCheckBuyingPrice] bit, [intDiscountApplicationType] smallint, [strEnumName] nvarchar(100), [intDiscountApplyWayOnPrice] smallint, [strExternalModules] nvarchar(2048)) X
	WHERE NOT EXISTS (SELECT [intIDPriceCalculationLevel] FROM [dbo].[PriceCalculationLevel] L WHERE L.[intIDPriceCalculationLevel] = X.[intIDPriceCalculationLevel])
	EXEC sp_xml_removedocument @hDoc
GO

/* DiscountType.xml: <DISCOUNTTYPES><DISCOUNTTYPE intIDDiscountType=".." strEnumName=".." .../></DISCOUNTTYPES> */
CREATE PROCEDURE [dbo].[spInstallDiscountType]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[DiscountType] ([intIDDiscountType], [intPriority], [intIDPriceCalculationLevel], [strDescription], [strEnumName])
	SELECT X.[intIDDiscountType], X.[intPriority], X.[intIDPriceCalculationLevel], X.[strDescription], X.[strEnumName]
	FROM OPENXML(@hDoc, '/DISCOUNTTYPES/DISCOUNTTYPE', 1)
	WITH ([intIDDiscountType] smallint, [intPriority] int, [intIDPriceCalculationLevel] int, [strDescription] nvarchar(255), [strEnumName] nvarchar(100)) X
	WHERE NOT EXISTS (SELECT [intIDDiscountType] FROM [dbo].[DiscountType] D WHERE D.[intIDDiscountType] = X.[intIDDiscountType])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_Config.xml: <STATCONFIG><ITEM strKey=".." strValue=".."/></STATCONFIG> */
CREATE PROCEDURE [dbo].[spInstallStat_Config]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_Config] ([strKey], [strValue])
	SELECT X.[strKey], X.[strValue]
	FROM OPENXML(@hDoc, '/STATCONFIG/ITEM', 1) WITH ([strKey] nvarchar(100), [strValue] nvarchar(4000)) X
	WHERE NOT EXISTS (SELECT [strKey] FROM [dbo].[STAT_Config] C WHERE C.[strKey] = X.[strKey])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_Views.xml: <STATVIEWS><VIEW intIDView=".." strName=".." strDescription=".."/></STATVIEWS> */
CREATE PROCEDURE [dbo].[spInstallSTAT_Views]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_Views] ([intIDView], [strName], [strDescription])
	SELECT X.[intIDView], X.[strName], X.[strDescription]
	FROM OPENXML(@hDoc, '/STATVIEWS/VIEW', 1) WITH ([intIDView] int, [strName] nvarchar(255), [strDescription] nvarchar(2048)) X
	WHERE NOT EXISTS (SELECT [intIDView] FROM [dbo].[STAT_Views] V WHERE V.[intIDView] = X.[intIDView])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_Reports.xml: <STATREPORTS><REPORT intIDReport=".." strName=".." strDescription=".."/></STATREPORTS> */
CREATE PROCEDURE [dbo].[spInstallSTAT_Reports]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_Reports] ([intIDReport], [strName], [strDescription])
	SELECT X.[intIDReport], X.[strName], X.[strDescription]
	FROM OPENXML(@hDoc, '/STATREPORTS/REPORT', 1) WITH ([intIDReport] int, [strName] nvarchar(255), [strDescription] nvarchar(2048)) X
	WHERE NOT EXISTS (SELECT [intIDReport] FROM [dbo].[STAT_Reports] R WHERE R.[intIDReport] = X.[intIDReport])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_SearchEngines.xml: <STATSEARCHENGINES><SEARCHENGINE intIDSearchEngine=".." strName=".." strHost=".." strQueryParameter=".."/></STATSEARCHENGINES> */
CREATE PROCEDURE [dbo].[spInstallSTAT_SearchEngines]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_SearchEngines] ([intIDSearchEngine], [strName], [strHost], [strQueryParameter])
	SELECT X.[intIDSearchEngine], X.[strName], X.[strHost], X.[strQueryParameter]
	FROM OPENXML(@hDoc, '/STATSEARCHENGINES/SEARCHENGINE', 1) WITH ([intIDSearchEngine] int, [strName] nvarchar(255), [strHost] nvarchar(255), [strQueryParameter] nvarchar(100)) X
	WHERE NOT EXISTS (SELECT [intIDSearchEngine] FROM [dbo].[STAT_SearchEngines] S WHERE S.[intIDSearchEngine] = X.[intIDSearchEngine])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_View_Report.xml: <STATVIEWREPORTS><VIEWREPORT intIDView=".." intIDReport=".." intOrder=".."/></STATVIEWREPORTS> */
CREATE PROCEDURE [dbo].[spInstallSTAT_View_Report]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_View_Report] ([intIDView], [intIDReport], [intOrder])
	SELECT X.[intIDView], X.[intIDReport], X.[intOrder]
	FROM OPENXML(@hDoc, '/STATVIEWREPORTS/VIEWREPORT', 1) WITH ([intIDView] int, [intIDReport] int, [intOrder] int) X
	WHERE NOT EXISTS (SELECT [intIDView] FROM [dbo].[STAT_View_Report] R WHERE R.[intIDView] = X.[intIDView] AND R.[intIDReport] = X.[intIDReport])
	EXEC sp_xml_removedocument @hDoc
GO

/* STAT_View_Report_Options.xml: <STATVIEWREPORTOPTIONS><OPTION intIDView=".." intIDReport=".." strOption=".." strValue=".."/></STATVIEWREPORTOPTIONS> */
CREATE PROCEDURE [dbo].[spInstallSTAT_View_Report_Options]
	@xmltext ntext
AS
SET NOCOUNT ON
	DECLARE @hDoc int
	EXEC sp_xml_preparedocument @hDoc OUTPUT, @xmltext
	INSERT INTO [dbo].[STAT_View_Report_Options] ([intIDView], [intIDReport], [strOption], [strValue])
	SELECT X.[intIDView], X.[intIDReport], X.[strOption], X.[strValue]
	FROM OPENXML(@hDoc, '/STATVIEWREPORTOPTIONS/OPTION', 1) WITH ([intIDView] int, [intIDReport] int, [strOption] nvarchar(100), [strValue] nvarchar(4000)) X
	WHERE NOT EXISTS (SELECT [intIDView] FROM [dbo].[STAT_View_Report_Options] O WHERE O.[intIDView] = X.[intIDView] AND O.[intIDReport] = X.[intIDReport] AND O.[strOption] = X.[strOption])
	EXEC sp_xml_removedocument @hDoc
GO

/* the import error table of the client (ImportErrorTable): made empty for a run, read and dropped after it */
CREATE PROCEDURE [dbo].[sp_create_import_table_client]
	@name nvarchar(100)
AS
SET NOCOUNT ON
	IF OBJECT_ID(N'[dbo].[tab_import_errors]') IS NOT NULL
		DROP TABLE [dbo].[tab_import_errors]
	CREATE TABLE [dbo].[tab_import_errors] (
		[intIDImportError] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
		[strExternalID] nvarchar(255) NULL,
		[intISObjectType] int NULL,
		[intImportState] int NULL,
		[strError] nvarchar(255) NULL,
		[strErrorDescription] ntext NULL,
		[strAction] nvarchar(255) NULL,
		[strExchangeID] nvarchar(100) NULL,
		[strProtocolIdentity] nvarchar(4000) NULL
	)
GO

/* the callers double the quotes of the texts; they are stored as they were */
CREATE PROCEDURE [dbo].[sp_insert_import_error_client]
	@strExternalID nvarchar(255),
	@intISObjectType int,
	@importstate int,
	@strError nvarchar(255),
	@strErrorDescription ntext,
	@strAction nvarchar(255),
	@ExchangeID nvarchar(100),
	@ProtocolIdentity nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[tab_import_errors] ([strExternalID], [intISObjectType], [intImportState], [strError], [strErrorDescription], [strAction], [strExchangeID], [strProtocolIdentity])
	VALUES (@strExternalID, @intISObjectType, @importstate, @strError, REPLACE(CAST(@strErrorDescription AS nvarchar(max)), N'''''', N''''), @strAction, @ExchangeID, REPLACE(@ProtocolIdentity, N'''''', N''''))
GO

/* the exchange's protocol (ProcessBackgroundWorker) and the last one for the Exchange module */
CREATE PROCEDURE [dbo].[sp_Exch_create_protocol]
	@strExchangeID nvarchar(100),
	@strProtocol ntext,
	@strProtocolSec ntext,
	@strDescription nvarchar(255),
	@intStatus int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[EXCH_Protocol] ([strExchangeID], [datCreated], [strDescription], [intStatus], [strProtocol], [strProtocolSec])
	VALUES (@strExchangeID, GETDATE(), @strDescription, @intStatus, @strProtocol, @strProtocolSec)
GO

CREATE PROCEDURE [dbo].[sp_Exch_Get_Last_protocol]
AS
SET NOCOUNT ON
	SELECT TOP 1 [intIDProtocol], [strExchangeID], [datCreated], [strDescription], [intStatus], [strProtocol], [strProtocolSec]
	FROM [dbo].[EXCH_Protocol] ORDER BY [intIDProtocol] DESC
GO

CREATE PROCEDURE [dbo].[sp_Exch__getlastprotocolstatus]
AS
SET NOCOUNT ON
	SELECT TOP 1 [intStatus] FROM [dbo].[EXCH_Protocol] ORDER BY [intIDProtocol] DESC
GO

-- Files of the file store whose object is gone: category pictures (level 1) of deleted levels and
-- product pictures (level 2) of deleted products; their sub-level is the object's key.
CREATE PROCEDURE [dbo].[sp_delete_unreferenced_files]
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DSG_SQLFS_File]
	WHERE [intLevelID] = 1 AND NOT EXISTS (SELECT 1 FROM [dbo].[Level] L WHERE L.[intIDLevel] = [DSG_SQLFS_File].[intSubLevelID])
	DELETE FROM [dbo].[DSG_SQLFS_File]
	WHERE [intLevelID] = 2 AND NOT EXISTS (SELECT 1 FROM [dbo].[Product] P WHERE P.[intIDProduct] = [DSG_SQLFS_File].[intSubLevelID])
GO

/* a mark of the exchange (last export of an object type, ...) */
CREATE PROCEDURE [dbo].[SVR_Insert_Garbage]
	@strKey nvarchar(255),
	@strValue nvarchar(4000)
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[SVR_GARBAGE] WHERE [strKey] = @strKey
	INSERT INTO [dbo].[SVR_GARBAGE] ([strKey], [strValue]) VALUES (@strKey, @strValue)
GO

/* the objects a client export of changes takes (Exporter.PrepareExport): those the shop has not got in
   their version; returns the time the changes are taken at */
CREATE PROCEDURE [dbo].[sp_prepare_changeobjects_client]
AS
SET NOCOUNT ON
	IF OBJECT_ID(N'tempdb..##tmp_change_isobjects') IS NOT NULL
		DROP TABLE [##tmp_change_isobjects]
	CREATE TABLE [##tmp_change_isobjects] ([intIDISObject] int NOT NULL PRIMARY KEY)
	INSERT INTO [##tmp_change_isobjects] ([intIDISObject])
	SELECT [intIDISObject] FROM [dbo].[ISObject]
	WHERE [intServerVersionID] IS NULL OR [intServerVersionID] <> [intVersionID]
	SELECT GETDATE()
GO

/* the same for an export to an accounting system: the objects changed since @datFrom */
CREATE PROCEDURE [dbo].[sp_prepare_changeobjects_client_for_es]
	@datFrom datetime
AS
SET NOCOUNT ON
	IF OBJECT_ID(N'tempdb..##tmp_change_isobjects') IS NOT NULL
		DROP TABLE [##tmp_change_isobjects]
	CREATE TABLE [##tmp_change_isobjects] ([intIDISObject] int NOT NULL PRIMARY KEY)
	INSERT INTO [##tmp_change_isobjects] ([intIDISObject])
	SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [datChangedOn] >= @datFrom
GO

/* the version and key the shop gave an uploaded object (FinishUploadAction) */
CREATE PROCEDURE [dbo].[sp_update_isobject_versioninfo]
	@intServerVersionID int,
	@intIDISobjectType int,
	@strExternalID nvarchar(100),
	@intServerPrimaryKey int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ISObject] SET
		[intServerVersionID] = @intServerVersionID,
		[intServerPrimaryKey] = @intServerPrimaryKey,
		[datServerUpdating] = GETDATE()
	WHERE [intIDISObjectType] = @intIDISobjectType AND [strExternalID] = @strExternalID
GO

/* =============================================================================================
	XML feeds (055): the feeds are generated again only when an object changed since the last run
============================================================================================= */
/* 1 when the feeds were never generated or an object changed after their last generation */
CREATE PROCEDURE [dbo].[sp_Robots_IsChangeXmlData]
AS
SET NOCOUNT ON
	IF NOT EXISTS (SELECT [datLastGenerated] FROM [dbo].[Robots_XmlData])
		OR EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject]
			WHERE [datChangedOn] > (SELECT MAX([datLastGenerated]) FROM [dbo].[Robots_XmlData]))
		SELECT CAST(1 AS bit)
	ELSE
		SELECT CAST(0 AS bit)
GO

/* the time of the run that generated the feeds */
CREATE PROCEDURE [dbo].[sp_Robots_WriteLastGenerateXmlData]
	@date datetime
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Robots_XmlData]
	INSERT INTO [dbo].[Robots_XmlData] ([datLastGenerated]) VALUES (@date)
GO

/* =============================================================================================
	Designer tool modules: external tools (031: OpenSearch, RSS, social networks), Heureka (037) and
	the watermarks of the catalogue pictures (059): their tag groups, user texts and settings section
============================================================================================= */
SET NOCOUNT ON
DECLARE @intIDNest int
DECLARE @intIDGroup int
DECLARE @intIDTag int
DECLARE @intIDSection int
DECLARE @intIDSubSection int

IF NOT EXISTS (SELECT [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server')
	INSERT INTO [dbo].[Nest] ([strTextID], [intUseBuyingPriceListInPriceCalculations]) VALUES (N'Server', 0)
SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'

/* OpenSearch and RSS: tag group EXTERNALTOOLS */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'EXTERNALTOOLS')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'EXTERNALTOOLS', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'EXTERNALTOOLS', N'OpenSearch a RSS', 1)
	SET @intIDGroup = SCOPE_IDENTITY()

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'OpenSearch', N'Vyhledávání z vyhledávacího pole prohlížeče', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'OpenSearch_Enabled' AS [strName], N'Povolit vyhledávání OpenSearch' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], 1 AS [intPriority]
		UNION ALL SELECT N'OpenSearch_Domain', N'Doména obchodu ve vyhledávání', N'System.String', NULL, 2
		UNION ALL SELECT N'OpenSearch_ProductCount', N'Počet navrhovaných výrobků', N'System.Int32', N'10', 3
		UNION ALL SELECT N'OpenSearch_ShortDescription', N'Zobrazit popis výrobku', N'System.Boolean', N'true', 4
		UNION ALL SELECT N'OpenSearch_Thumbnail', N'Zobrazit náhled obrázku', N'System.Boolean', N'true', 5
		UNION ALL SELECT N'OpenSearch_ThumbWidth', N'Šířka obrázku', N'System.Int32', N'50', 6
		UNION ALL SELECT N'OpenSearch_ThumbHeight', N'Výška obrázku', N'System.Int32', N'50', 7) P

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'RSS', N'RSS kanál obchodu', @intIDGroup, 2)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'RSS_Enabled' AS [strName], N'Povolit RSS kanál' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], 1 AS [intPriority]
		UNION ALL SELECT N'RSS_Domain', N'Doména obchodu v RSS kanálu', N'System.String', NULL, 2
		UNION ALL SELECT N'RSS_ProductCount', N'Počet výrobků', N'System.Int32', N'20', 3
		UNION ALL SELECT N'RSS_ShortDescription', N'Zobrazit popis', N'System.Boolean', N'true', 4
		UNION ALL SELECT N'RSS_Thumbnail', N'Zobrazit náhled obrázku', N'System.Boolean', N'true', 5
		UNION ALL SELECT N'RSS_ThumbWidth', N'Šířka obrázku', N'System.Int32', N'50', 6
		UNION ALL SELECT N'RSS_ThumbHeight', N'Výška obrázku', N'System.Int32', N'50', 7
		UNION ALL SELECT N'RSS_FlagNewEnabled', N'Jen zboží s příznakem Novinka', N'System.Boolean', N'false', 8
		UNION ALL SELECT N'RSS_LevelEnabled', N'Umožnit zvláštní RSS kanál jen pro vybranou úroveň', N'System.Boolean', N'false', 9
		UNION ALL SELECT N'RSS_LevelType', N'Úroveň zvláštního RSS kanálu (0 Novinky, 1 Akce, 2 Výprodej, 3 Tipy)', N'System.String', N'0', 10) P

	/* the shop's name and description in the search provider and in the channel (user texts) */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5020, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'OpenSearch_ShopName', 1)
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority]) VALUES (SCOPE_IDENTITY(), N'OpenSearch_ShopName', 0, 1)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5020, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'OpenSearch_Description', 1)
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority]) VALUES (SCOPE_IDENTITY(), N'OpenSearch_Description', 0, 2)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5020, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'RSS_ShopName', 1)
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority]) VALUES (SCOPE_IDENTITY(), N'RSS_ShopName', 0, 3)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5020, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'RSS_ShopDescription', 1)
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority]) VALUES (SCOPE_IDENTITY(), N'RSS_ShopDescription', 0, 4)
END

/* social networks: tag group SocialNetworks */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'SocialNetworks')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'SocialNetworks', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'SocialNetworks', N'Sociální sítě', 2)
	SET @intIDGroup = SCOPE_IDENTITY()

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'FacebookProfile', N'Facebook profil obchodu', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[strPossibleValues], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'enabled' AS [strName], N'Zobrazovat odkaz na Facebook profil' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], NULL AS [strPossibleValues], 1 AS [intPriority]
		UNION ALL SELECT N'link', N'Adresa profilu na Facebooku', N'System.String', NULL, NULL, 2
		UNION ALL SELECT N'position', N'Umístění odkazu na stránce', N'System.String', N'down', N'down;left;right', 3
		UNION ALL SELECT N'skin', N'Způsob zobrazení odkazu', N'System.String', N'onlylogo', NULL, 4
		UNION ALL SELECT N'CustomSkin', N'Vlastní kód pro odkaz na Facebook profil', N'System.String', NULL, NULL, 5) P

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'LikeButton', N'Tlačítka sdílení v detailu výrobku', @intIDGroup, 2)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'DetailEnabled' AS [strName], N'Zobrazovat tlačítka pro sdílení na detailu výrobku' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], 1 AS [intPriority]
		UNION ALL SELECT N'ShowFacebookButton', N'Tlačítko Líbí se mi (Facebook)', N'System.Boolean', N'true', 2
		UNION ALL SELECT N'ShowGoogleButton', N'Tlačítko +1 (Google+)', N'System.Boolean', N'true', 3
		UNION ALL SELECT N'ShowTweetButton', N'Tlačítko Tweet (Twitter)', N'System.Boolean', N'true', 4
		UNION ALL SELECT N'ShowType', N'Standardní tlačítka nebo kód AddThis.com', N'System.String', N'Standard', 5
		UNION ALL SELECT N'AddThisCode', N'Kód systému AddThis.com nebo vlastní kód', N'System.String', NULL, 6) P
END

/* Heureka: tag group and tag Heureka; the Cart_ lists and values without a language are the shop-wide
   settings, the language-dependent ones the settings of one language */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'Heureka')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'Heureka', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'Heureka', N'Služby Heureka', 3)
	SET @intIDGroup = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'Heureka', N'Měření konverzí a košík Heureka', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, P.[bitLangDependant], 0 FROM (
		SELECT N'ConversionKey' AS [strName], N'Veřejný klíč pro měření konverzí' AS [strDescription], N'System.String' AS [strType], NULL AS [strDefaultValue], 1 AS [intPriority], 1 AS [bitLangDependant]
		UNION ALL SELECT N'ConversionEnabled', N'Povolit měření konverzí', N'System.Boolean', N'false', 2, 1
		UNION ALL SELECT N'CartKey', N'Identifikátor eshopu pro Heureka Košík', N'System.String', NULL, 3, 1
		UNION ALL SELECT N'CartEnabled', N'Povolit Heureka Košík', N'System.Boolean', N'false', 4, 1
		UNION ALL SELECT N'Cart_DefaultPayment', N'Platba zapisovaná při placení přes PayU', N'System.String', NULL, 5, 1
		UNION ALL SELECT N'Cart_DeliveryBinding', N'Dopravy pro Heureka Košík (celý obchod)', N'System.String', NULL, 6, 0
		UNION ALL SELECT N'Cart_PaymentBinding', N'Platby pro Heureka Košík (celý obchod)', N'System.String', NULL, 7, 0
		UNION ALL SELECT N'Cart_OrderStateBinding', N'Stavy objednávek pro Heureka Košík', N'System.String', NULL, 8, 1
		UNION ALL SELECT N'DeliveryBinding', N'Dopravy pro Heureka Košík', N'System.String', NULL, 9, 1
		UNION ALL SELECT N'PaymentBinding', N'Platby pro Heureka Košík', N'System.String', NULL, 10, 1) P
END

/* watermarks: settings section WATERMARKING, BASIC and one subsection per kind of picture; the text
   values are there with their type, so that an empty text can be saved */
IF NOT EXISTS (SELECT [intIDGlobalSettSection] FROM [dbo].[GlobalSettSection] WHERE [strSectionCode] = N'WATERMARKING')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'WATERMARKING', 1)
	INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'WATERMARKING')
	SET @intIDSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Watermarks on', N'BASIC')
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	VALUES (SCOPE_IDENTITY(), N'Enabled', N'', N'System.Boolean', N'false')
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Large pictures', N'FULL')
	SET @intIDSubSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	SELECT @intIDSubSection, K.[strKeyName], N'', N'System.String', NULL FROM (SELECT N'Text' AS [strKeyName] UNION ALL SELECT N'LogoFileName' UNION ALL SELECT N'LogoID') K
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Thumbnails', N'THUMB')
	SET @intIDSubSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	SELECT @intIDSubSection, K.[strKeyName], N'', N'System.String', NULL FROM (SELECT N'Text' AS [strKeyName] UNION ALL SELECT N'LogoFileName' UNION ALL SELECT N'LogoID') K
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Very small pictures', N'SMALL')
	SET @intIDSubSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	SELECT @intIDSubSection, K.[strKeyName], N'', N'System.String', NULL FROM (SELECT N'Text' AS [strKeyName] UNION ALL SELECT N'LogoFileName' UNION ALL SELECT N'LogoID') K
END
GO

/* =============================================================================================
	Catalogue module (Quaretix.InShop.Modules.Catalogue): read, create, update and delete of
	products (by key, by external id, by catalogue number, with the texts of a language), their
	base data, texts, prices and discounts; the price calculation levels the price module reads;
	the catalogue's start data
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_Product]
	@intIDProduct int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProduct],
		T.[intIDISObject],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[datAddedOn],
		T.[numAmountInStore],
		T.[bitInclusionInAutoOffers],
		T.[numDailySaleSimulationAmount],
		T.[bitOnlySellWholePackages],
		T.[bitAction],
		T.[bitHidden],
		T.[bitNew],
		T.[bitNotInStore],
		T.[bitPreparing],
		T.[bitPriceHidden],
		T.[bitSale],
		T.[bitSaleForbidden],
		T.[bitTip],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
		T.[intIDProductBase],
		T.[intIDStoreroom],
		T.[intIDSupplier],
		T.[intIDManufacturer],
		T.[intIDVATRate],
		T.[intIDEndPriceList],
		T.[intIDRecommendedPriceList],
		T.[intIDBuyingPriceList],
		T.[intIDCurrency],
		T.[bitCanChooseFromAllParts],
		T.[numWeight],
		T.[numPackingWeight],
		T.[strMeasurementUnit],
		T.[numUnitAmount],
		T.[numPieceAmount],
		T.[bitSupportPartialPacking],
		T.[bitDiscountsDisabled],
		T.[bitFreeShipping],
		T.[strEAN],
		T.[strProductNo],
		T.[intDBFreeShipping],
		T.[bitForbidden],
		T.[bitXMLForbidden],
		T.[datNextSupply],
		T.[bitSign4],
		T.[bitSign5],
		T.[bitSign6],
		T.[bitSign7],
		T.[bitSign8],
		T.[bitSign9],
		T.[bitSign10],
		T.[numPriceInPoints],
		T.[intCanBuyForPoints],
		T.[numPointsGain],
		T.[intAGIDTemplateProduct],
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
	FROM [dbo].[Product] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProduct] = @intIDProduct
GO

CREATE PROCEDURE [dbo].[sp_read_Product_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProduct],
		T.[intIDISObject],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[datAddedOn],
		T.[numAmountInStore],
		T.[bitInclusionInAutoOffers],
		T.[numDailySaleSimulationAmount],
		T.[bitOnlySellWholePackages],
		T.[bitAction],
		T.[bitHidden],
		T.[bitNew],
		T.[bitNotInStore],
		T.[bitPreparing],
		T.[bitPriceHidden],
		T.[bitSale],
		T.[bitSaleForbidden],
		T.[bitTip],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
		T.[intIDProductBase],
		T.[intIDStoreroom],
		T.[intIDSupplier],
		T.[intIDManufacturer],
		T.[intIDVATRate],
		T.[intIDEndPriceList],
		T.[intIDRecommendedPriceList],
		T.[intIDBuyingPriceList],
		T.[intIDCurrency],
		T.[bitCanChooseFromAllParts],
		T.[numWeight],
		T.[numPackingWeight],
		T.[strMeasurementUnit],
		T.[numUnitAmount],
		T.[numPieceAmount],
		T.[bitSupportPartialPacking],
		T.[bitDiscountsDisabled],
		T.[bitFreeShipping],
		T.[strEAN],
		T.[strProductNo],
		T.[intDBFreeShipping],
		T.[bitForbidden],
		T.[bitXMLForbidden],
		T.[datNextSupply],
		T.[bitSign4],
		T.[bitSign5],
		T.[bitSign6],
		T.[bitSign7],
		T.[bitSign8],
		T.[bitSign9],
		T.[bitSign10],
		T.[numPriceInPoints],
		T.[intCanBuyForPoints],
		T.[numPointsGain],
		T.[intAGIDTemplateProduct],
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
	FROM [dbo].[Product] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_read_Product_LangTexts]
	@intIDProduct int,
	@intIDLanguage int,
	@intIDDefLanguage int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProduct],
		T.[intIDISObject],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[datAddedOn],
		T.[numAmountInStore],
		T.[bitInclusionInAutoOffers],
		T.[numDailySaleSimulationAmount],
		T.[bitOnlySellWholePackages],
		T.[bitAction],
		T.[bitHidden],
		T.[bitNew],
		T.[bitNotInStore],
		T.[bitPreparing],
		T.[bitPriceHidden],
		T.[bitSale],
		T.[bitSaleForbidden],
		T.[bitTip],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
		T.[intIDProductBase],
		T.[intIDStoreroom],
		T.[intIDSupplier],
		T.[intIDManufacturer],
		T.[intIDVATRate],
		T.[intIDEndPriceList],
		T.[intIDRecommendedPriceList],
		T.[intIDBuyingPriceList],
		T.[intIDCurrency],
		T.[bitCanChooseFromAllParts],
		T.[numWeight],
		T.[numPackingWeight],
		T.[strMeasurementUnit],
		T.[numUnitAmount],
		T.[numPieceAmount],
		T.[bitSupportPartialPacking],
		T.[bitDiscountsDisabled],
		T.[bitFreeShipping],
		T.[strEAN],
		T.[strProductNo],
		T.[intDBFreeShipping],
		T.[bitForbidden],
		T.[bitXMLForbidden],
		T.[datNextSupply],
		T.[bitSign4],
		T.[bitSign5],
		T.[bitSign6],
		T.[bitSign7],
		T.[bitSign8],
		T.[bitSign9],
		T.[bitSign10],
		T.[numPriceInPoints],
		T.[intCanBuyForPoints],
		T.[numPointsGain],
		T.[intAGIDTemplateProduct],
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
		ISO.[intChangedByNest] AS [ISO_intChangedByNest],
		PB.[intIDProductBase] AS [PB_intIDProductBase],
		PB.[strCatalogueNumber] AS [PB_strCatalogueNumber],
		PB.[intType] AS [PB_intType],
		PB.[intKind] AS [PB_intKind],
		PB.[numGuarantee] AS [PB_numGuarantee],
		PB.[numDeliveryTime] AS [PB_numDeliveryTime],
		PB.[numPiecesInPackage] AS [PB_numPiecesInPackage],
		PB.[bitAlwaysSeparatePack] AS [PB_bitAlwaysSeparatePack],
		PB.[bitAllInOnePack] AS [PB_bitAllInOnePack],
		PB.[numNumber1] AS [PB_numNumber1],
		PB.[numNumber2] AS [PB_numNumber2],
		PB.[numNumber3] AS [PB_numNumber3],
		PB.[numNumber4] AS [PB_numNumber4],
		PB.[numNumber5] AS [PB_numNumber5],
		PB.[datDate1] AS [PB_datDate1],
		PB.[datDate2] AS [PB_datDate2],
		PB.[datDate3] AS [PB_datDate3],
		PBLA.[intIDRow] AS [PBLA_intIDRow],
		PBLA.[strName] AS [PBLA_strName],
		PBLA.[strKeywords] AS [PBLA_strKeywords],
		PBLA.[strDescription] AS [PBLA_strDescription],
		PBLA.[strEnhancedDescription] AS [PBLA_strEnhancedDescription],
		PBLA.[intIDLanguage] AS [PBLA_intIDLanguage],
		PBLA.[intIDProductBase] AS [PBLA_intIDProductBase],
		PBLA.[strFriendlyName] AS [PBLA_strFriendlyName],
		PBLA.[strAutoFriendlyName] AS [PBLA_strAutoFriendlyName],
		PBLA.[strTitle] AS [PBLA_strTitle],
		PBLA.[strPageDescription] AS [PBLA_strPageDescription],
		PBLA.[strText1] AS [PBLA_strText1],
		PBLA.[strText2] AS [PBLA_strText2],
		PBLA.[strText3] AS [PBLA_strText3],
		PBLA.[strText4] AS [PBLA_strText4],
		PBLA.[strText5] AS [PBLA_strText5],
		PBLA.[strText6] AS [PBLA_strText6],
		PBLA.[strText7] AS [PBLA_strText7],
		PBLA.[strText8] AS [PBLA_strText8],
		PBLA.[strText9] AS [PBLA_strText9],
		PBLA.[strText10] AS [PBLA_strText10],
		PBLA.[bitDisabled] AS [PBLA_bitDisabled],
		PBLA.[strEnhancedName] AS [PBLA_strEnhancedName],
		DPBLA.[intIDRow] AS [DPBLA_intIDRow],
		DPBLA.[strName] AS [DPBLA_strName],
		DPBLA.[strKeywords] AS [DPBLA_strKeywords],
		DPBLA.[strDescription] AS [DPBLA_strDescription],
		DPBLA.[strEnhancedDescription] AS [DPBLA_strEnhancedDescription],
		DPBLA.[intIDLanguage] AS [DPBLA_intIDLanguage],
		DPBLA.[intIDProductBase] AS [DPBLA_intIDProductBase],
		DPBLA.[strFriendlyName] AS [DPBLA_strFriendlyName],
		DPBLA.[strAutoFriendlyName] AS [DPBLA_strAutoFriendlyName],
		DPBLA.[strTitle] AS [DPBLA_strTitle],
		DPBLA.[strPageDescription] AS [DPBLA_strPageDescription],
		DPBLA.[strText1] AS [DPBLA_strText1],
		DPBLA.[strText2] AS [DPBLA_strText2],
		DPBLA.[strText3] AS [DPBLA_strText3],
		DPBLA.[strText4] AS [DPBLA_strText4],
		DPBLA.[strText5] AS [DPBLA_strText5],
		DPBLA.[strText6] AS [DPBLA_strText6],
		DPBLA.[strText7] AS [DPBLA_strText7],
		DPBLA.[strText8] AS [DPBLA_strText8],
		DPBLA.[strText9] AS [DPBLA_strText9],
		DPBLA.[strText10] AS [DPBLA_strText10],
		DPBLA.[bitDisabled] AS [DPBLA_bitDisabled],
		DPBLA.[strEnhancedName] AS [DPBLA_strEnhancedName]
	FROM [dbo].[Product] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
		INNER JOIN [dbo].[ProductBase] PB ON PB.[intIDProductBase] = T.[intIDProductBase]
		LEFT JOIN [dbo].[ProductBaseLangAttrs] PBLA ON PBLA.[intIDProductBase] = T.[intIDProductBase] AND PBLA.[intIDLanguage] = @intIDLanguage
		LEFT JOIN [dbo].[ProductBaseLangAttrs] DPBLA ON DPBLA.[intIDProductBase] = T.[intIDProductBase] AND DPBLA.[intIDLanguage] = @intIDDefLanguage
	WHERE T.[intIDProduct] = @intIDProduct
GO

CREATE PROCEDURE [dbo].[sp_read_Product_ByCatalogueNumber]
	@cataloguenumber nvarchar(100)
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProduct],
		T.[intIDISObject],
		T.[strThumbnail],
		T.[strPicture],
		T.[strIDThumbnail],
		T.[strIDPicture],
		T.[datAddedOn],
		T.[numAmountInStore],
		T.[bitInclusionInAutoOffers],
		T.[numDailySaleSimulationAmount],
		T.[bitOnlySellWholePackages],
		T.[bitAction],
		T.[bitHidden],
		T.[bitNew],
		T.[bitNotInStore],
		T.[bitPreparing],
		T.[bitPriceHidden],
		T.[bitSale],
		T.[bitSaleForbidden],
		T.[bitTip],
		T.[bitSign1],
		T.[bitSign2],
		T.[bitSign3],
		T.[intIDProductBase],
		T.[intIDStoreroom],
		T.[intIDSupplier],
		T.[intIDManufacturer],
		T.[intIDVATRate],
		T.[intIDEndPriceList],
		T.[intIDRecommendedPriceList],
		T.[intIDBuyingPriceList],
		T.[intIDCurrency],
		T.[bitCanChooseFromAllParts],
		T.[numWeight],
		T.[numPackingWeight],
		T.[strMeasurementUnit],
		T.[numUnitAmount],
		T.[numPieceAmount],
		T.[bitSupportPartialPacking],
		T.[bitDiscountsDisabled],
		T.[bitFreeShipping],
		T.[strEAN],
		T.[strProductNo],
		T.[intDBFreeShipping],
		T.[bitForbidden],
		T.[bitXMLForbidden],
		T.[datNextSupply],
		T.[bitSign4],
		T.[bitSign5],
		T.[bitSign6],
		T.[bitSign7],
		T.[bitSign8],
		T.[bitSign9],
		T.[bitSign10],
		T.[numPriceInPoints],
		T.[intCanBuyForPoints],
		T.[numPointsGain],
		T.[intAGIDTemplateProduct],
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
	FROM [dbo].[Product] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
		INNER JOIN [dbo].[ProductBase] PB ON PB.[intIDProductBase] = T.[intIDProductBase]
	WHERE PB.[strCatalogueNumber] = @cataloguenumber AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Product]
	@intIDISObject int,
	@strThumbnail nvarchar(4000),
	@strPicture nvarchar(4000),
	@strIDThumbnail nvarchar(4000),
	@strIDPicture nvarchar(4000),
	@datAddedOn datetime,
	@numAmountInStore float,
	@bitInclusionInAutoOffers bit,
	@numDailySaleSimulationAmount float,
	@bitOnlySellWholePackages bit,
	@bitAction bit,
	@bitHidden bit,
	@bitNew bit,
	@bitNotInStore bit,
	@bitPreparing bit,
	@bitPriceHidden bit,
	@bitSale bit,
	@bitSaleForbidden bit,
	@bitTip bit,
	@bitSign1 bit,
	@bitSign2 bit,
	@bitSign3 bit,
	@intIDProductBase int,
	@intIDStoreroom int,
	@intIDSupplier int,
	@intIDManufacturer int,
	@intIDVATRate int,
	@intIDEndPriceList int,
	@intIDRecommendedPriceList int,
	@intIDBuyingPriceList int,
	@intIDCurrency int,
	@bitCanChooseFromAllParts bit,
	@numWeight float,
	@numPackingWeight float,
	@strMeasurementUnit nvarchar(4000),
	@numUnitAmount float,
	@numPieceAmount float,
	@bitSupportPartialPacking bit,
	@bitDiscountsDisabled bit,
	@bitFreeShipping bit,
	@strEAN nvarchar(4000),
	@strProductNo nvarchar(4000),
	@intDBFreeShipping int,
	@bitForbidden bit,
	@bitXMLForbidden bit,
	@datNextSupply datetime,
	@bitSign4 bit,
	@bitSign5 bit,
	@bitSign6 bit,
	@bitSign7 bit,
	@bitSign8 bit,
	@bitSign9 bit,
	@bitSign10 bit,
	@numPriceInPoints float,
	@intCanBuyForPoints smallint,
	@numPointsGain float,
	@intAGIDTemplateProduct int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Product] ([intIDISObject], [strThumbnail], [strPicture], [strIDThumbnail], [strIDPicture], [datAddedOn], [numAmountInStore], [bitInclusionInAutoOffers], [numDailySaleSimulationAmount], [bitOnlySellWholePackages], [bitAction], [bitHidden], [bitNew], [bitNotInStore], [bitPreparing], [bitPriceHidden], [bitSale], [bitSaleForbidden], [bitTip], [bitSign1], [bitSign2], [bitSign3], [intIDProductBase], [intIDStoreroom], [intIDSupplier], [intIDManufacturer], [intIDVATRate], [intIDEndPriceList], [intIDRecommendedPriceList], [intIDBuyingPriceList], [intIDCurrency], [bitCanChooseFromAllParts], [numWeight], [numPackingWeight], [strMeasurementUnit], [numUnitAmount], [numPieceAmount], [bitSupportPartialPacking], [bitDiscountsDisabled], [bitFreeShipping], [strEAN], [strProductNo], [intDBFreeShipping], [bitForbidden], [bitXMLForbidden], [datNextSupply], [bitSign4], [bitSign5], [bitSign6], [bitSign7], [bitSign8], [bitSign9], [bitSign10], [numPriceInPoints], [intCanBuyForPoints], [numPointsGain], [intAGIDTemplateProduct])
	VALUES (@intIDISObject, @strThumbnail, @strPicture, @strIDThumbnail, @strIDPicture, @datAddedOn, @numAmountInStore, ISNULL(@bitInclusionInAutoOffers, 0), @numDailySaleSimulationAmount, ISNULL(@bitOnlySellWholePackages, 0), ISNULL(@bitAction, 0), ISNULL(@bitHidden, 0), ISNULL(@bitNew, 0), ISNULL(@bitNotInStore, 0), ISNULL(@bitPreparing, 0), ISNULL(@bitPriceHidden, 0), ISNULL(@bitSale, 0), ISNULL(@bitSaleForbidden, 0), ISNULL(@bitTip, 0), ISNULL(@bitSign1, 0), ISNULL(@bitSign2, 0), ISNULL(@bitSign3, 0), @intIDProductBase, @intIDStoreroom, @intIDSupplier, @intIDManufacturer, @intIDVATRate, @intIDEndPriceList, @intIDRecommendedPriceList, @intIDBuyingPriceList, @intIDCurrency, ISNULL(@bitCanChooseFromAllParts, 0), @numWeight, @numPackingWeight, @strMeasurementUnit, @numUnitAmount, @numPieceAmount, ISNULL(@bitSupportPartialPacking, 0), ISNULL(@bitDiscountsDisabled, 0), ISNULL(@bitFreeShipping, 0), @strEAN, @strProductNo, @intDBFreeShipping, ISNULL(@bitForbidden, 0), ISNULL(@bitXMLForbidden, 0), @datNextSupply, ISNULL(@bitSign4, 0), ISNULL(@bitSign5, 0), ISNULL(@bitSign6, 0), ISNULL(@bitSign7, 0), ISNULL(@bitSign8, 0), ISNULL(@bitSign9, 0), ISNULL(@bitSign10, 0), @numPriceInPoints, @intCanBuyForPoints, @numPointsGain, @intAGIDTemplateProduct)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Product]
	@intIDProduct int,
	@strThumbnail nvarchar(4000),
	@strPicture nvarchar(4000),
	@strIDThumbnail nvarchar(4000),
	@strIDPicture nvarchar(4000),
	@datAddedOn datetime,
	@numAmountInStore float,
	@bitInclusionInAutoOffers bit,
	@numDailySaleSimulationAmount float,
	@bitOnlySellWholePackages bit,
	@bitAction bit,
	@bitHidden bit,
	@bitNew bit,
	@bitNotInStore bit,
	@bitPreparing bit,
	@bitPriceHidden bit,
	@bitSale bit,
	@bitSaleForbidden bit,
	@bitTip bit,
	@bitSign1 bit,
	@bitSign2 bit,
	@bitSign3 bit,
	@intIDProductBase int,
	@intIDStoreroom int,
	@intIDSupplier int,
	@intIDManufacturer int,
	@intIDVATRate int,
	@intIDEndPriceList int,
	@intIDRecommendedPriceList int,
	@intIDBuyingPriceList int,
	@intIDCurrency int,
	@bitCanChooseFromAllParts bit,
	@numWeight float,
	@numPackingWeight float,
	@strMeasurementUnit nvarchar(4000),
	@numUnitAmount float,
	@numPieceAmount float,
	@bitSupportPartialPacking bit,
	@bitDiscountsDisabled bit,
	@bitFreeShipping bit,
	@strEAN nvarchar(4000),
	@strProductNo nvarchar(4000),
	@intDBFreeShipping int,
	@bitForbidden bit,
	@bitXMLForbidden bit,
	@datNextSupply datetime,
	@bitSign4 bit,
	@bitSign5 bit,
	@bitSign6 bit,
	@bitSign7 bit,
	@bitSign8 bit,
	@bitSign9 bit,
	@bitSign10 bit,
	@numPriceInPoints float,
	@intCanBuyForPoints smallint,
	@numPointsGain float,
	@intAGIDTemplateProduct int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Product] SET
		[strThumbnail] = @strThumbnail,
		[strPicture] = @strPicture,
		[strIDThumbnail] = @strIDThumbnail,
		[strIDPicture] = @strIDPicture,
		[datAddedOn] = @datAddedOn,
		[numAmountInStore] = @numAmountInStore,
		[bitInclusionInAutoOffers] = ISNULL(@bitInclusionInAutoOffers, 0),
		[numDailySaleSimulationAmount] = @numDailySaleSimulationAmount,
		[bitOnlySellWholePackages] = ISNULL(@bitOnlySellWholePackages, 0),
		[bitAction] = ISNULL(@bitAction, 0),
		[bitHidden] = ISNULL(@bitHidden, 0),
		[bitNew] = ISNULL(@bitNew, 0),
		[bitNotInStore] = ISNULL(@bitNotInStore, 0),
		[bitPreparing] = ISNULL(@bitPreparing, 0),
		[bitPriceHidden] = ISNULL(@bitPriceHidden, 0),
		[bitSale] = ISNULL(@bitSale, 0),
		[bitSaleForbidden] = ISNULL(@bitSaleForbidden, 0),
		[bitTip] = ISNULL(@bitTip, 0),
		[bitSign1] = ISNULL(@bitSign1, 0),
		[bitSign2] = ISNULL(@bitSign2, 0),
		[bitSign3] = ISNULL(@bitSign3, 0),
		[intIDProductBase] = @intIDProductBase,
		[intIDStoreroom] = @intIDStoreroom,
		[intIDSupplier] = @intIDSupplier,
		[intIDManufacturer] = @intIDManufacturer,
		[intIDVATRate] = @intIDVATRate,
		[intIDEndPriceList] = @intIDEndPriceList,
		[intIDRecommendedPriceList] = @intIDRecommendedPriceList,
		[intIDBuyingPriceList] = @intIDBuyingPriceList,
		[intIDCurrency] = @intIDCurrency,
		[bitCanChooseFromAllParts] = ISNULL(@bitCanChooseFromAllParts, 0),
		[numWeight] = @numWeight,
		[numPackingWeight] = @numPackingWeight,
		[strMeasurementUnit] = @strMeasurementUnit,
		[numUnitAmount] = @numUnitAmount,
		[numPieceAmount] = @numPieceAmount,
		[bitSupportPartialPacking] = ISNULL(@bitSupportPartialPacking, 0),
		[bitDiscountsDisabled] = ISNULL(@bitDiscountsDisabled, 0),
		[bitFreeShipping] = ISNULL(@bitFreeShipping, 0),
		[strEAN] = @strEAN,
		[strProductNo] = @strProductNo,
		[intDBFreeShipping] = @intDBFreeShipping,
		[bitForbidden] = ISNULL(@bitForbidden, 0),
		[bitXMLForbidden] = ISNULL(@bitXMLForbidden, 0),
		[datNextSupply] = @datNextSupply,
		[bitSign4] = ISNULL(@bitSign4, 0),
		[bitSign5] = ISNULL(@bitSign5, 0),
		[bitSign6] = ISNULL(@bitSign6, 0),
		[bitSign7] = ISNULL(@bitSign7, 0),
		[bitSign8] = ISNULL(@bitSign8, 0),
		[bitSign9] = ISNULL(@bitSign9, 0),
		[bitSign10] = ISNULL(@bitSign10, 0),
		[numPriceInPoints] = @numPriceInPoints,
		[intCanBuyForPoints] = @intCanBuyForPoints,
		[numPointsGain] = @numPointsGain,
		[intAGIDTemplateProduct] = @intAGIDTemplateProduct
	WHERE [intIDProduct] = @intIDProduct
GO

CREATE PROCEDURE [dbo].[sp_delete_Product]
	@intIDProduct int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Product] WHERE [intIDProduct] = @intIDProduct
		DELETE FROM [dbo].[Product] WHERE [intIDProduct] = @intIDProduct
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Product] WHERE [intIDProduct] = @intIDProduct)
GO

CREATE PROCEDURE [dbo].[sp_read_ProductBase]
	@intIDProductBase int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProductBase],
		T.[strCatalogueNumber],
		T.[intType],
		T.[intKind],
		T.[numGuarantee],
		T.[numDeliveryTime],
		T.[numPiecesInPackage],
		T.[bitAlwaysSeparatePack],
		T.[bitAllInOnePack],
		T.[numNumber1],
		T.[numNumber2],
		T.[numNumber3],
		T.[numNumber4],
		T.[numNumber5],
		T.[datDate1],
		T.[datDate2],
		T.[datDate3]
	FROM [dbo].[ProductBase] T
	WHERE T.[intIDProductBase] = @intIDProductBase
GO

CREATE PROCEDURE [dbo].[sp_create_ProductBase]
	@strCatalogueNumber nvarchar(4000),
	@intType smallint,
	@intKind smallint,
	@numGuarantee float,
	@numDeliveryTime float,
	@numPiecesInPackage float,
	@bitAlwaysSeparatePack bit,
	@bitAllInOnePack bit,
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@numNumber4 float,
	@numNumber5 float,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ProductBase] ([strCatalogueNumber], [intType], [intKind], [numGuarantee], [numDeliveryTime], [numPiecesInPackage], [bitAlwaysSeparatePack], [bitAllInOnePack], [numNumber1], [numNumber2], [numNumber3], [numNumber4], [numNumber5], [datDate1], [datDate2], [datDate3])
	VALUES (@strCatalogueNumber, @intType, @intKind, @numGuarantee, @numDeliveryTime, @numPiecesInPackage, ISNULL(@bitAlwaysSeparatePack, 0), ISNULL(@bitAllInOnePack, 0), @numNumber1, @numNumber2, @numNumber3, @numNumber4, @numNumber5, @datDate1, @datDate2, @datDate3)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProductBase]
	@intIDProductBase int,
	@strCatalogueNumber nvarchar(4000),
	@intType smallint,
	@intKind smallint,
	@numGuarantee float,
	@numDeliveryTime float,
	@numPiecesInPackage float,
	@bitAlwaysSeparatePack bit,
	@bitAllInOnePack bit,
	@numNumber1 float,
	@numNumber2 float,
	@numNumber3 float,
	@numNumber4 float,
	@numNumber5 float,
	@datDate1 datetime,
	@datDate2 datetime,
	@datDate3 datetime
AS
SET NOCOUNT ON
	UPDATE [dbo].[ProductBase] SET
		[strCatalogueNumber] = @strCatalogueNumber,
		[intType] = @intType,
		[intKind] = @intKind,
		[numGuarantee] = @numGuarantee,
		[numDeliveryTime] = @numDeliveryTime,
		[numPiecesInPackage] = @numPiecesInPackage,
		[bitAlwaysSeparatePack] = ISNULL(@bitAlwaysSeparatePack, 0),
		[bitAllInOnePack] = ISNULL(@bitAllInOnePack, 0),
		[numNumber1] = @numNumber1,
		[numNumber2] = @numNumber2,
		[numNumber3] = @numNumber3,
		[numNumber4] = @numNumber4,
		[numNumber5] = @numNumber5,
		[datDate1] = @datDate1,
		[datDate2] = @datDate2,
		[datDate3] = @datDate3
	WHERE [intIDProductBase] = @intIDProductBase
GO

CREATE PROCEDURE [dbo].[sp_delete_ProductBase]
	@intIDProductBase int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ProductBase] WHERE [intIDProductBase] = @intIDProductBase
GO

CREATE PROCEDURE [dbo].[sp_read_ProductBaseLangAttrs]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[strName],
		T.[strKeywords],
		T.[strDescription],
		T.[strEnhancedDescription],
		T.[intIDLanguage],
		T.[intIDProductBase],
		T.[strFriendlyName],
		T.[strAutoFriendlyName],
		T.[strTitle],
		T.[strPageDescription],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[strText6],
		T.[strText7],
		T.[strText8],
		T.[strText9],
		T.[strText10],
		T.[bitDisabled],
		T.[strEnhancedName]
	FROM [dbo].[ProductBaseLangAttrs] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_ProductBaseLangAttrs_ByForeignKeys]
	@intIDLanguage int,
	@intIDProductBase int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[strName],
		T.[strKeywords],
		T.[strDescription],
		T.[strEnhancedDescription],
		T.[intIDLanguage],
		T.[intIDProductBase],
		T.[strFriendlyName],
		T.[strAutoFriendlyName],
		T.[strTitle],
		T.[strPageDescription],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[strText6],
		T.[strText7],
		T.[strText8],
		T.[strText9],
		T.[strText10],
		T.[bitDisabled],
		T.[strEnhancedName]
	FROM [dbo].[ProductBaseLangAttrs] T
	WHERE T.[intIDLanguage] = @intIDLanguage AND T.[intIDProductBase] = @intIDProductBase
GO

CREATE PROCEDURE [dbo].[sp_create_ProductBaseLangAttrs]
	@strName nvarchar(4000),
	@strKeywords nvarchar(4000),
	@strDescription nvarchar(4000),
	@strEnhancedDescription nvarchar(4000),
	@intIDLanguage int,
	@intIDProductBase int,
	@strFriendlyName nvarchar(4000),
	@strAutoFriendlyName nvarchar(4000),
	@strTitle nvarchar(4000),
	@strPageDescription nvarchar(4000),
	@strText1 nvarchar(4000),
	@strText2 nvarchar(4000),
	@strText3 nvarchar(4000),
	@strText4 nvarchar(4000),
	@strText5 nvarchar(4000),
	@strText6 nvarchar(4000),
	@strText7 nvarchar(4000),
	@strText8 nvarchar(4000),
	@strText9 nvarchar(4000),
	@strText10 nvarchar(4000),
	@bitDisabled bit,
	@strEnhancedName nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ProductBaseLangAttrs] ([strName], [strKeywords], [strDescription], [strEnhancedDescription], [intIDLanguage], [intIDProductBase], [strFriendlyName], [strAutoFriendlyName], [strTitle], [strPageDescription], [strText1], [strText2], [strText3], [strText4], [strText5], [strText6], [strText7], [strText8], [strText9], [strText10], [bitDisabled], [strEnhancedName])
	VALUES (@strName, @strKeywords, @strDescription, @strEnhancedDescription, @intIDLanguage, @intIDProductBase, @strFriendlyName, @strAutoFriendlyName, @strTitle, @strPageDescription, @strText1, @strText2, @strText3, @strText4, @strText5, @strText6, @strText7, @strText8, @strText9, @strText10, ISNULL(@bitDisabled, 0), @strEnhancedName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProductBaseLangAttrs]
	@intIDRow int,
	@strName nvarchar(4000),
	@strKeywords nvarchar(4000),
	@strDescription nvarchar(4000),
	@strEnhancedDescription nvarchar(4000),
	@intIDLanguage int,
	@intIDProductBase int,
	@strFriendlyName nvarchar(4000),
	@strAutoFriendlyName nvarchar(4000),
	@strTitle nvarchar(4000),
	@strPageDescription nvarchar(4000),
	@strText1 nvarchar(4000),
	@strText2 nvarchar(4000),
	@strText3 nvarchar(4000),
	@strText4 nvarchar(4000),
	@strText5 nvarchar(4000),
	@strText6 nvarchar(4000),
	@strText7 nvarchar(4000),
	@strText8 nvarchar(4000),
	@strText9 nvarchar(4000),
	@strText10 nvarchar(4000),
	@bitDisabled bit,
	@strEnhancedName nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[ProductBaseLangAttrs] SET
		[strName] = @strName,
		[strKeywords] = @strKeywords,
		[strDescription] = @strDescription,
		[strEnhancedDescription] = @strEnhancedDescription,
		[intIDLanguage] = @intIDLanguage,
		[intIDProductBase] = @intIDProductBase,
		[strFriendlyName] = @strFriendlyName,
		[strAutoFriendlyName] = @strAutoFriendlyName,
		[strTitle] = @strTitle,
		[strPageDescription] = @strPageDescription,
		[strText1] = @strText1,
		[strText2] = @strText2,
		[strText3] = @strText3,
		[strText4] = @strText4,
		[strText5] = @strText5,
		[strText6] = @strText6,
		[strText7] = @strText7,
		[strText8] = @strText8,
		[strText9] = @strText9,
		[strText10] = @strText10,
		[bitDisabled] = ISNULL(@bitDisabled, 0),
		[strEnhancedName] = @strEnhancedName
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_ProductBaseLangAttrs]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ProductBaseLangAttrs] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_Price]
	@intIDPrice int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPrice],
		T.[numValue],
		T.[numValueWithVat],
		T.[intIDCurrency],
		T.[intIDProduct],
		T.[intIDPriceList],
		T.[numMinAmount]
	FROM [dbo].[Price] T
	WHERE T.[intIDPrice] = @intIDPrice
GO

CREATE PROCEDURE [dbo].[sp_read_Price_ByForeignKeys]
	@intIDProduct int,
	@intIDCurrency int,
	@intIDPriceList int,
	@numMinAmount float = 0
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPrice],
		T.[numValue],
		T.[numValueWithVat],
		T.[intIDCurrency],
		T.[intIDProduct],
		T.[intIDPriceList],
		T.[numMinAmount]
	FROM [dbo].[Price] T
	WHERE T.[intIDProduct] = @intIDProduct AND T.[intIDCurrency] = @intIDCurrency AND T.[intIDPriceList] = @intIDPriceList AND T.[numMinAmount] = @numMinAmount
GO

CREATE PROCEDURE [dbo].[sp_create_Price]
	@numValue float,
	@numValueWithVat float,
	@intIDCurrency int,
	@intIDProduct int,
	@intIDPriceList int,
	@numMinAmount float
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Price] ([numValue], [numValueWithVat], [intIDCurrency], [intIDProduct], [intIDPriceList], [numMinAmount])
	VALUES (@numValue, @numValueWithVat, @intIDCurrency, @intIDProduct, @intIDPriceList, @numMinAmount)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Price]
	@intIDPrice int,
	@numValue float,
	@numValueWithVat float,
	@intIDCurrency int,
	@intIDProduct int,
	@intIDPriceList int,
	@numMinAmount float
AS
SET NOCOUNT ON
	UPDATE [dbo].[Price] SET
		[numValue] = @numValue,
		[numValueWithVat] = @numValueWithVat,
		[intIDCurrency] = @intIDCurrency,
		[intIDProduct] = @intIDProduct,
		[intIDPriceList] = @intIDPriceList,
		[numMinAmount] = @numMinAmount
	WHERE [intIDPrice] = @intIDPrice
GO

CREATE PROCEDURE [dbo].[sp_delete_Price]
	@intIDPrice int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Price] WHERE [intIDPrice] = @intIDPrice
GO

CREATE PROCEDURE [dbo].[sp_read_Discount]
	@intIDDiscount int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDiscount],
		T.[intIDISObject],
		T.[intDiscountType],
		T.[numValue],
		T.[numValueWithVat],
		T.[bitIsAbsolute],
		T.[datValidSince],
		T.[datValidThru],
		T.[numMinimumAmount],
		T.[numMinimumPrice],
		T.[numMaximumAmount],
		T.[numMaximumPrice],
		T.[intAmountDiscountApplicationRule],
		T.[intIDLevel],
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
	FROM [dbo].[Discount] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDDiscount] = @intIDDiscount
GO

CREATE PROCEDURE [dbo].[sp_create_Discount]
	@intIDISObject int,
	@intDiscountType smallint,
	@numValue float,
	@numValueWithVat float,
	@bitIsAbsolute bit,
	@datValidSince datetime,
	@datValidThru datetime,
	@numMinimumAmount float,
	@numMinimumPrice float,
	@numMaximumAmount float,
	@numMaximumPrice float,
	@intAmountDiscountApplicationRule smallint,
	@intIDLevel int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Discount] ([intIDISObject], [intDiscountType], [numValue], [numValueWithVat], [bitIsAbsolute], [datValidSince], [datValidThru], [numMinimumAmount], [numMinimumPrice], [numMaximumAmount], [numMaximumPrice], [intAmountDiscountApplicationRule], [intIDLevel])
	VALUES (@intIDISObject, @intDiscountType, @numValue, @numValueWithVat, ISNULL(@bitIsAbsolute, 0), @datValidSince, @datValidThru, @numMinimumAmount, @numMinimumPrice, @numMaximumAmount, @numMaximumPrice, @intAmountDiscountApplicationRule, @intIDLevel)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Discount]
	@intIDDiscount int,
	@intDiscountType smallint,
	@numValue float,
	@numValueWithVat float,
	@bitIsAbsolute bit,
	@datValidSince datetime,
	@datValidThru datetime,
	@numMinimumAmount float,
	@numMinimumPrice float,
	@numMaximumAmount float,
	@numMaximumPrice float,
	@intAmountDiscountApplicationRule smallint,
	@intIDLevel int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Discount] SET
		[intDiscountType] = @intDiscountType,
		[numValue] = @numValue,
		[numValueWithVat] = @numValueWithVat,
		[bitIsAbsolute] = ISNULL(@bitIsAbsolute, 0),
		[datValidSince] = @datValidSince,
		[datValidThru] = @datValidThru,
		[numMinimumAmount] = @numMinimumAmount,
		[numMinimumPrice] = @numMinimumPrice,
		[numMaximumAmount] = @numMaximumAmount,
		[numMaximumPrice] = @numMaximumPrice,
		[intAmountDiscountApplicationRule] = @intAmountDiscountApplicationRule,
		[intIDLevel] = @intIDLevel
	WHERE [intIDDiscount] = @intIDDiscount
GO

CREATE PROCEDURE [dbo].[sp_delete_Discount]
	@intIDDiscount int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Discount] WHERE [intIDDiscount] = @intIDDiscount
		DELETE FROM [dbo].[Discount] WHERE [intIDDiscount] = @intIDDiscount
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Discount] WHERE [intIDDiscount] = @intIDDiscount)
GO

CREATE PROCEDURE [dbo].[sp_read_ProductInDiscount]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDDiscount],
		T.[intIDProduct]
	FROM [dbo].[ProductInDiscount] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_ProductInDiscount_ByForeignKeys]
	@intIDDiscount int,
	@intIDProduct int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDDiscount],
		T.[intIDProduct]
	FROM [dbo].[ProductInDiscount] T
	WHERE T.[intIDDiscount] = @intIDDiscount AND T.[intIDProduct] = @intIDProduct
GO

CREATE PROCEDURE [dbo].[sp_create_ProductInDiscount]
	@intIDDiscount int,
	@intIDProduct int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ProductInDiscount] ([intIDDiscount], [intIDProduct])
	VALUES (@intIDDiscount, @intIDProduct)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProductInDiscount]
	@intIDRow int,
	@intIDDiscount int,
	@intIDProduct int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ProductInDiscount] SET
		[intIDDiscount] = @intIDDiscount,
		[intIDProduct] = @intIDProduct
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_ProductInDiscount]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ProductInDiscount] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_PriceCalculationLevel]
	@intIDPriceCalculationLevel int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPriceCalculationLevel],
		T.[strDescription],
		T.[intRoundingType],
		T.[bitCheckBuyingPrice],
		T.[intDiscountApplicationType],
		T.[strEnumName],
		T.[intDiscountApplyWayOnPrice],
		T.[strExternalModules]
	FROM [dbo].[PriceCalculationLevel] T
	WHERE T.[intIDPriceCalculationLevel] = @intIDPriceCalculationLevel
GO

CREATE PROCEDURE [dbo].[sp_read_DiscountType]
	@intIDDiscountType smallint
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDiscountType],
		T.[intPriority],
		T.[intIDPriceCalculationLevel],
		T.[strDescription],
		T.[strEnumName]
	FROM [dbo].[DiscountType] T
	WHERE T.[intIDDiscountType] = @intIDDiscountType
GO

/* a level's texts in a language (Level.SetLangAttrs for the levels of a list) */
CREATE PROCEDURE [dbo].[sp_read_LevelLangAttrs_ByForeignKeys]
	@intIDLanguage int,
	@intIDLevel int
AS
SET NOCOUNT ON
	SELECT
		T.[strName],
		T.[strKeywords],
		T.[strDescription],
		T.[strEnhancedDescription],
		T.[intIDLevel],
		T.[intIDLanguage],
		T.[strFriendlyName],
		T.[strAutoFriendlyName],
		T.[strTitle],
		T.[strPageDescription],
		T.[strText1],
		T.[strText2],
		T.[strText3],
		T.[strText4],
		T.[strText5],
		T.[bitDisabled],
		T.[strBanner],
		T.[strIDBanner],
		T.[intIDRow]
	FROM [dbo].[LevelLangAttrs] T
	WHERE T.[intIDLanguage] = @intIDLanguage AND T.[intIDLevel] = @intIDLevel
GO

/* ---------------------------------------------------------------------------------------------
	The catalogue's start data (run at the end of spInsertShopStartData): the order settings, the
	default end price list of the default profile, products with their texts and prices in the categories Nářadí
	(Tools) and Rostliny (Plants), placed there and inherited by the levels above, an action
	discount of 10 % on the tools, and the pages of the catalogue module (product list, product
	detail) with their templates
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[spInsertProductSeed]
	@intIDNest int,
	@intIDLevel int,
	@strCatalogueNumber nvarchar(100),
	@strNameCS nvarchar(4000),
	@strNameEN nvarchar(4000),
	@strDescriptionCS nvarchar(4000),
	@strDescriptionEN nvarchar(4000),
	@numValue float,
	@numValueWithVat float,
	@numAmountInStore float,
	@bitHidden bit,
	@intIDPriceList int,
	@intIDCurrency int,
	@intIDVATRate int
AS
SET NOCOUNT ON
	DECLARE @intIDProductBase int
	DECLARE @intIDProduct int
	DECLARE @intIDLangCS int
	DECLARE @intIDLangEN int
	SELECT @intIDLangCS = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'CS'
	SELECT @intIDLangEN = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'EN'

	INSERT INTO [dbo].[ProductBase] ([strCatalogueNumber], [intType], [intKind], [numGuarantee], [numDeliveryTime]) VALUES (@strCatalogueNumber, 0, 0, 24, 7)
	SET @intIDProductBase = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ProductBaseLangAttrs] ([strName], [strDescription], [intIDLanguage], [intIDProductBase], [bitDisabled]) VALUES (@strNameCS, @strDescriptionCS, @intIDLangCS, @intIDProductBase, 0)
	INSERT INTO [dbo].[ProductBaseLangAttrs] ([strName], [strDescription], [intIDLanguage], [intIDProductBase], [bitDisabled]) VALUES (@strNameEN, @strDescriptionEN, @intIDLangEN, @intIDProductBase, 0)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (4, @intIDNest, GETDATE(), GETDATE(), 0, 0, @strCatalogueNumber, 1)
	INSERT INTO [dbo].[Product] ([intIDISObject], [datAddedOn], [numAmountInStore], [bitHidden], [intIDProductBase], [intIDVATRate], [strMeasurementUnit], [numUnitAmount], [numPieceAmount])
	VALUES (SCOPE_IDENTITY(), GETDATE(), @numAmountInStore, ISNULL(@bitHidden, 0), @intIDProductBase, @intIDVATRate, N'ks', 1, 1)
	SET @intIDProduct = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Price] ([numValue], [numValueWithVat], [intIDCurrency], [intIDProduct], [intIDPriceList], [numMinAmount])
	VALUES (@numValue, @numValueWithVat, @intIDCurrency, @intIDProduct, @intIDPriceList, 0)

	/* its category, and the levels above it as inherited placements */
	INSERT INTO [dbo].[Inlevels] ([intIDLevel], [intIDProduct], [bitInherited], [bitHidden], [bitSaleForbidden]) VALUES (@intIDLevel, @intIDProduct, 0, 0, 0)
	SELECT @intIDLevel = [intIDParentLevel] FROM [dbo].[Level] WHERE [intIDLevel] = @intIDLevel
	WHILE @intIDLevel IS NOT NULL
	BEGIN
		INSERT INTO [dbo].[Inlevels] ([intIDLevel], [intIDProduct], [bitInherited], [bitHidden], [bitSaleForbidden]) VALUES (@intIDLevel, @intIDProduct, 1, 0, 0)
		SELECT @intIDLevel = [intIDParentLevel] FROM [dbo].[Level] WHERE [intIDLevel] = @intIDLevel
	END
GO

CREATE PROCEDURE [dbo].[spInsertCatalogueStartData]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDISObject int
	DECLARE @intIDPriceList int
	DECLARE @intIDCurrency int
	DECLARE @intIDVATRate int
	DECLARE @intIDTools int
	DECLARE @intIDPlants int
	DECLARE @intIDTemplateSet int
	DECLARE @intIDTemplate int

	EXEC [dbo].[spInsertOrderSettings]
	IF EXISTS (SELECT [intIDProduct] FROM [dbo].[Product]) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDCurrency = [intIDCurrency] FROM [dbo].[Currency] WHERE [strCode] = N'CZK'
	SELECT @intIDVATRate = V.[intIDVATRate] FROM [dbo].[VATRate] V INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = V.[intIDISObject] WHERE ISO.[strExternalID] = N'VATRATE_STANDARD'
	SELECT @intIDTools = L.[intIDLevel] FROM [dbo].[Level] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'TOOLS'
	SELECT @intIDPlants = L.[intIDLevel] FROM [dbo].[Level] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'PLANTS'

	/* the default end price list (type 6), the price list of the default profile */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID], [strTextID])
	VALUES (10, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'PRICELIST_DEFAULTEND', 1, N'Výchozí ceník')
	INSERT INTO [dbo].[Pricelist] ([intIDISObject], [intType]) VALUES (SCOPE_IDENTITY(), 6)
	SET @intIDPriceList = SCOPE_IDENTITY()
	UPDATE [dbo].[LAY_Profile] SET [intDefaultPriceList] = @intIDPriceList WHERE [bitIsDefault] = 1

	/* products: net prices, or the price with VAT only (Hrábě) */
	EXEC [dbo].[spInsertProductSeed] @intIDNest, @intIDTools, N'NUZ-01', N'Zahradní nůžky', N'Garden shears', N'Nůžky na živý plot', N'Hedge shears', 1000, NULL, 12, 0, @intIDPriceList, @intIDCurrency, @intIDVATRate
	EXEC [dbo].[spInsertProductSeed] @intIDNest, @intIDTools, N'HRA-01', N'Hrábě', N'Rake', N'Hrábě na listí', N'Leaf rake', NULL, 399, 5, 0, @intIDPriceList, @intIDCurrency, @intIDVATRate
	EXEC [dbo].[spInsertProductSeed] @intIDNest, @intIDPlants, N'LEV-01', N'Levandule', N'Lavender', N'Levandule lékařská v květináči', N'Lavender in a pot', 99, NULL, 40, 0, @intIDPriceList, @intIDCurrency, @intIDVATRate
	EXEC [dbo].[spInsertProductSeed] @intIDNest, @intIDPlants, N'ROZ-01', N'Růže', N'Rose', N'Růže (připravujeme)', N'Rose (coming soon)', 150, NULL, 0, 1, @intIDPriceList, @intIDCurrency, @intIDVATRate

	/* 10 % off the tools (ACTION, type 3) */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (22, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'TOOLS_ACTION', 1)
	INSERT INTO [dbo].[Discount] ([intIDISObject], [intDiscountType], [numValue], [bitIsAbsolute], [intIDLevel]) VALUES (SCOPE_IDENTITY(), 3, 10, 0, @intIDTools)

	/* the pages of the catalogue module: a level's product list (catalogue or price list display) and
	   the product detail, each with the catalogue's layout, left bar and main bar */
	SELECT @intIDTemplateSet = [intIDTemplateSet] FROM [dbo].[LAY_TemplateSet] WHERE [strDirectory] = N'default'
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strKeyword], [strDescription])
	SELECT X.[strName], 0, N'catalogue', X.[strDescription] FROM (
		SELECT N'productlist_catalogue' AS [strName], N'Product list of a level (catalogue)' AS [strDescription]
		UNION ALL SELECT N'productlist_pricelist', N'Product list of a level (price list)'
		UNION ALL SELECT N'productdetailsimple', N'Product detail') X
	WHERE NOT EXISTS (SELECT [intIDPageIdentifier] FROM [dbo].[LAY_PageIdentifier] P WHERE P.[strName] = X.[strName])

	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'cataloguelayout.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'LAYOUT' AND P.[strName] IN (N'productlist_catalogue', N'productlist_pricelist', N'productdetailsimple')
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'catalogueleftbar.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'LEFTBAR' AND P.[strName] IN (N'productlist_catalogue', N'productlist_pricelist', N'productdetailsimple')
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'productlist.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] IN (N'productlist_catalogue', N'productlist_pricelist')
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'productdetail.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] = N'productdetailsimple'
GO

/* =============================================================================================
	Catalogue codebooks (manufacturers, suppliers, property groups, properties and their groups,
	component groups) and the product's relations (coupled products by significance, its
	properties): read, read by external id or by foreign keys, create, update, delete
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_Manufacturer]
	@intIDManufacturer int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDManufacturer],
		T.[intIDISObject],
		T.[strName],
		T.[strLogo],
		T.[strIDLogo],
		T.[strLink],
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
	FROM [dbo].[Manufacturer] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDManufacturer] = @intIDManufacturer
GO

CREATE PROCEDURE [dbo].[sp_read_Manufacturer_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDManufacturer],
		T.[intIDISObject],
		T.[strName],
		T.[strLogo],
		T.[strIDLogo],
		T.[strLink],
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
	FROM [dbo].[Manufacturer] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Manufacturer]
	@intIDISObject int,
	@strName nvarchar(255),
	@strLogo nvarchar(4000),
	@strIDLogo nvarchar(100),
	@strLink nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Manufacturer] ([intIDISObject], [strName], [strLogo], [strIDLogo], [strLink])
	VALUES (@intIDISObject, @strName, @strLogo, @strIDLogo, @strLink)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Manufacturer]
	@intIDManufacturer int,
	@strName nvarchar(255),
	@strLogo nvarchar(4000),
	@strIDLogo nvarchar(100),
	@strLink nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Manufacturer] SET
		[strName] = @strName,
		[strLogo] = @strLogo,
		[strIDLogo] = @strIDLogo,
		[strLink] = @strLink
	WHERE [intIDManufacturer] = @intIDManufacturer
GO

CREATE PROCEDURE [dbo].[sp_delete_Manufacturer]
	@intIDManufacturer int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Manufacturer] WHERE [intIDManufacturer] = @intIDManufacturer
		DELETE FROM [dbo].[Manufacturer] WHERE [intIDManufacturer] = @intIDManufacturer
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Manufacturer] WHERE [intIDManufacturer] = @intIDManufacturer)
GO

CREATE PROCEDURE [dbo].[sp_read_Supplier]
	@intIDSupplier int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSupplier],
		T.[intIDISObject],
		T.[strName],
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
	FROM [dbo].[Supplier] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDSupplier] = @intIDSupplier
GO

CREATE PROCEDURE [dbo].[sp_read_Supplier_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSupplier],
		T.[intIDISObject],
		T.[strName],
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
	FROM [dbo].[Supplier] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Supplier]
	@intIDISObject int,
	@strName nvarchar(255)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Supplier] ([intIDISObject], [strName])
	VALUES (@intIDISObject, @strName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Supplier]
	@intIDSupplier int,
	@strName nvarchar(255)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Supplier] SET
		[strName] = @strName
	WHERE [intIDSupplier] = @intIDSupplier
GO

CREATE PROCEDURE [dbo].[sp_delete_Supplier]
	@intIDSupplier int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Supplier] WHERE [intIDSupplier] = @intIDSupplier
		DELETE FROM [dbo].[Supplier] WHERE [intIDSupplier] = @intIDSupplier
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Supplier] WHERE [intIDSupplier] = @intIDSupplier)
GO

CREATE PROCEDURE [dbo].[sp_read_PropertyGroup]
	@intIDPropertyGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPropertyGroup],
		T.[intIDISObject],
		T.[intIDLanguageDependant],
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
	FROM [dbo].[PropertyGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDPropertyGroup] = @intIDPropertyGroup
GO

CREATE PROCEDURE [dbo].[sp_read_PropertyGroup_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPropertyGroup],
		T.[intIDISObject],
		T.[intIDLanguageDependant],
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
	FROM [dbo].[PropertyGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_PropertyGroup]
	@intIDISObject int,
	@intIDLanguageDependant int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[PropertyGroup] ([intIDISObject], [intIDLanguageDependant])
	VALUES (@intIDISObject, @intIDLanguageDependant)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_PropertyGroup]
	@intIDPropertyGroup int,
	@intIDLanguageDependant int
AS
SET NOCOUNT ON
	UPDATE [dbo].[PropertyGroup] SET
		[intIDLanguageDependant] = @intIDLanguageDependant
	WHERE [intIDPropertyGroup] = @intIDPropertyGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_PropertyGroup]
	@intIDPropertyGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[PropertyGroup] WHERE [intIDPropertyGroup] = @intIDPropertyGroup
		DELETE FROM [dbo].[PropertyGroup] WHERE [intIDPropertyGroup] = @intIDPropertyGroup
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[PropertyGroup] WHERE [intIDPropertyGroup] = @intIDPropertyGroup)
GO

CREATE PROCEDURE [dbo].[sp_read_Property]
	@intIDProperty int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProperty],
		T.[intIDISObject],
		T.[intIDLanguageDependant],
		T.[strUnit],
		T.[bitMustChoose],
		T.[bitAllowOwnTextValue],
		T.[bitWriteToOrder],
		T.[datDateFrom],
		T.[datDateTo],
		T.[numDateStep],
		T.[numNumberFrom],
		T.[numNumberTo],
		T.[numNumberStep],
		T.[datDefaultDate],
		T.[numDefaultNumber],
		T.[intIDDefaultPropertyTextValue],
		T.[bitDefaultBool],
		T.[intType],
		T.[bitParamSearchDisabled],
		T.[intParamSearchControlType],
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
	FROM [dbo].[Property] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDProperty] = @intIDProperty
GO

CREATE PROCEDURE [dbo].[sp_read_Property_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProperty],
		T.[intIDISObject],
		T.[intIDLanguageDependant],
		T.[strUnit],
		T.[bitMustChoose],
		T.[bitAllowOwnTextValue],
		T.[bitWriteToOrder],
		T.[datDateFrom],
		T.[datDateTo],
		T.[numDateStep],
		T.[numNumberFrom],
		T.[numNumberTo],
		T.[numNumberStep],
		T.[datDefaultDate],
		T.[numDefaultNumber],
		T.[intIDDefaultPropertyTextValue],
		T.[bitDefaultBool],
		T.[intType],
		T.[bitParamSearchDisabled],
		T.[intParamSearchControlType],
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
	FROM [dbo].[Property] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Property]
	@intIDISObject int,
	@intIDLanguageDependant int,
	@strUnit nvarchar(50),
	@bitMustChoose bit,
	@bitAllowOwnTextValue bit,
	@bitWriteToOrder bit,
	@datDateFrom datetime,
	@datDateTo datetime,
	@numDateStep float,
	@numNumberFrom float,
	@numNumberTo float,
	@numNumberStep float,
	@datDefaultDate datetime,
	@numDefaultNumber float,
	@intIDDefaultPropertyTextValue int,
	@bitDefaultBool bit,
	@intType smallint,
	@bitParamSearchDisabled bit,
	@intParamSearchControlType smallint
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Property] ([intIDISObject], [intIDLanguageDependant], [strUnit], [bitMustChoose], [bitAllowOwnTextValue], [bitWriteToOrder], [datDateFrom], [datDateTo], [numDateStep], [numNumberFrom], [numNumberTo], [numNumberStep], [datDefaultDate], [numDefaultNumber], [intIDDefaultPropertyTextValue], [bitDefaultBool], [intType], [bitParamSearchDisabled], [intParamSearchControlType])
	VALUES (@intIDISObject, @intIDLanguageDependant, @strUnit, ISNULL(@bitMustChoose, 0), ISNULL(@bitAllowOwnTextValue, 0), ISNULL(@bitWriteToOrder, 0), @datDateFrom, @datDateTo, @numDateStep, @numNumberFrom, @numNumberTo, @numNumberStep, @datDefaultDate, @numDefaultNumber, @intIDDefaultPropertyTextValue, ISNULL(@bitDefaultBool, 0), @intType, ISNULL(@bitParamSearchDisabled, 0), @intParamSearchControlType)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Property]
	@intIDProperty int,
	@intIDLanguageDependant int,
	@strUnit nvarchar(50),
	@bitMustChoose bit,
	@bitAllowOwnTextValue bit,
	@bitWriteToOrder bit,
	@datDateFrom datetime,
	@datDateTo datetime,
	@numDateStep float,
	@numNumberFrom float,
	@numNumberTo float,
	@numNumberStep float,
	@datDefaultDate datetime,
	@numDefaultNumber float,
	@intIDDefaultPropertyTextValue int,
	@bitDefaultBool bit,
	@intType smallint,
	@bitParamSearchDisabled bit,
	@intParamSearchControlType smallint
AS
SET NOCOUNT ON
	UPDATE [dbo].[Property] SET
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[strUnit] = @strUnit,
		[bitMustChoose] = ISNULL(@bitMustChoose, 0),
		[bitAllowOwnTextValue] = ISNULL(@bitAllowOwnTextValue, 0),
		[bitWriteToOrder] = ISNULL(@bitWriteToOrder, 0),
		[datDateFrom] = @datDateFrom,
		[datDateTo] = @datDateTo,
		[numDateStep] = @numDateStep,
		[numNumberFrom] = @numNumberFrom,
		[numNumberTo] = @numNumberTo,
		[numNumberStep] = @numNumberStep,
		[datDefaultDate] = @datDefaultDate,
		[numDefaultNumber] = @numDefaultNumber,
		[intIDDefaultPropertyTextValue] = @intIDDefaultPropertyTextValue,
		[bitDefaultBool] = ISNULL(@bitDefaultBool, 0),
		[intType] = @intType,
		[bitParamSearchDisabled] = ISNULL(@bitParamSearchDisabled, 0),
		[intParamSearchControlType] = @intParamSearchControlType
	WHERE [intIDProperty] = @intIDProperty
GO

CREATE PROCEDURE [dbo].[sp_delete_Property]
	@intIDProperty int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Property] WHERE [intIDProperty] = @intIDProperty
		DELETE FROM [dbo].[Property] WHERE [intIDProperty] = @intIDProperty
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Property] WHERE [intIDProperty] = @intIDProperty)
GO

CREATE PROCEDURE [dbo].[sp_read_PropertyInPropertyGroup]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDPropertyGroup],
		T.[intIDProperty]
	FROM [dbo].[PropertyInPropertyGroup] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_PropertyInPropertyGroup_ByForeignKeys]
	@intIDProperty int,
	@intIDPropertyGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDPropertyGroup],
		T.[intIDProperty]
	FROM [dbo].[PropertyInPropertyGroup] T
	WHERE T.[intIDProperty] = @intIDProperty AND T.[intIDPropertyGroup] = @intIDPropertyGroup
GO

CREATE PROCEDURE [dbo].[sp_create_PropertyInPropertyGroup]
	@intIDPropertyGroup int,
	@intIDProperty int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[PropertyInPropertyGroup] ([intIDPropertyGroup], [intIDProperty])
	VALUES (@intIDPropertyGroup, @intIDProperty)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_PropertyInPropertyGroup]
	@intIDRow int,
	@intIDPropertyGroup int,
	@intIDProperty int
AS
SET NOCOUNT ON
	UPDATE [dbo].[PropertyInPropertyGroup] SET
		[intIDPropertyGroup] = @intIDPropertyGroup,
		[intIDProperty] = @intIDProperty
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_PropertyInPropertyGroup]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[PropertyInPropertyGroup] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_ComponentGroup]
	@intIDComponentGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDComponentGroup],
		T.[intIDISObject],
		T.[strDescription],
		T.[intIDComponentGroupName],
		T.[intIDLanguageDependant],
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
	FROM [dbo].[ComponentGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDComponentGroup] = @intIDComponentGroup
GO

CREATE PROCEDURE [dbo].[sp_read_ComponentGroup_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDComponentGroup],
		T.[intIDISObject],
		T.[strDescription],
		T.[intIDComponentGroupName],
		T.[intIDLanguageDependant],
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
	FROM [dbo].[ComponentGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_ComponentGroup]
	@intIDISObject int,
	@strDescription nvarchar(4000),
	@intIDComponentGroupName int,
	@intIDLanguageDependant int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ComponentGroup] ([intIDISObject], [strDescription], [intIDComponentGroupName], [intIDLanguageDependant])
	VALUES (@intIDISObject, @strDescription, @intIDComponentGroupName, @intIDLanguageDependant)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ComponentGroup]
	@intIDComponentGroup int,
	@strDescription nvarchar(4000),
	@intIDComponentGroupName int,
	@intIDLanguageDependant int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ComponentGroup] SET
		[strDescription] = @strDescription,
		[intIDComponentGroupName] = @intIDComponentGroupName,
		[intIDLanguageDependant] = @intIDLanguageDependant
	WHERE [intIDComponentGroup] = @intIDComponentGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_ComponentGroup]
	@intIDComponentGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[ComponentGroup] WHERE [intIDComponentGroup] = @intIDComponentGroup
		DELETE FROM [dbo].[ComponentGroup] WHERE [intIDComponentGroup] = @intIDComponentGroup
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[ComponentGroup] WHERE [intIDComponentGroup] = @intIDComponentGroup)
GO

CREATE PROCEDURE [dbo].[sp_read_CoupledProduct]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intSignificance],
		T.[intIDProduct],
		T.[intIDCoupledProduct],
		T.[intOrdering]
	FROM [dbo].[CoupledProduct] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_CoupledProduct_ByForeignKeys]
	@intIDCoupledProduct int,
	@intIDProduct int,
	@intSignificance smallint
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intSignificance],
		T.[intIDProduct],
		T.[intIDCoupledProduct],
		T.[intOrdering]
	FROM [dbo].[CoupledProduct] T
	WHERE T.[intIDCoupledProduct] = @intIDCoupledProduct AND T.[intIDProduct] = @intIDProduct AND T.[intSignificance] = @intSignificance
GO

CREATE PROCEDURE [dbo].[sp_create_CoupledProduct]
	@intSignificance smallint,
	@intIDProduct int,
	@intIDCoupledProduct int,
	@intOrdering smallint
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[CoupledProduct] ([intSignificance], [intIDProduct], [intIDCoupledProduct], [intOrdering])
	VALUES (@intSignificance, @intIDProduct, @intIDCoupledProduct, @intOrdering)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_CoupledProduct]
	@intIDRow int,
	@intSignificance smallint,
	@intIDProduct int,
	@intIDCoupledProduct int,
	@intOrdering smallint
AS
SET NOCOUNT ON
	UPDATE [dbo].[CoupledProduct] SET
		[intSignificance] = @intSignificance,
		[intIDProduct] = @intIDProduct,
		[intIDCoupledProduct] = @intIDCoupledProduct,
		[intOrdering] = @intOrdering
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_CoupledProduct]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[CoupledProduct] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_ProductPropertyRefinement]
	@intIDProductPropertyRefinement int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProductPropertyRefinement],
		T.[intIDProperty],
		T.[intIDProduct],
		T.[numIntervalStep],
		T.[numIntervalStepExtraCharge],
		T.[numInitialCharge],
		T.[datDateFrom],
		T.[datDateTo],
		T.[numDateStep],
		T.[numNumberFrom],
		T.[numNumberTo],
		T.[numNumberStep],
		T.[datDefaultDate],
		T.[numDefaultNumber],
		T.[intIDDefaultPropertyTextValue],
		T.[bitDefaultBool],
		T.[bitMustChoose],
		T.[bitSelectable],
		T.[intOrdering]
	FROM [dbo].[ProductPropertyRefinement] T
	WHERE T.[intIDProductPropertyRefinement] = @intIDProductPropertyRefinement
GO

CREATE PROCEDURE [dbo].[sp_read_ProductPropertyRefinement_ByForeignKeys]
	@intIDProperty int,
	@intIDProduct int,
	@bitSelectable bit
AS
SET NOCOUNT ON
	SELECT
		T.[intIDProductPropertyRefinement],
		T.[intIDProperty],
		T.[intIDProduct],
		T.[numIntervalStep],
		T.[numIntervalStepExtraCharge],
		T.[numInitialCharge],
		T.[datDateFrom],
		T.[datDateTo],
		T.[numDateStep],
		T.[numNumberFrom],
		T.[numNumberTo],
		T.[numNumberStep],
		T.[datDefaultDate],
		T.[numDefaultNumber],
		T.[intIDDefaultPropertyTextValue],
		T.[bitDefaultBool],
		T.[bitMustChoose],
		T.[bitSelectable],
		T.[intOrdering]
	FROM [dbo].[ProductPropertyRefinement] T
	WHERE T.[intIDProperty] = @intIDProperty AND T.[intIDProduct] = @intIDProduct AND T.[bitSelectable] = @bitSelectable
GO

CREATE PROCEDURE [dbo].[sp_create_ProductPropertyRefinement]
	@intIDProperty int,
	@intIDProduct int,
	@numIntervalStep float,
	@numIntervalStepExtraCharge float,
	@numInitialCharge float,
	@datDateFrom datetime,
	@datDateTo datetime,
	@numDateStep float,
	@numNumberFrom float,
	@numNumberTo float,
	@numNumberStep float,
	@datDefaultDate datetime,
	@numDefaultNumber float,
	@intIDDefaultPropertyTextValue int,
	@bitDefaultBool bit = NULL,
	@bitMustChoose bit = NULL,
	@bitSelectable bit,
	@intOrdering int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ProductPropertyRefinement] ([intIDProperty], [intIDProduct], [numIntervalStep], [numIntervalStepExtraCharge], [numInitialCharge], [datDateFrom], [datDateTo], [numDateStep], [numNumberFrom], [numNumberTo], [numNumberStep], [datDefaultDate], [numDefaultNumber], [intIDDefaultPropertyTextValue], [bitDefaultBool], [bitMustChoose], [bitSelectable], [intOrdering])
	VALUES (@intIDProperty, @intIDProduct, @numIntervalStep, @numIntervalStepExtraCharge, @numInitialCharge, @datDateFrom, @datDateTo, @numDateStep, @numNumberFrom, @numNumberTo, @numNumberStep, @datDefaultDate, @numDefaultNumber, @intIDDefaultPropertyTextValue, @bitDefaultBool, @bitMustChoose, ISNULL(@bitSelectable, 0), @intOrdering)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ProductPropertyRefinement]
	@intIDProductPropertyRefinement int,
	@intIDProperty int,
	@intIDProduct int,
	@numIntervalStep float,
	@numIntervalStepExtraCharge float,
	@numInitialCharge float,
	@datDateFrom datetime,
	@datDateTo datetime,
	@numDateStep float,
	@numNumberFrom float,
	@numNumberTo float,
	@numNumberStep float,
	@datDefaultDate datetime,
	@numDefaultNumber float,
	@intIDDefaultPropertyTextValue int,
	@bitDefaultBool bit = NULL,
	@bitMustChoose bit = NULL,
	@bitSelectable bit,
	@intOrdering int
AS
SET NOCOUNT ON
	UPDATE [dbo].[ProductPropertyRefinement] SET
		[intIDProperty] = @intIDProperty,
		[intIDProduct] = @intIDProduct,
		[numIntervalStep] = @numIntervalStep,
		[numIntervalStepExtraCharge] = @numIntervalStepExtraCharge,
		[numInitialCharge] = @numInitialCharge,
		[datDateFrom] = @datDateFrom,
		[datDateTo] = @datDateTo,
		[numDateStep] = @numDateStep,
		[numNumberFrom] = @numNumberFrom,
		[numNumberTo] = @numNumberTo,
		[numNumberStep] = @numNumberStep,
		[datDefaultDate] = @datDefaultDate,
		[numDefaultNumber] = @numDefaultNumber,
		[intIDDefaultPropertyTextValue] = @intIDDefaultPropertyTextValue,
		[bitDefaultBool] = @bitDefaultBool,
		[bitMustChoose] = @bitMustChoose,
		[bitSelectable] = ISNULL(@bitSelectable, 0),
		[intOrdering] = @intOrdering
	WHERE [intIDProductPropertyRefinement] = @intIDProductPropertyRefinement
GO

CREATE PROCEDURE [dbo].[sp_delete_ProductPropertyRefinement]
	@intIDProductPropertyRefinement int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ProductPropertyRefinement] WHERE [intIDProductPropertyRefinement] = @intIDProductPropertyRefinement
GO


/* =============================================================================================
	Payment and delivery methods: read, read by external id, create, update, delete
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_PaymentMethod]
	@intIDPaymentMethod int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPaymentMethod],
		T.[intIDISObject],
		T.[bitUsageEnabled],
		T.[numPaymentPrice],
		T.[numPaymentPriceWithVat],
		T.[numPaymentDiscount],
		T.[intIDLanguageDependant],
		T.[intIDCurrency],
		T.[intIDVATRate],
		T.[intAccountType],
		T.[intIDParentPayment],
		T.[numMinPrice],
		T.[numMaxPrice],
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
	FROM [dbo].[PaymentMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDPaymentMethod] = @intIDPaymentMethod
GO

CREATE PROCEDURE [dbo].[sp_read_PaymentMethod_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDPaymentMethod],
		T.[intIDISObject],
		T.[bitUsageEnabled],
		T.[numPaymentPrice],
		T.[numPaymentPriceWithVat],
		T.[numPaymentDiscount],
		T.[intIDLanguageDependant],
		T.[intIDCurrency],
		T.[intIDVATRate],
		T.[intAccountType],
		T.[intIDParentPayment],
		T.[numMinPrice],
		T.[numMaxPrice],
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
	FROM [dbo].[PaymentMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[bitIsDeleted] = 0
GO
CREATE PROCEDURE [dbo].[sp_create_PaymentMethod]
	@intIDISObject int,
	@bitUsageEnabled bit,
	@numPaymentPrice float,
	@numPaymentPriceWithVat float,
	@numPaymentDiscount float,
	@intIDLanguageDependant int,
	@intIDCurrency int,
	@intIDVATRate int,
	@intAccountType smallint,
	@intIDParentPayment int,
	@numMinPrice float,
	@numMaxPrice float
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[PaymentMethod] ([intIDISObject], [bitUsageEnabled], [numPaymentPrice], [numPaymentPriceWithVat], [numPaymentDiscount], [intIDLanguageDependant], [intIDCurrency], [intIDVATRate], [intAccountType], [intIDParentPayment], [numMinPrice], [numMaxPrice])
	VALUES (@intIDISObject, ISNULL(@bitUsageEnabled, 0), @numPaymentPrice, @numPaymentPriceWithVat, @numPaymentDiscount, @intIDLanguageDependant, @intIDCurrency, @intIDVATRate, @intAccountType, @intIDParentPayment, @numMinPrice, @numMaxPrice)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO
CREATE PROCEDURE [dbo].[sp_update_PaymentMethod]
	@intIDPaymentMethod int,
	@bitUsageEnabled bit,
	@numPaymentPrice float,
	@numPaymentPriceWithVat float,
	@numPaymentDiscount float,
	@intIDLanguageDependant int,
	@intIDCurrency int,
	@intIDVATRate int,
	@intAccountType smallint,
	@intIDParentPayment int,
	@numMinPrice float,
	@numMaxPrice float
AS
SET NOCOUNT ON
	UPDATE [dbo].[PaymentMethod] SET
		[bitUsageEnabled] = ISNULL(@bitUsageEnabled, 0),
		[numPaymentPrice] = @numPaymentPrice,
		[numPaymentPriceWithVat] = @numPaymentPriceWithVat,
		[numPaymentDiscount] = @numPaymentDiscount,
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[intIDCurrency] = @intIDCurrency,
		[intIDVATRate] = @intIDVATRate,
		[intAccountType] = @intAccountType,
		[intIDParentPayment] = @intIDParentPayment,
		[numMinPrice] = @numMinPrice,
		[numMaxPrice] = @numMaxPrice
	WHERE [intIDPaymentMethod] = @intIDPaymentMethod
GO

CREATE PROCEDURE [dbo].[sp_delete_PaymentMethod]
	@intIDPaymentMethod int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[PaymentMethod] WHERE [intIDPaymentMethod] = @intIDPaymentMethod
		DELETE FROM [dbo].[PaymentMethod] WHERE [intIDPaymentMethod] = @intIDPaymentMethod
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[PaymentMethod] WHERE [intIDPaymentMethod] = @intIDPaymentMethod)
GO
CREATE PROCEDURE [dbo].[sp_read_DeliveryMethod]
	@intIDDeliveryMethod int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDeliveryMethod],
		T.[intIDISObject],
		T.[bitUsageEnabled],
		T.[bitMustSetPostageAndPackingPrices],
		T.[bitAlwaysUsePostageLumpPrice],
		T.[intPostageIntervalsBy],
		T.[numPackingLumpPrice],
		T.[numPackingLumpPriceWithVAT],
		T.[bitAlwaysUsePackingLumpPrice],
		T.[intPackingIntervalsBy],
		T.[intIDPackingVATRate],
		T.[intIDPostageVATRate],
		T.[intIDLanguageDependant],
		T.[numMaxWeight],
		T.[numMinWeight],
		T.[numMaxPrice],
		T.[numMinPrice],
		T.[intAccountType],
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
	FROM [dbo].[DeliveryMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDDeliveryMethod] = @intIDDeliveryMethod
GO

CREATE PROCEDURE [dbo].[sp_read_DeliveryMethod_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDeliveryMethod],
		T.[intIDISObject],
		T.[bitUsageEnabled],
		T.[bitMustSetPostageAndPackingPrices],
		T.[bitAlwaysUsePostageLumpPrice],
		T.[intPostageIntervalsBy],
		T.[numPackingLumpPrice],
		T.[numPackingLumpPriceWithVAT],
		T.[bitAlwaysUsePackingLumpPrice],
		T.[intPackingIntervalsBy],
		T.[intIDPackingVATRate],
		T.[intIDPostageVATRate],
		T.[intIDLanguageDependant],
		T.[numMaxWeight],
		T.[numMinWeight],
		T.[numMaxPrice],
		T.[numMinPrice],
		T.[intAccountType],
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
	FROM [dbo].[DeliveryMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[bitIsDeleted] = 0
GO
CREATE PROCEDURE [dbo].[sp_create_DeliveryMethod]
	@intIDISObject int,
	@bitUsageEnabled bit,
	@bitMustSetPostageAndPackingPrices bit,
	@bitAlwaysUsePostageLumpPrice bit,
	@intPostageIntervalsBy smallint,
	@numPackingLumpPrice float,
	@numPackingLumpPriceWithVAT float,
	@bitAlwaysUsePackingLumpPrice bit,
	@intPackingIntervalsBy smallint,
	@intIDPackingVATRate int,
	@intIDPostageVATRate int,
	@intIDLanguageDependant int,
	@numMaxWeight float,
	@numMinWeight float,
	@numMaxPrice float,
	@numMinPrice float,
	@intAccountType smallint
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DeliveryMethod] ([intIDISObject], [bitUsageEnabled], [bitMustSetPostageAndPackingPrices], [bitAlwaysUsePostageLumpPrice], [intPostageIntervalsBy], [numPackingLumpPrice], [numPackingLumpPriceWithVAT], [bitAlwaysUsePackingLumpPrice], [intPackingIntervalsBy], [intIDPackingVATRate], [intIDPostageVATRate], [intIDLanguageDependant], [numMaxWeight], [numMinWeight], [numMaxPrice], [numMinPrice], [intAccountType])
	VALUES (@intIDISObject, ISNULL(@bitUsageEnabled, 0), ISNULL(@bitMustSetPostageAndPackingPrices, 0), ISNULL(@bitAlwaysUsePostageLumpPrice, 0), @intPostageIntervalsBy, @numPackingLumpPrice, @numPackingLumpPriceWithVAT, ISNULL(@bitAlwaysUsePackingLumpPrice, 0), @intPackingIntervalsBy, @intIDPackingVATRate, @intIDPostageVATRate, @intIDLanguageDependant, @numMaxWeight, @numMinWeight, @numMaxPrice, @numMinPrice, @intAccountType)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO
CREATE PROCEDURE [dbo].[sp_update_DeliveryMethod]
	@intIDDeliveryMethod int,
	@bitUsageEnabled bit,
	@bitMustSetPostageAndPackingPrices bit,
	@bitAlwaysUsePostageLumpPrice bit,
	@intPostageIntervalsBy smallint,
	@numPackingLumpPrice float,
	@numPackingLumpPriceWithVAT float,
	@bitAlwaysUsePackingLumpPrice bit,
	@intPackingIntervalsBy smallint,
	@intIDPackingVATRate int,
	@intIDPostageVATRate int,
	@intIDLanguageDependant int,
	@numMaxWeight float,
	@numMinWeight float,
	@numMaxPrice float,
	@numMinPrice float,
	@intAccountType smallint
AS
SET NOCOUNT ON
	UPDATE [dbo].[DeliveryMethod] SET
		[bitUsageEnabled] = ISNULL(@bitUsageEnabled, 0),
		[bitMustSetPostageAndPackingPrices] = ISNULL(@bitMustSetPostageAndPackingPrices, 0),
		[bitAlwaysUsePostageLumpPrice] = ISNULL(@bitAlwaysUsePostageLumpPrice, 0),
		[intPostageIntervalsBy] = @intPostageIntervalsBy,
		[numPackingLumpPrice] = @numPackingLumpPrice,
		[numPackingLumpPriceWithVAT] = @numPackingLumpPriceWithVAT,
		[bitAlwaysUsePackingLumpPrice] = ISNULL(@bitAlwaysUsePackingLumpPrice, 0),
		[intPackingIntervalsBy] = @intPackingIntervalsBy,
		[intIDPackingVATRate] = @intIDPackingVATRate,
		[intIDPostageVATRate] = @intIDPostageVATRate,
		[intIDLanguageDependant] = @intIDLanguageDependant,
		[numMaxWeight] = @numMaxWeight,
		[numMinWeight] = @numMinWeight,
		[numMaxPrice] = @numMaxPrice,
		[numMinPrice] = @numMinPrice,
		[intAccountType] = @intAccountType
	WHERE [intIDDeliveryMethod] = @intIDDeliveryMethod
GO

CREATE PROCEDURE [dbo].[sp_delete_DeliveryMethod]
	@intIDDeliveryMethod int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[DeliveryMethod] WHERE [intIDDeliveryMethod] = @intIDDeliveryMethod
		DELETE FROM [dbo].[DeliveryMethod] WHERE [intIDDeliveryMethod] = @intIDDeliveryMethod
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[DeliveryMethod] WHERE [intIDDeliveryMethod] = @intIDDeliveryMethod)
GO

/* the text of a language-dependent object in one language (LanguageAttrs by its language and container) */
CREATE PROCEDURE [dbo].[sp_read_LanguageAttrs_ByForeignKeys]
	@intIDLanguage int,
	@intIDLanguageDependant int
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
	WHERE T.[intIDLanguage] = @intIDLanguage AND T.[intIDLanguageDependant] = @intIDLanguageDependant
GO

/* =============================================================================================
	Catalogue module: read, create, update and delete of orders, addresses, ordered products and
	their base data; order numbers and the order settings they are made by
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_Order]
	@intIDOrder int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrder],
		T.[intIDISObject],
		T.[strDocumentNumber],
		T.[strSubjectInfo],
		T.[datCreatedOn],
		T.[datAcceptedOn],
		T.[datExecutedOn],
		T.[datCancelPossibleTill],
		T.[datExpiresOn],
		T.[intOrderState],
		T.[bitCancelRequested],
		T.[bitCancelDueToMergeRequested],
		T.[bitSequentialExecutionRequested],
		T.[bitExecuteSequentially],
		T.[bitAccounted],
		T.[numExchangeRateUsedForConversion],
		T.[strComment],
		T.[numCustomerPrice],
		T.[numCustomerPriceWithVAT],
		T.[numCustomerPriceAndPostagePacking],
		T.[numCustomerPriceAndPostagePackingWithVAT],
		T.[numCustomerPriceAndPayment],
		T.[numCustomerPriceAndPaymentWithVAT],
		T.[numMerchantPrice],
		T.[numMerchantPriceWithVAT],
		T.[numMerchantPriceAndPostagePacking],
		T.[numMerchantPriceAndPostagePackingWithVAT],
		T.[numMerchantPriceAndPayment],
		T.[numMerchantPriceAndPaymentWithVAT],
		T.[intIDCurrency],
		T.[intIDRootCurrency],
		T.[intIDOrderingAccount],
		T.[intIDAccountPartner],
		T.[intIDMergingOrder],
		T.[intIDDeliveryAddress],
		T.[intIDInvoiceAddress],
		T.[intInnerOrderState],
		T.[bitPreOrder],
		T.[strExtraPay],
		T.[strLanguageCode],
		T.[strIPAddress],
		T.[intIDAuctionTransaction],
		T.[intIDAuctionProvider],
		T.[intIDVisit],
		T.[strDomain],
		T.[strReport],
		T.[numUsedPoints],
		T.[numGainedPoints],
		T.[numVolumeDiscountValue],
		T.[numOtherDiscountsValue],
		T.[numVolumeDiscountValueWithVat],
		T.[numOtherDiscountsValueWithVat],
		T.[bitCreatedByAdmin],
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
	FROM [dbo].[Order] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDOrder] = @intIDOrder
GO

CREATE PROCEDURE [dbo].[sp_read_Order_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrder],
		T.[intIDISObject],
		T.[strDocumentNumber],
		T.[strSubjectInfo],
		T.[datCreatedOn],
		T.[datAcceptedOn],
		T.[datExecutedOn],
		T.[datCancelPossibleTill],
		T.[datExpiresOn],
		T.[intOrderState],
		T.[bitCancelRequested],
		T.[bitCancelDueToMergeRequested],
		T.[bitSequentialExecutionRequested],
		T.[bitExecuteSequentially],
		T.[bitAccounted],
		T.[numExchangeRateUsedForConversion],
		T.[strComment],
		T.[numCustomerPrice],
		T.[numCustomerPriceWithVAT],
		T.[numCustomerPriceAndPostagePacking],
		T.[numCustomerPriceAndPostagePackingWithVAT],
		T.[numCustomerPriceAndPayment],
		T.[numCustomerPriceAndPaymentWithVAT],
		T.[numMerchantPrice],
		T.[numMerchantPriceWithVAT],
		T.[numMerchantPriceAndPostagePacking],
		T.[numMerchantPriceAndPostagePackingWithVAT],
		T.[numMerchantPriceAndPayment],
		T.[numMerchantPriceAndPaymentWithVAT],
		T.[intIDCurrency],
		T.[intIDRootCurrency],
		T.[intIDOrderingAccount],
		T.[intIDAccountPartner],
		T.[intIDMergingOrder],
		T.[intIDDeliveryAddress],
		T.[intIDInvoiceAddress],
		T.[intInnerOrderState],
		T.[bitPreOrder],
		T.[strExtraPay],
		T.[strLanguageCode],
		T.[strIPAddress],
		T.[intIDAuctionTransaction],
		T.[intIDAuctionProvider],
		T.[intIDVisit],
		T.[strDomain],
		T.[strReport],
		T.[numUsedPoints],
		T.[numGainedPoints],
		T.[numVolumeDiscountValue],
		T.[numOtherDiscountsValue],
		T.[numVolumeDiscountValueWithVat],
		T.[numOtherDiscountsValueWithVat],
		T.[bitCreatedByAdmin],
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
	FROM [dbo].[Order] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[sp_create_Order]
	@intIDISObject int,
	@strDocumentNumber nvarchar(4000),
	@strSubjectInfo nvarchar(4000),
	@datCreatedOn datetime,
	@datAcceptedOn datetime,
	@datExecutedOn datetime,
	@datCancelPossibleTill datetime,
	@datExpiresOn datetime,
	@intOrderState smallint,
	@bitCancelRequested bit,
	@bitCancelDueToMergeRequested bit,
	@bitSequentialExecutionRequested bit,
	@bitExecuteSequentially bit,
	@bitAccounted bit,
	@numExchangeRateUsedForConversion float,
	@strComment nvarchar(4000),
	@numCustomerPrice float,
	@numCustomerPriceWithVAT float,
	@numCustomerPriceAndPostagePacking float,
	@numCustomerPriceAndPostagePackingWithVAT float,
	@numCustomerPriceAndPayment float,
	@numCustomerPriceAndPaymentWithVAT float,
	@numMerchantPrice float,
	@numMerchantPriceWithVAT float,
	@numMerchantPriceAndPostagePacking float,
	@numMerchantPriceAndPostagePackingWithVAT float,
	@numMerchantPriceAndPayment float,
	@numMerchantPriceAndPaymentWithVAT float,
	@intIDCurrency int,
	@intIDRootCurrency int,
	@intIDOrderingAccount int,
	@intIDAccountPartner int,
	@intIDMergingOrder int,
	@intIDDeliveryAddress int,
	@intIDInvoiceAddress int,
	@intInnerOrderState int,
	@bitPreOrder bit,
	@strExtraPay nvarchar(4000),
	@strLanguageCode nvarchar(4000),
	@strIPAddress nvarchar(4000),
	@intIDAuctionTransaction int,
	@intIDAuctionProvider int,
	@intIDVisit int,
	@strDomain nvarchar(4000),
	@strReport nvarchar(4000),
	@numUsedPoints float,
	@numGainedPoints float,
	@numVolumeDiscountValue float,
	@numOtherDiscountsValue float,
	@numVolumeDiscountValueWithVat float,
	@numOtherDiscountsValueWithVat float,
	@bitCreatedByAdmin bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Order] ([intIDISObject], [strDocumentNumber], [strSubjectInfo], [datCreatedOn], [datAcceptedOn], [datExecutedOn], [datCancelPossibleTill], [datExpiresOn], [intOrderState], [bitCancelRequested], [bitCancelDueToMergeRequested], [bitSequentialExecutionRequested], [bitExecuteSequentially], [bitAccounted], [numExchangeRateUsedForConversion], [strComment], [numCustomerPrice], [numCustomerPriceWithVAT], [numCustomerPriceAndPostagePacking], [numCustomerPriceAndPostagePackingWithVAT], [numCustomerPriceAndPayment], [numCustomerPriceAndPaymentWithVAT], [numMerchantPrice], [numMerchantPriceWithVAT], [numMerchantPriceAndPostagePacking], [numMerchantPriceAndPostagePackingWithVAT], [numMerchantPriceAndPayment], [numMerchantPriceAndPaymentWithVAT], [intIDCurrency], [intIDRootCurrency], [intIDOrderingAccount], [intIDAccountPartner], [intIDMergingOrder], [intIDDeliveryAddress], [intIDInvoiceAddress], [intInnerOrderState], [bitPreOrder], [strExtraPay], [strLanguageCode], [strIPAddress], [intIDAuctionTransaction], [intIDAuctionProvider], [intIDVisit], [strDomain], [strReport], [numUsedPoints], [numGainedPoints], [numVolumeDiscountValue], [numOtherDiscountsValue], [numVolumeDiscountValueWithVat], [numOtherDiscountsValueWithVat], [bitCreatedByAdmin])
	VALUES (@intIDISObject, @strDocumentNumber, @strSubjectInfo, @datCreatedOn, @datAcceptedOn, @datExecutedOn, @datCancelPossibleTill, @datExpiresOn, @intOrderState, ISNULL(@bitCancelRequested, 0), ISNULL(@bitCancelDueToMergeRequested, 0), ISNULL(@bitSequentialExecutionRequested, 0), ISNULL(@bitExecuteSequentially, 0), ISNULL(@bitAccounted, 0), @numExchangeRateUsedForConversion, @strComment, @numCustomerPrice, @numCustomerPriceWithVAT, @numCustomerPriceAndPostagePacking, @numCustomerPriceAndPostagePackingWithVAT, @numCustomerPriceAndPayment, @numCustomerPriceAndPaymentWithVAT, @numMerchantPrice, @numMerchantPriceWithVAT, @numMerchantPriceAndPostagePacking, @numMerchantPriceAndPostagePackingWithVAT, @numMerchantPriceAndPayment, @numMerchantPriceAndPaymentWithVAT, @intIDCurrency, @intIDRootCurrency, @intIDOrderingAccount, @intIDAccountPartner, @intIDMergingOrder, @intIDDeliveryAddress, @intIDInvoiceAddress, @intInnerOrderState, ISNULL(@bitPreOrder, 0), @strExtraPay, @strLanguageCode, @strIPAddress, @intIDAuctionTransaction, @intIDAuctionProvider, @intIDVisit, @strDomain, @strReport, @numUsedPoints, @numGainedPoints, @numVolumeDiscountValue, @numOtherDiscountsValue, @numVolumeDiscountValueWithVat, @numOtherDiscountsValueWithVat, ISNULL(@bitCreatedByAdmin, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Order]
	@intIDOrder int,
	@strDocumentNumber nvarchar(4000),
	@strSubjectInfo nvarchar(4000),
	@datCreatedOn datetime,
	@datAcceptedOn datetime,
	@datExecutedOn datetime,
	@datCancelPossibleTill datetime,
	@datExpiresOn datetime,
	@intOrderState smallint,
	@bitCancelRequested bit,
	@bitCancelDueToMergeRequested bit,
	@bitSequentialExecutionRequested bit,
	@bitExecuteSequentially bit,
	@bitAccounted bit,
	@numExchangeRateUsedForConversion float,
	@strComment nvarchar(4000),
	@numCustomerPrice float,
	@numCustomerPriceWithVAT float,
	@numCustomerPriceAndPostagePacking float,
	@numCustomerPriceAndPostagePackingWithVAT float,
	@numCustomerPriceAndPayment float,
	@numCustomerPriceAndPaymentWithVAT float,
	@numMerchantPrice float,
	@numMerchantPriceWithVAT float,
	@numMerchantPriceAndPostagePacking float,
	@numMerchantPriceAndPostagePackingWithVAT float,
	@numMerchantPriceAndPayment float,
	@numMerchantPriceAndPaymentWithVAT float,
	@intIDCurrency int,
	@intIDRootCurrency int,
	@intIDOrderingAccount int,
	@intIDAccountPartner int,
	@intIDMergingOrder int,
	@intIDDeliveryAddress int,
	@intIDInvoiceAddress int,
	@intInnerOrderState int,
	@bitPreOrder bit,
	@strExtraPay nvarchar(4000),
	@strLanguageCode nvarchar(4000),
	@strIPAddress nvarchar(4000),
	@intIDAuctionTransaction int,
	@intIDAuctionProvider int,
	@intIDVisit int,
	@strDomain nvarchar(4000),
	@strReport nvarchar(4000),
	@numUsedPoints float,
	@numGainedPoints float,
	@numVolumeDiscountValue float,
	@numOtherDiscountsValue float,
	@numVolumeDiscountValueWithVat float,
	@numOtherDiscountsValueWithVat float,
	@bitCreatedByAdmin bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Order] SET
		[strDocumentNumber] = @strDocumentNumber,
		[strSubjectInfo] = @strSubjectInfo,
		[datCreatedOn] = @datCreatedOn,
		[datAcceptedOn] = @datAcceptedOn,
		[datExecutedOn] = @datExecutedOn,
		[datCancelPossibleTill] = @datCancelPossibleTill,
		[datExpiresOn] = @datExpiresOn,
		[intOrderState] = @intOrderState,
		[bitCancelRequested] = ISNULL(@bitCancelRequested, 0),
		[bitCancelDueToMergeRequested] = ISNULL(@bitCancelDueToMergeRequested, 0),
		[bitSequentialExecutionRequested] = ISNULL(@bitSequentialExecutionRequested, 0),
		[bitExecuteSequentially] = ISNULL(@bitExecuteSequentially, 0),
		[bitAccounted] = ISNULL(@bitAccounted, 0),
		[numExchangeRateUsedForConversion] = @numExchangeRateUsedForConversion,
		[strComment] = @strComment,
		[numCustomerPrice] = @numCustomerPrice,
		[numCustomerPriceWithVAT] = @numCustomerPriceWithVAT,
		[numCustomerPriceAndPostagePacking] = @numCustomerPriceAndPostagePacking,
		[numCustomerPriceAndPostagePackingWithVAT] = @numCustomerPriceAndPostagePackingWithVAT,
		[numCustomerPriceAndPayment] = @numCustomerPriceAndPayment,
		[numCustomerPriceAndPaymentWithVAT] = @numCustomerPriceAndPaymentWithVAT,
		[numMerchantPrice] = @numMerchantPrice,
		[numMerchantPriceWithVAT] = @numMerchantPriceWithVAT,
		[numMerchantPriceAndPostagePacking] = @numMerchantPriceAndPostagePacking,
		[numMerchantPriceAndPostagePackingWithVAT] = @numMerchantPriceAndPostagePackingWithVAT,
		[numMerchantPriceAndPayment] = @numMerchantPriceAndPayment,
		[numMerchantPriceAndPaymentWithVAT] = @numMerchantPriceAndPaymentWithVAT,
		[intIDCurrency] = @intIDCurrency,
		[intIDRootCurrency] = @intIDRootCurrency,
		[intIDOrderingAccount] = @intIDOrderingAccount,
		[intIDAccountPartner] = @intIDAccountPartner,
		[intIDMergingOrder] = @intIDMergingOrder,
		[intIDDeliveryAddress] = @intIDDeliveryAddress,
		[intIDInvoiceAddress] = @intIDInvoiceAddress,
		[intInnerOrderState] = @intInnerOrderState,
		[bitPreOrder] = ISNULL(@bitPreOrder, 0),
		[strExtraPay] = @strExtraPay,
		[strLanguageCode] = @strLanguageCode,
		[strIPAddress] = @strIPAddress,
		[intIDAuctionTransaction] = @intIDAuctionTransaction,
		[intIDAuctionProvider] = @intIDAuctionProvider,
		[intIDVisit] = @intIDVisit,
		[strDomain] = @strDomain,
		[strReport] = @strReport,
		[numUsedPoints] = @numUsedPoints,
		[numGainedPoints] = @numGainedPoints,
		[numVolumeDiscountValue] = @numVolumeDiscountValue,
		[numOtherDiscountsValue] = @numOtherDiscountsValue,
		[numVolumeDiscountValueWithVat] = @numVolumeDiscountValueWithVat,
		[numOtherDiscountsValueWithVat] = @numOtherDiscountsValueWithVat,
		[bitCreatedByAdmin] = ISNULL(@bitCreatedByAdmin, 0)
	WHERE [intIDOrder] = @intIDOrder
GO

CREATE PROCEDURE [dbo].[sp_delete_Order]
	@intIDOrder int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Order] WHERE [intIDOrder] = @intIDOrder
		DELETE FROM [dbo].[Order] WHERE [intIDOrder] = @intIDOrder
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Order] WHERE [intIDOrder] = @intIDOrder)
GO

CREATE PROCEDURE [dbo].[sp_read_Address]
	@intIDAddress int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAddress],
		T.[intIDISObject],
		T.[strFirstName],
		T.[strSurname],
		T.[strPreAcademic],
		T.[strPostAcademic],
		T.[strStreet],
		T.[strStreetNo],
		T.[strStreetNo2],
		T.[strCity],
		T.[strZipCode],
		T.[strState],
		T.[strEmail],
		T.[strFax],
		T.[strPhone],
		T.[strCellPhone],
		T.[intIDCountry],
		T.[strFirmName],
		T.[strCompanyID],
		T.[strTaxID],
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
	FROM [dbo].[Address] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDAddress] = @intIDAddress
GO

CREATE PROCEDURE [dbo].[sp_create_Address]
	@intIDISObject int,
	@strFirstName nvarchar(4000),
	@strSurname nvarchar(4000),
	@strPreAcademic nvarchar(4000),
	@strPostAcademic nvarchar(4000),
	@strStreet nvarchar(4000),
	@strStreetNo nvarchar(4000),
	@strStreetNo2 nvarchar(4000),
	@strCity nvarchar(4000),
	@strZipCode nvarchar(4000),
	@strState nvarchar(4000),
	@strEmail nvarchar(4000),
	@strFax nvarchar(4000),
	@strPhone nvarchar(4000),
	@strCellPhone nvarchar(4000),
	@intIDCountry int,
	@strFirmName nvarchar(4000),
	@strCompanyID nvarchar(4000),
	@strTaxID nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Address] ([intIDISObject], [strFirstName], [strSurname], [strPreAcademic], [strPostAcademic], [strStreet], [strStreetNo], [strStreetNo2], [strCity], [strZipCode], [strState], [strEmail], [strFax], [strPhone], [strCellPhone], [intIDCountry], [strFirmName], [strCompanyID], [strTaxID])
	VALUES (@intIDISObject, @strFirstName, @strSurname, @strPreAcademic, @strPostAcademic, @strStreet, @strStreetNo, @strStreetNo2, @strCity, @strZipCode, @strState, @strEmail, @strFax, @strPhone, @strCellPhone, @intIDCountry, @strFirmName, @strCompanyID, @strTaxID)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Address]
	@intIDAddress int,
	@strFirstName nvarchar(4000),
	@strSurname nvarchar(4000),
	@strPreAcademic nvarchar(4000),
	@strPostAcademic nvarchar(4000),
	@strStreet nvarchar(4000),
	@strStreetNo nvarchar(4000),
	@strStreetNo2 nvarchar(4000),
	@strCity nvarchar(4000),
	@strZipCode nvarchar(4000),
	@strState nvarchar(4000),
	@strEmail nvarchar(4000),
	@strFax nvarchar(4000),
	@strPhone nvarchar(4000),
	@strCellPhone nvarchar(4000),
	@intIDCountry int,
	@strFirmName nvarchar(4000),
	@strCompanyID nvarchar(4000),
	@strTaxID nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[Address] SET
		[strFirstName] = @strFirstName,
		[strSurname] = @strSurname,
		[strPreAcademic] = @strPreAcademic,
		[strPostAcademic] = @strPostAcademic,
		[strStreet] = @strStreet,
		[strStreetNo] = @strStreetNo,
		[strStreetNo2] = @strStreetNo2,
		[strCity] = @strCity,
		[strZipCode] = @strZipCode,
		[strState] = @strState,
		[strEmail] = @strEmail,
		[strFax] = @strFax,
		[strPhone] = @strPhone,
		[strCellPhone] = @strCellPhone,
		[intIDCountry] = @intIDCountry,
		[strFirmName] = @strFirmName,
		[strCompanyID] = @strCompanyID,
		[strTaxID] = @strTaxID
	WHERE [intIDAddress] = @intIDAddress
GO

CREATE PROCEDURE [dbo].[sp_delete_Address]
	@intIDAddress int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Address] WHERE [intIDAddress] = @intIDAddress
		DELETE FROM [dbo].[Address] WHERE [intIDAddress] = @intIDAddress
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Address] WHERE [intIDAddress] = @intIDAddress)
GO

CREATE PROCEDURE [dbo].[sp_read_OrderedProductBase]
	@intIDOrderedProductBase int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrderedProductBase],
		T.[numVATRate],
		T.[numCataloguePrice],
		T.[numCataloguePriceWithVAT],
		T.[numPieces],
		T.[numPiecePrice],
		T.[numPiecePriceWithVAT],
		T.[numAllPiecesPrice],
		T.[numAllPiecesPriceWithVAT],
		T.[intIDVATRate],
		T.[intIDStoreroom],
		T.[strCatalogueNumber],
		T.[strProductNameForMerch],
		T.[strProductNameForCust],
		T.[strIDES],
		T.[strMeasurementUnit],
		T.[strExtraPay],
		T.[strEAN],
		T.[strProductNo],
		T.[strUserField1],
		T.[strUserField2],
		T.[strUserField3]
	FROM [dbo].[OrderedProductBase] T
	WHERE T.[intIDOrderedProductBase] = @intIDOrderedProductBase
GO

CREATE PROCEDURE [dbo].[sp_create_OrderedProductBase]
	@numVATRate float,
	@numCataloguePrice float,
	@numCataloguePriceWithVAT float,
	@numPieces float,
	@numPiecePrice float,
	@numPiecePriceWithVAT float,
	@numAllPiecesPrice float,
	@numAllPiecesPriceWithVAT float,
	@intIDVATRate int,
	@intIDStoreroom int,
	@strCatalogueNumber nvarchar(4000),
	@strProductNameForMerch nvarchar(4000),
	@strProductNameForCust nvarchar(4000),
	@strIDES nvarchar(4000),
	@strMeasurementUnit nvarchar(4000),
	@strExtraPay nvarchar(4000),
	@strEAN nvarchar(4000),
	@strProductNo nvarchar(4000),
	@strUserField1 nvarchar(4000),
	@strUserField2 nvarchar(4000),
	@strUserField3 nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[OrderedProductBase] ([numVATRate], [numCataloguePrice], [numCataloguePriceWithVAT], [numPieces], [numPiecePrice], [numPiecePriceWithVAT], [numAllPiecesPrice], [numAllPiecesPriceWithVAT], [intIDVATRate], [intIDStoreroom], [strCatalogueNumber], [strProductNameForMerch], [strProductNameForCust], [strIDES], [strMeasurementUnit], [strExtraPay], [strEAN], [strProductNo], [strUserField1], [strUserField2], [strUserField3])
	VALUES (@numVATRate, @numCataloguePrice, @numCataloguePriceWithVAT, @numPieces, @numPiecePrice, @numPiecePriceWithVAT, @numAllPiecesPrice, @numAllPiecesPriceWithVAT, @intIDVATRate, @intIDStoreroom, @strCatalogueNumber, @strProductNameForMerch, @strProductNameForCust, @strIDES, @strMeasurementUnit, @strExtraPay, @strEAN, @strProductNo, @strUserField1, @strUserField2, @strUserField3)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderedProductBase]
	@intIDOrderedProductBase int,
	@numVATRate float,
	@numCataloguePrice float,
	@numCataloguePriceWithVAT float,
	@numPieces float,
	@numPiecePrice float,
	@numPiecePriceWithVAT float,
	@numAllPiecesPrice float,
	@numAllPiecesPriceWithVAT float,
	@intIDVATRate int,
	@intIDStoreroom int,
	@strCatalogueNumber nvarchar(4000),
	@strProductNameForMerch nvarchar(4000),
	@strProductNameForCust nvarchar(4000),
	@strIDES nvarchar(4000),
	@strMeasurementUnit nvarchar(4000),
	@strExtraPay nvarchar(4000),
	@strEAN nvarchar(4000),
	@strProductNo nvarchar(4000),
	@strUserField1 nvarchar(4000),
	@strUserField2 nvarchar(4000),
	@strUserField3 nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[OrderedProductBase] SET
		[numVATRate] = @numVATRate,
		[numCataloguePrice] = @numCataloguePrice,
		[numCataloguePriceWithVAT] = @numCataloguePriceWithVAT,
		[numPieces] = @numPieces,
		[numPiecePrice] = @numPiecePrice,
		[numPiecePriceWithVAT] = @numPiecePriceWithVAT,
		[numAllPiecesPrice] = @numAllPiecesPrice,
		[numAllPiecesPriceWithVAT] = @numAllPiecesPriceWithVAT,
		[intIDVATRate] = @intIDVATRate,
		[intIDStoreroom] = @intIDStoreroom,
		[strCatalogueNumber] = @strCatalogueNumber,
		[strProductNameForMerch] = @strProductNameForMerch,
		[strProductNameForCust] = @strProductNameForCust,
		[strIDES] = @strIDES,
		[strMeasurementUnit] = @strMeasurementUnit,
		[strExtraPay] = @strExtraPay,
		[strEAN] = @strEAN,
		[strProductNo] = @strProductNo,
		[strUserField1] = @strUserField1,
		[strUserField2] = @strUserField2,
		[strUserField3] = @strUserField3
	WHERE [intIDOrderedProductBase] = @intIDOrderedProductBase
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderedProductBase]
	@intIDOrderedProductBase int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[OrderedProductBase] WHERE [intIDOrderedProductBase] = @intIDOrderedProductBase
GO

CREATE PROCEDURE [dbo].[sp_read_OrderedProduct]
	@intIDOrderedProduct int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrderedProduct],
		T.[intIDISObject],
		T.[bitCancelled],
		T.[bitWasInOriginalOrder],
		T.[intIDOrder],
		T.[intIDProduct],
		T.[intIDOrderedProductBase],
		T.[numPieces],
		T.[numPiecePrice],
		T.[numPiecePriceWithVAT],
		T.[numAllPiecesPrice],
		T.[numAllPiecesPriceWithVAT],
		T.[bitBuyedForPoints],
		T.[numPriceInPoints],
		T.[numOtherDiscountsValue],
		T.[numOtherDiscountsValueWithVat],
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
	FROM [dbo].[OrderedProduct] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDOrderedProduct] = @intIDOrderedProduct
GO

CREATE PROCEDURE [dbo].[sp_create_OrderedProduct]
	@intIDISObject int,
	@bitCancelled bit,
	@bitWasInOriginalOrder bit,
	@intIDOrder int,
	@intIDProduct int,
	@intIDOrderedProductBase int,
	@numPieces float,
	@numPiecePrice float,
	@numPiecePriceWithVAT float,
	@numAllPiecesPrice float,
	@numAllPiecesPriceWithVAT float,
	@bitBuyedForPoints bit,
	@numPriceInPoints float,
	@numOtherDiscountsValue float,
	@numOtherDiscountsValueWithVat float
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[OrderedProduct] ([intIDISObject], [bitCancelled], [bitWasInOriginalOrder], [intIDOrder], [intIDProduct], [intIDOrderedProductBase], [numPieces], [numPiecePrice], [numPiecePriceWithVAT], [numAllPiecesPrice], [numAllPiecesPriceWithVAT], [bitBuyedForPoints], [numPriceInPoints], [numOtherDiscountsValue], [numOtherDiscountsValueWithVat])
	VALUES (@intIDISObject, ISNULL(@bitCancelled, 0), ISNULL(@bitWasInOriginalOrder, 0), @intIDOrder, @intIDProduct, @intIDOrderedProductBase, @numPieces, @numPiecePrice, @numPiecePriceWithVAT, @numAllPiecesPrice, @numAllPiecesPriceWithVAT, ISNULL(@bitBuyedForPoints, 0), @numPriceInPoints, @numOtherDiscountsValue, @numOtherDiscountsValueWithVat)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderedProduct]
	@intIDOrderedProduct int,
	@bitCancelled bit,
	@bitWasInOriginalOrder bit,
	@intIDOrder int,
	@intIDProduct int,
	@intIDOrderedProductBase int,
	@numPieces float,
	@numPiecePrice float,
	@numPiecePriceWithVAT float,
	@numAllPiecesPrice float,
	@numAllPiecesPriceWithVAT float,
	@bitBuyedForPoints bit,
	@numPriceInPoints float,
	@numOtherDiscountsValue float,
	@numOtherDiscountsValueWithVat float
AS
SET NOCOUNT ON
	UPDATE [dbo].[OrderedProduct] SET
		[bitCancelled] = ISNULL(@bitCancelled, 0),
		[bitWasInOriginalOrder] = ISNULL(@bitWasInOriginalOrder, 0),
		[intIDOrder] = @intIDOrder,
		[intIDProduct] = @intIDProduct,
		[intIDOrderedProductBase] = @intIDOrderedProductBase,
		[numPieces] = @numPieces,
		[numPiecePrice] = @numPiecePrice,
		[numPiecePriceWithVAT] = @numPiecePriceWithVAT,
		[numAllPiecesPrice] = @numAllPiecesPrice,
		[numAllPiecesPriceWithVAT] = @numAllPiecesPriceWithVAT,
		[bitBuyedForPoints] = ISNULL(@bitBuyedForPoints, 0),
		[numPriceInPoints] = @numPriceInPoints,
		[numOtherDiscountsValue] = @numOtherDiscountsValue,
		[numOtherDiscountsValueWithVat] = @numOtherDiscountsValueWithVat
	WHERE [intIDOrderedProduct] = @intIDOrderedProduct
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderedProduct]
	@intIDOrderedProduct int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[OrderedProduct] WHERE [intIDOrderedProduct] = @intIDOrderedProduct
		DELETE FROM [dbo].[OrderedProduct] WHERE [intIDOrderedProduct] = @intIDOrderedProduct
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[OrderedProduct] WHERE [intIDOrderedProduct] = @intIDOrderedProduct)
GO

CREATE PROCEDURE [dbo].[sp_read_DecidedProductProperty]
	@intIDDecidedProductProperty int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDDecidedProductProperty],
		T.[intIDISObject],
		T.[datChosenDateValue],
		T.[numChosenFloatValue],
		T.[bitChosenBoolValue],
		T.[numCharge],
		T.[numChargeWithVat],
		T.[intIDOrderedProductBase],
		T.[intIDProperty],
		T.[intType],
		T.[strChosenStringValueForMerch],
		T.[strChosenStringValueForCust],
		T.[strPropertyNameForMerch],
		T.[strPropertyNameForCust],
		T.[intIDChosenTextValue],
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
	FROM [dbo].[DecidedProductProperty] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDDecidedProductProperty] = @intIDDecidedProductProperty
GO

CREATE PROCEDURE [dbo].[sp_create_DecidedProductProperty]
	@intIDISObject int,
	@datChosenDateValue datetime,
	@numChosenFloatValue float,
	@bitChosenBoolValue bit,
	@numCharge float,
	@numChargeWithVat float,
	@intIDOrderedProductBase int,
	@intIDProperty int,
	@intType smallint,
	@strChosenStringValueForMerch nvarchar(4000),
	@strChosenStringValueForCust nvarchar(4000),
	@strPropertyNameForMerch nvarchar(4000),
	@strPropertyNameForCust nvarchar(4000),
	@intIDChosenTextValue int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DecidedProductProperty] ([intIDISObject], [datChosenDateValue], [numChosenFloatValue], [bitChosenBoolValue], [numCharge], [numChargeWithVat], [intIDOrderedProductBase], [intIDProperty], [intType], [strChosenStringValueForMerch], [strChosenStringValueForCust], [strPropertyNameForMerch], [strPropertyNameForCust], [intIDChosenTextValue])
	VALUES (@intIDISObject, @datChosenDateValue, @numChosenFloatValue, ISNULL(@bitChosenBoolValue, 0), @numCharge, @numChargeWithVat, @intIDOrderedProductBase, @intIDProperty, @intType, @strChosenStringValueForMerch, @strChosenStringValueForCust, @strPropertyNameForMerch, @strPropertyNameForCust, @intIDChosenTextValue)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_DecidedProductProperty]
	@intIDDecidedProductProperty int,
	@datChosenDateValue datetime,
	@numChosenFloatValue float,
	@bitChosenBoolValue bit,
	@numCharge float,
	@numChargeWithVat float,
	@intIDOrderedProductBase int,
	@intIDProperty int,
	@intType smallint,
	@strChosenStringValueForMerch nvarchar(4000),
	@strChosenStringValueForCust nvarchar(4000),
	@strPropertyNameForMerch nvarchar(4000),
	@strPropertyNameForCust nvarchar(4000),
	@intIDChosenTextValue int
AS
SET NOCOUNT ON
	UPDATE [dbo].[DecidedProductProperty] SET
		[datChosenDateValue] = @datChosenDateValue,
		[numChosenFloatValue] = @numChosenFloatValue,
		[bitChosenBoolValue] = ISNULL(@bitChosenBoolValue, 0),
		[numCharge] = @numCharge,
		[numChargeWithVat] = @numChargeWithVat,
		[intIDOrderedProductBase] = @intIDOrderedProductBase,
		[intIDProperty] = @intIDProperty,
		[intType] = @intType,
		[strChosenStringValueForMerch] = @strChosenStringValueForMerch,
		[strChosenStringValueForCust] = @strChosenStringValueForCust,
		[strPropertyNameForMerch] = @strPropertyNameForMerch,
		[strPropertyNameForCust] = @strPropertyNameForCust,
		[intIDChosenTextValue] = @intIDChosenTextValue
	WHERE [intIDDecidedProductProperty] = @intIDDecidedProductProperty
GO

CREATE PROCEDURE [dbo].[sp_delete_DecidedProductProperty]
	@intIDDecidedProductProperty int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[DecidedProductProperty] WHERE [intIDDecidedProductProperty] = @intIDDecidedProductProperty
		DELETE FROM [dbo].[DecidedProductProperty] WHERE [intIDDecidedProductProperty] = @intIDDecidedProductProperty
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[DecidedProductProperty] WHERE [intIDDecidedProductProperty] = @intIDDecidedProductProperty)
GO

CREATE PROCEDURE [dbo].[sp_read_ComponentOfOrderedProduct]
	@intIDComponentOfOrderedProduct int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDComponentOfOrderedProduct],
		T.[strComponentGroupNameForMerch],
		T.[strComponentGroupNameForCust],
		T.[intIDComponentOfProduct],
		T.[intIDProduct],
		T.[intIDOrderedProductBase],
		T.[intIDOrderedProduct],
		T.[intIDComponentGroup],
		T.[strGuid]
	FROM [dbo].[ComponentOfOrderedProduct] T
	WHERE T.[intIDComponentOfOrderedProduct] = @intIDComponentOfOrderedProduct
GO

CREATE PROCEDURE [dbo].[sp_create_ComponentOfOrderedProduct]
	@strComponentGroupNameForMerch nvarchar(4000),
	@strComponentGroupNameForCust nvarchar(4000),
	@intIDComponentOfProduct int,
	@intIDProduct int,
	@intIDOrderedProductBase int,
	@intIDOrderedProduct int,
	@intIDComponentGroup int,
	@strGuid nvarchar(100)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[ComponentOfOrderedProduct] ([strComponentGroupNameForMerch], [strComponentGroupNameForCust], [intIDComponentOfProduct], [intIDProduct], [intIDOrderedProductBase], [intIDOrderedProduct], [intIDComponentGroup], [strGuid])
	VALUES (@strComponentGroupNameForMerch, @strComponentGroupNameForCust, @intIDComponentOfProduct, @intIDProduct, @intIDOrderedProductBase, @intIDOrderedProduct, @intIDComponentGroup, @strGuid)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_ComponentOfOrderedProduct]
	@intIDComponentOfOrderedProduct int,
	@strComponentGroupNameForMerch nvarchar(4000),
	@strComponentGroupNameForCust nvarchar(4000),
	@intIDComponentOfProduct int,
	@intIDProduct int,
	@intIDOrderedProductBase int,
	@intIDOrderedProduct int,
	@intIDComponentGroup int,
	@strGuid nvarchar(100)
AS
SET NOCOUNT ON
	UPDATE [dbo].[ComponentOfOrderedProduct] SET
		[strComponentGroupNameForMerch] = @strComponentGroupNameForMerch,
		[strComponentGroupNameForCust] = @strComponentGroupNameForCust,
		[intIDComponentOfProduct] = @intIDComponentOfProduct,
		[intIDProduct] = @intIDProduct,
		[intIDOrderedProductBase] = @intIDOrderedProductBase,
		[intIDOrderedProduct] = @intIDOrderedProduct,
		[intIDComponentGroup] = @intIDComponentGroup,
		[strGuid] = @strGuid
	WHERE [intIDComponentOfOrderedProduct] = @intIDComponentOfOrderedProduct
GO

CREATE PROCEDURE [dbo].[sp_delete_ComponentOfOrderedProduct]
	@intIDComponentOfOrderedProduct int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[ComponentOfOrderedProduct] WHERE [intIDComponentOfOrderedProduct] = @intIDComponentOfOrderedProduct
GO

/* the last counter of the order numbers of a number type (OrderNumberType: 0 all orders, 1 since the
   reset date, 2 those of the account) before the new order (Order.GetDocumentNumber) */
CREATE PROCEDURE [dbo].[spGetLastOrderCounter]
	@OrderType int,
	@LastDate datetime,
	@AccountID int,
	@newOrder int
AS
SET NOCOUNT ON
	SELECT ISNULL(MAX(O.[intDocumentCounter]), 0) FROM [dbo].[Order] O
	WHERE O.[intIDOrder] <> @newOrder AND O.[intDocumentCounter] IS NOT NULL
		AND (@OrderType <> 1 OR O.[datCreatedOn] >= @LastDate)
		AND (@OrderType <> 2 OR O.[intIDOrderingAccount] = @AccountID)
GO

/* the number of a new order and its counter (Order.SaveAttrs) */
CREATE PROCEDURE [dbo].[spUpdateDocumentNumber]
	@DocNum nvarchar(4000),
	@Counter int,
	@idorder int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Order] SET [strDocumentNumber] = @DocNum, [intDocumentCounter] = @Counter WHERE [intIDOrder] = @idorder
GO

/* the order settings the order numbers are made by (BusinessCore.ReadOrdernumberClass): GENERAL,
   DOCUMENTNUMBERMASK empty - one counter over all orders */
CREATE PROCEDURE [dbo].[spInsertOrderSettings]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDSection int
	IF EXISTS (SELECT [intIDGlobalSettSection] FROM [dbo].[GlobalSettSection] WHERE [strSectionCode] = N'ORDERSETTINGS') RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'ORDERSETTINGS', 1)
	INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'ORDERSETTINGS')
	SET @intIDSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Order numbers', N'GENERAL')
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	VALUES (SCOPE_IDENTITY(), N'DOCUMENTNUMBERMASK', N'', N'System.String', N'')
GO

/* ---------------------------------------------------------------------------------------------
	Customers (Designer's Accounts module, 002): subject, firm, account group, account in a group,
	optional field of a subject, discount of a rights holder
--------------------------------------------------------------------------------------------- */
CREATE PROCEDURE [dbo].[sp_read_Subject]
	@intIDSubject int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDSubject],
		T.[intIDISObject],
		T.[intIDContactAddress],
		T.[intIDDeliveryAddress],
		T.[intIDInvoiceAddress],
		T.[intIDFirm],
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
	FROM [dbo].[Subject] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDSubject] = @intIDSubject
GO

CREATE PROCEDURE [dbo].[sp_create_Subject]
	@intIDISObject int,
	@intIDContactAddress int,
	@intIDDeliveryAddress int,
	@intIDInvoiceAddress int,
	@intIDFirm int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Subject] ([intIDISObject], [intIDContactAddress], [intIDDeliveryAddress], [intIDInvoiceAddress], [intIDFirm])
	VALUES (@intIDISObject, @intIDContactAddress, @intIDDeliveryAddress, @intIDInvoiceAddress, @intIDFirm)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Subject]
	@intIDSubject int,
	@intIDContactAddress int,
	@intIDDeliveryAddress int,
	@intIDInvoiceAddress int,
	@intIDFirm int
AS
SET NOCOUNT ON
	UPDATE [dbo].[Subject] SET
		[intIDContactAddress] = @intIDContactAddress,
		[intIDDeliveryAddress] = @intIDDeliveryAddress,
		[intIDInvoiceAddress] = @intIDInvoiceAddress,
		[intIDFirm] = @intIDFirm
	WHERE [intIDSubject] = @intIDSubject
GO

CREATE PROCEDURE [dbo].[sp_delete_Subject]
	@intIDSubject int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Subject] WHERE [intIDSubject] = @intIDSubject
		DELETE FROM [dbo].[Subject] WHERE [intIDSubject] = @intIDSubject
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Subject] WHERE [intIDSubject] = @intIDSubject)
GO

CREATE PROCEDURE [dbo].[sp_read_Firm]
	@intIDFirm int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDFirm],
		T.[intIDISObject],
		T.[strCompanyName],
		T.[strCompanyID],
		T.[strTaxID],
		T.[intIDFirmAddress],
		T.[bitTaxPayer],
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
	FROM [dbo].[Firm] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDFirm] = @intIDFirm
GO

CREATE PROCEDURE [dbo].[sp_create_Firm]
	@intIDISObject int,
	@strCompanyName nvarchar(4000),
	@strCompanyID nvarchar(4000),
	@strTaxID nvarchar(4000),
	@intIDFirmAddress int,
	@bitTaxPayer bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Firm] ([intIDISObject], [strCompanyName], [strCompanyID], [strTaxID], [intIDFirmAddress], [bitTaxPayer])
	VALUES (@intIDISObject, @strCompanyName, @strCompanyID, @strTaxID, @intIDFirmAddress, ISNULL(@bitTaxPayer, 1))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Firm]
	@intIDFirm int,
	@strCompanyName nvarchar(4000),
	@strCompanyID nvarchar(4000),
	@strTaxID nvarchar(4000),
	@intIDFirmAddress int,
	@bitTaxPayer bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Firm] SET
		[strCompanyName] = @strCompanyName,
		[strCompanyID] = @strCompanyID,
		[strTaxID] = @strTaxID,
		[intIDFirmAddress] = @intIDFirmAddress,
		[bitTaxPayer] = ISNULL(@bitTaxPayer, 1)
	WHERE [intIDFirm] = @intIDFirm
GO

CREATE PROCEDURE [dbo].[sp_delete_Firm]
	@intIDFirm int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[Firm] WHERE [intIDFirm] = @intIDFirm
		DELETE FROM [dbo].[Firm] WHERE [intIDFirm] = @intIDFirm
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[Firm] WHERE [intIDFirm] = @intIDFirm)
GO

CREATE PROCEDURE [dbo].[sp_read_AccountGroup]
	@intIDAccountGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDAccountGroup],
		T.[intIDISObject],
		T.[intType],
		T.[intIDRightsHolder],
		T.[intIDPriceList],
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
	FROM [dbo].[AccountGroup] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDAccountGroup] = @intIDAccountGroup
GO

CREATE PROCEDURE [dbo].[sp_create_AccountGroup]
	@intIDISObject int,
	@intType smallint,
	@intIDRightsHolder int,
	@intIDPriceList int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[AccountGroup] ([intIDISObject], [intType], [intIDRightsHolder], [intIDPriceList])
	VALUES (@intIDISObject, @intType, @intIDRightsHolder, @intIDPriceList)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_AccountGroup]
	@intIDAccountGroup int,
	@intType smallint,
	@intIDRightsHolder int,
	@intIDPriceList int
AS
SET NOCOUNT ON
	UPDATE [dbo].[AccountGroup] SET
		[intType] = @intType,
		[intIDRightsHolder] = @intIDRightsHolder,
		[intIDPriceList] = @intIDPriceList
	WHERE [intIDAccountGroup] = @intIDAccountGroup
GO

CREATE PROCEDURE [dbo].[sp_delete_AccountGroup]
	@intIDAccountGroup int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[AccountGroup] WHERE [intIDAccountGroup] = @intIDAccountGroup
		DELETE FROM [dbo].[AccountGroup] WHERE [intIDAccountGroup] = @intIDAccountGroup
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[AccountGroup] WHERE [intIDAccountGroup] = @intIDAccountGroup)
GO

CREATE PROCEDURE [dbo].[sp_read_AccountInAccountGroup]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDAccount],
		T.[intIDAccountGroup]
	FROM [dbo].[AccountInAccountGroup] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_AccountInAccountGroup_ByForeignKeys]
	@intIDAccount int,
	@intIDAccountGroup int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDAccount],
		T.[intIDAccountGroup]
	FROM [dbo].[AccountInAccountGroup] T
	WHERE T.[intIDAccount] = @intIDAccount AND T.[intIDAccountGroup] = @intIDAccountGroup
GO

CREATE PROCEDURE [dbo].[sp_create_AccountInAccountGroup]
	@intIDAccount int,
	@intIDAccountGroup int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[AccountInAccountGroup] ([intIDAccount], [intIDAccountGroup])
	VALUES (@intIDAccount, @intIDAccountGroup)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_AccountInAccountGroup]
	@intIDRow int,
	@intIDAccount int,
	@intIDAccountGroup int
AS
SET NOCOUNT ON
	UPDATE [dbo].[AccountInAccountGroup] SET
		[intIDAccount] = @intIDAccount,
		[intIDAccountGroup] = @intIDAccountGroup
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_AccountInAccountGroup]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[AccountInAccountGroup] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_SubjectOptionalField]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[strName],
		T.[strValue],
		T.[intIDSubject]
	FROM [dbo].[SubjectOptionalField] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_SubjectOptionalField]
	@strName nvarchar(4000),
	@strValue nvarchar(4000),
	@intIDSubject int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[SubjectOptionalField] ([strName], [strValue], [intIDSubject])
	VALUES (@strName, @strValue, @intIDSubject)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_SubjectOptionalField]
	@intIDRow int,
	@strName nvarchar(4000),
	@strValue nvarchar(4000),
	@intIDSubject int
AS
SET NOCOUNT ON
	UPDATE [dbo].[SubjectOptionalField] SET
		[strName] = @strName,
		[strValue] = @strValue,
		[intIDSubject] = @intIDSubject
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_SubjectOptionalField]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[SubjectOptionalField] WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_read_DiscountForRightsHolder]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDRow],
		T.[intIDRightsHolder],
		T.[intIDDiscount]
	FROM [dbo].[DiscountForRightsHolder] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_DiscountForRightsHolder]
	@intIDRightsHolder int,
	@intIDDiscount int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DiscountForRightsHolder] ([intIDRightsHolder], [intIDDiscount])
	VALUES (@intIDRightsHolder, @intIDDiscount)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_DiscountForRightsHolder]
	@intIDRow int,
	@intIDRightsHolder int,
	@intIDDiscount int
AS
SET NOCOUNT ON
	UPDATE [dbo].[DiscountForRightsHolder] SET
		[intIDRightsHolder] = @intIDRightsHolder,
		[intIDDiscount] = @intIDDiscount
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_DiscountForRightsHolder]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[DiscountForRightsHolder] WHERE [intIDRow] = @intIDRow
GO

/* =============================================================================================
	Designer layout modules: configuration parameters (072), shop texts (073), discussions (054)
	and customer communication (013): their tag groups, the shop's mail addresses (MailBasic),
	user texts in text groups, the tag group of the product discussions' forum
============================================================================================= */
SET NOCOUNT ON
DECLARE @intIDNest int
DECLARE @intIDGroup int
DECLARE @intIDTag int

IF NOT EXISTS (SELECT [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server')
	INSERT INTO [dbo].[Nest] ([strTextID], [intUseBuyingPriceListInPriceCalculations]) VALUES (N'Server', 0)
SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'

/* the shop's mail addresses (the discussions' addresses fall back to them) */
IF NOT EXISTS (SELECT [intIDTag] FROM [dbo].[Tag] WHERE [strName] = N'MailBasic')
BEGIN
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intPriority]) VALUES (N'MailBasic', N'E-mailové adresy obchodu', 3)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], N'System.String', @intIDTag, NULL, P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'RecipientAddress' AS [strName], N'Adresa pro e-maily obchodu' AS [strDescription], 1 AS [intPriority]
		UNION ALL SELECT N'SenderAddress', N'Odesílatel e-mailů obchodu', 2) P
END
/* ... in the tag group EmailCommunication, where the first-run wizard (095) and the profile (074) set them */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'EmailCommunication')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'EmailCommunication', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'EmailCommunication', N'E-mailová komunikace obchodu', 5)
	SET @intIDGroup = SCOPE_IDENTITY()
	UPDATE [dbo].[Tag] SET [intIDTagGroups] = @intIDGroup WHERE [strName] = N'MailBasic' AND [intIDTagGroups] IS NULL
END

/* product discussions: tag group Discussions (the settings Disc_Settings, the mail report, the obliged entries),
   the forum's tag group, the texts of the discussions */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'Discussions')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'Discussions', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'Discussions', N'Diskuse k výrobkům', 10)
	SET @intIDGroup = SCOPE_IDENTITY()
	UPDATE [dbo].[Tag] SET [intIDTagGroups] = @intIDGroup WHERE [strName] = N'Disc_Settings' AND [intIDTagGroups] IS NULL

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'DiscussionEmailReport', N'E-mail o novém příspěvku', @intIDGroup, 11)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[strPossibleValues], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'SendReportsToAdmin' AS [strName], N'Posílat správci e-mail o novém příspěvku' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], NULL AS [strPossibleValues], 1 AS [intPriority]
		UNION ALL SELECT N'RecipientAddress', N'Příjemce', N'System.String', NULL, NULL, 2
		UNION ALL SELECT N'AdminAddress', N'Adresa správce', N'System.String', NULL, NULL, 3
		UNION ALL SELECT N'SenderAddress', N'Odesílatel', N'System.String', NULL, NULL, 4
		UNION ALL SELECT N'MailFormat', N'Formát e-mailů', N'System.String', N'html', N'html;text;alternateview', 5) P

	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'ObligedEntriesForDiscussion', N'Povinné údaje nového příspěvku', @intIDGroup, 12)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], N'System.Boolean', @intIDTag, N'false', P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'Name' AS [strName], N'Vyžadovat vyplněné jméno' AS [strDescription], 1 AS [intPriority]
		UNION ALL SELECT N'Subject', N'Vyžadovat předmět příspěvku', 2
		UNION ALL SELECT N'Email', N'Vyžadovat e-mail', 3
		UNION ALL SELECT N'Body', N'Vyžadovat text příspěvku', 4
		UNION ALL SELECT N'WWW', N'Vyžadovat adresu WWW', 5
		UNION ALL SELECT N'ValidWWW', N'Kontrolovat platnost adresy WWW', 6
		UNION ALL SELECT N'ValidEmail', N'Kontrolovat platnost e-mailu', 7
		UNION ALL SELECT N'Field1Enabled', N'Zobrazovat další pole 1', 8
		UNION ALL SELECT N'Field2Enabled', N'Zobrazovat další pole 2', 9) P

	UPDATE [dbo].[DISC_Forum] SET [strTagGroups] = N'Discussions'
	WHERE [strTagGroups] IS NULL AND [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 6002 AND [strExternalID] = N'PRODUCTDISCUSSION')
END

/* customer communication: tag group CustomerCommunication (one tag per form on the product detail) */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'CustomerCommunication')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CustomerCommunication', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'CustomerCommunication', N'Formuláře pro dotazy zákazníků', 11)
	SET @intIDGroup = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'ProductQueryForm', N'Dotaz na výrobek', @intIDGroup, 1)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'Enabled', N'Zobrazit formulář', N'System.Boolean', SCOPE_IDENTITY(), N'true', 1, 0, 0, 0, 0)
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'BetterPriceForm', N'Nalezená lepší cena', @intIDGroup, 2)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'Enabled', N'Zobrazit formulář', N'System.Boolean', SCOPE_IDENTITY(), N'true', 1, 0, 0, 0, 0)
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'ProductRecomendation', N'Doporučit výrobek', @intIDGroup, 3)
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	VALUES (N'Enabled', N'Zobrazit formulář', N'System.Boolean', SCOPE_IDENTITY(), N'true', 1, 0, 0, 0, 0)
END

/* user texts in text groups (shop texts module): the discussions' messages and the mails of the customers' forms;
   the names shown in the Designer are the ISObjects' text ids */
CREATE TABLE #LayoutTexts ([strGroup] nvarchar(100), [strGroupName] nvarchar(20), [strText] nvarchar(100), [strTextName] nvarchar(20), [intOrder] int)
INSERT INTO #LayoutTexts ([strGroup], [strGroupName], [strText], [strTextName], [intOrder])
SELECT N'Discussions_Texts', N'Diskuse', N'Disc_InvalidEmail', N'Neplatný e-mail', 1
UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_InvalidWWW', N'Neplatná adresa WWW', 2
UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_SuccessUnsubscribe', N'Odhlášení z diskuse', 3
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'ProductQueryFormSubject', N'Dotaz - předmět', 1
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'ProductQueryFormNote', N'Dotaz - text', 2
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'BetterPriceFormSubject', N'Lepší cena - předmět', 3
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'BetterPriceFormNote', N'Lepší cena - text', 4
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'RecommendProductSubject', N'Doporučení - předmět', 5
UNION ALL SELECT N'CustomerCommunication', N'Formuláře zákazníků', N'RecommendProductBody', N'Doporučení - text', 6

INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
SELECT DISTINCT 5008, T.[strGroupName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strGroup], 1 FROM #LayoutTexts T
WHERE NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5008 AND [strExternalID] = T.[strGroup])
INSERT INTO [dbo].[LAY_TextGroup] ([intIDISObject], [intPriority], [intOrderPriority])
SELECT ISO.[intIDISObject], 1, 1 FROM [dbo].[ISObject] ISO
WHERE ISO.[intIDISObjectType] = 5008 AND ISO.[strExternalID] IN (SELECT [strGroup] FROM #LayoutTexts)
	AND NOT EXISTS (SELECT [intIDTextGroup] FROM [dbo].[LAY_TextGroup] WHERE [intIDISObject] = ISO.[intIDISObject])

DELETE FROM #LayoutTexts WHERE [strText] IN (SELECT [strUserTextIdentifier] FROM [dbo].[LAY_UserText])
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
SELECT 5020, T.[strTextName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strText], 1 FROM #LayoutTexts T
INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority])
SELECT ISO.[intIDISObject], T.[strText], 1, T.[intOrder] FROM #LayoutTexts T
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObjectType] = 5020 AND ISO.[strExternalID] = T.[strText]
INSERT INTO [dbo].[LAY_UserTextInTextGroup] ([intIDUserText], [intIDTextGroup])
SELECT U.[intIDUserText], G.[intIDTextGroup] FROM #LayoutTexts T
	INNER JOIN [dbo].[LAY_UserText] U ON U.[strUserTextIdentifier] = T.[strText]
	INNER JOIN [dbo].[ISObject] GISO ON GISO.[intIDISObjectType] = 5008 AND GISO.[strExternalID] = T.[strGroup]
	INNER JOIN [dbo].[LAY_TextGroup] G ON G.[intIDISObject] = GISO.[intIDISObject]
DROP TABLE #LayoutTexts
GO

/* =============================================================================================
	XML feeds (055): the availability feed's rows (FeedProduct, query feedproducts): a product's
	catalogue number, stock and delivery time in days
============================================================================================= */
CREATE VIEW [dbo].[vFeedProduct] AS
	SELECT P.[intIDProduct], PB.[strCatalogueNumber], P.[bitNotInStore], CAST(PB.[numDeliveryTime] AS int) AS [intDeliveryTime],
		P.[numAmountInStore], PB.[numNumber1], PB.[numNumber2], PB.[numNumber3]
	FROM [dbo].[Product] P INNER JOIN [dbo].[ProductBase] PB ON PB.[intIDProductBase] = P.[intIDProductBase]
GO

/* =============================================================================================
	Polls (Designer module 026): the first poll of a new shop, in the default language (one of its
	answers to choose); run at the end of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[spInsertEnquiryStartData]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDLanguage int
	DECLARE @intIDEnquiry int

	IF EXISTS (SELECT [intIDEnquiry] FROM [dbo].[ENQ_Enquiry]) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDLanguage = [intIDLanguage] FROM [dbo].[Language] WHERE [bitIsDefault] = 1
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (6010, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'ENQUIRY_FIRST', 1)
	INSERT INTO [dbo].[ENQ_Enquiry] ([intIDISObject], [intPeriod], [bitShowResult], [bitCaptcha], [bitVisibility], [intCount1], [intCount2], [intCount3])
	VALUES (SCOPE_IDENTITY(), 5, 1, 0, 1, 0, 0, 0)
	SET @intIDEnquiry = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ENQ_EnquiryLangAttrs] ([intIDEnquiry], [intIDLanguage], [strTitle], [strQuestion], [strAnswer1], [strAnswer2], [strAnswer3])
	VALUES (@intIDEnquiry, @intIDLanguage, N'Jak jste nás našli?', N'Odkud jste se o našem obchodě dozvěděli?', N'Z vyhledávače', N'Od známých', N'Z reklamy')
GO

/* =============================================================================================
	Discussions (shop module 023, Designer module 054) and polls (025): the pages of a product's
	discussion and of its form with their main bars; the product discussions' forum enabled for the
	default profile and the entries a new item must have (name, subject, text), as the Designer's
	discussions module stores them; run at the end of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[spInsertDiscussionStartData]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDProfile int
	DECLARE @intIDTemplateSet int
	DECLARE @intIDTemplate int

	IF EXISTS (SELECT [intIDRow] FROM [dbo].[DISC_ForumInProfile]) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDProfile = [intIDProfile] FROM [dbo].[LAY_Profile] WHERE [bitIsDefault] = 1
	SELECT @intIDTemplateSet = [intIDTemplateSet] FROM [dbo].[LAY_TemplateSet] WHERE [strDirectory] = N'default'

	/* the pages of the module (GetDiscussions, ShowDiscForm and AddItemToDiscussion): main bars discussions.ascx and discform.ascx */
	INSERT INTO [dbo].[LAY_PageIdentifier] ([strName], [bitDefault], [strKeyword], [strDescription])
	SELECT X.[strName], 0, N'DISCUSSION', X.[strDescription] FROM (
		SELECT N'discussions' AS [strName], N'Šablona pro zobrazení diskusí' AS [strDescription]
		UNION ALL SELECT N'discform', N'Šablona pro přidáni nového diskusního příspěvku') X
	WHERE NOT EXISTS (SELECT [intIDPageIdentifier] FROM [dbo].[LAY_PageIdentifier] P WHERE P.[strName] = X.[strName])
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'discussions.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] = N'discussions'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID]) VALUES (5004, @intIDNest, GETDATE(), GETDATE(), 0, 1, LOWER(REPLACE(CAST(NEWID() AS nvarchar(36)), N'-', N'')), 1)
	INSERT INTO [dbo].[LAY_Template] ([intIDISObject], [strPath], [intIDTemplateSet]) VALUES (SCOPE_IDENTITY(), N'discform.ascx', @intIDTemplateSet)
	SET @intIDTemplate = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LAY_TemplateUsage] ([intIDTemplateSet], [intIDTemplateUsageType], [intIDPageIdentifier], [intIDTemplate])
	SELECT @intIDTemplateSet, U.[intIDTemplateUsageType], P.[intIDPageIdentifier], @intIDTemplate FROM [dbo].[LAY_TemplateUsageType] U, [dbo].[LAY_PageIdentifier] P
	WHERE U.[strName] = N'MAINBAR' AND P.[strName] = N'discform'

	/* the forum in the profile (Forum.AddProfile) and the obliged entries (Tag.SetTagValue: the value's text for the profile) */
	INSERT INTO [dbo].[DISC_ForumInProfile] ([intIDProfile], [intIDForum])
	SELECT @intIDProfile, F.[intIDForum] FROM [dbo].[DISC_Forum] F INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = F.[intIDISObject]
	WHERE ISO.[intIDISObjectType] = 6002 AND ISO.[strExternalID] = N'PRODUCTDISCUSSION'
	INSERT INTO [dbo].[TagPropertiesValues] ([intIDTagProperties], [intIDProfile], [strValue])
	SELECT TP.[intIDTagProperties], @intIDProfile, N'True' FROM [dbo].[TagProperties] TP INNER JOIN [dbo].[Tag] T ON T.[intIDTag] = TP.[intIDTag]
	WHERE T.[strName] = N'ObligedEntriesForDiscussion' AND TP.[strName] IN (N'Name', N'Subject', N'Body')

GO

/* =============================================================================================
	Web shop (088): the shop's texts in both languages: the words of the shipped templates
	(site/layout/templates/default: the search, the poll's vote, the product's stock and its
	discussion's links, the discussion's form, the error page), which the templates write with
	GetText, and the messages the poll box, the discussion form and the administration's login
	show (LayoutModule.GetTextValue), each with its defaults under a text group of the Designer's
	texts module (073); run at the end of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[spInsertShopTexts]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDProfile int
	DECLARE @intIDLangCS int
	DECLARE @intIDLangEN int

	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDProfile = [intIDProfile] FROM [dbo].[LAY_Profile] WHERE [bitIsDefault] = 1
	SELECT @intIDLangCS = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'CS'
	SELECT @intIDLangEN = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'EN'

	CREATE TABLE #ShopTexts ([strGroup] nvarchar(100), [strGroupName] nvarchar(40), [strText] nvarchar(100), [strTextName] nvarchar(40), [intOrder] int, [strCS] nvarchar(400), [strEN] nvarchar(400))
	INSERT INTO #ShopTexts ([strGroup], [strGroupName], [strText], [strTextName], [intOrder], [strCS], [strEN])
	SELECT N'Shop_Texts', N'Obchod', N'ShopName', N'Název obchodu', 1, N'Obchod InShop', N'InShop store'
	UNION ALL SELECT N'Shop_Texts', N'Obchod', N'Search', N'Hledat', 2, N'Hledat', N'Search'
	UNION ALL SELECT N'Shop_Texts', N'Obchod', N'Error', N'Chyba', 3, N'Chyba', N'Error'
	UNION ALL SELECT N'Product_Texts', N'Výrobky', N'Product_InStock', N'Skladem', 1, N'Skladem', N'In stock'
	UNION ALL SELECT N'Product_Texts', N'Výrobky', N'Product_NotInStock', N'Není skladem', 2, N'Není skladem', N'Not in stock'
	UNION ALL SELECT N'Product_Texts', N'Výrobky', N'Product_Discussion', N'Odkaz na diskusi', 3, N'Diskuse', N'Discussion'
	UNION ALL SELECT N'Enquiry_Texts', N'Ankety', N'Enquiry_Vote', N'Hlasovat', 1, N'Hlasovat', N'Vote'
	UNION ALL SELECT N'Enquiry_Texts', N'Ankety', N'Enquiry_Code', N'Kód z obrázku', 2, N'Opište kód z obrázku', N'Code from the picture'
	UNION ALL SELECT N'Enquiry_Texts', N'Ankety', N'Enquiry_SuccessVoice', N'Hlas započten', 3, N'Děkujeme za váš hlas.', N'Thank you for your vote.'
	UNION ALL SELECT N'Enquiry_Texts', N'Ankety', N'Enquiry_UnSuccessVoice', N'Hlas nezapočten', 4, N'Hlas nebyl započten.', N'Your vote was not counted.'
	UNION ALL SELECT N'Enquiry_Texts', N'Ankety', N'Enquiry_AlreadyVoted', N'Již hlasováno', 5, N'V této anketě jste již hlasovali.', N'You have already voted in this poll.'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_InvalidEmail', N'Neplatný e-mail', 1, N'E-mailová adresa {0} není platná.', N'The e-mail address {0} is not valid.'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_InvalidWWW', N'Neplatná adresa WWW', 2, N'Adresa WWW {0} není platná.', N'The web address {0} is not valid.'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_SuccessUnsubscribe', N'Odhlášení z diskuse', 3, N'Odběr příspěvků diskuse byl zrušen.', N'You have unsubscribed from the discussion.'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_NewItem', N'Nový příspěvek', 4, N'Nový příspěvek', N'New item'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_Name', N'Formulář - jméno', 5, N'Jméno', N'Name'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_Email', N'Formulář - e-mail', 6, N'E-mail', N'E-mail'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_Subject', N'Formulář - předmět', 7, N'Předmět', N'Subject'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_Body', N'Formulář - text', 8, N'Text', N'Text'
	UNION ALL SELECT N'Discussions_Texts', N'Diskuse', N'Disc_Send', N'Formulář - odeslat', 9, N'Odeslat', N'Send'
	UNION ALL SELECT N'Messages_Texts', N'Hlášení', N'EInvalidCaptcha', N'Chybný kód z obrázku', 1, N'Opsaný kód neodpovídá obrázku.', N'The code does not match the picture.'
	UNION ALL SELECT N'Messages_Texts', N'Hlášení', N'EMissingEntry', N'Chybějící údaj', 2, N'Vyplňte prosím všechny povinné údaje.', N'Please fill in all required entries.'
	UNION ALL SELECT N'Messages_Texts', N'Hlášení', N'ENotValidEntry', N'Neplatný údaj', 3, N'Některý z údajů není platný.', N'An entry is not valid.'
	UNION ALL SELECT N'Messages_Texts', N'Hlášení', N'EInvalidPassword', N'Chybné heslo', 4, N'Zadané heslo není správné.', N'The password is not correct.'
	UNION ALL SELECT N'Messages_Texts', N'Hlášení', N'EAccountNotFound', N'Neznámý uživatel', 5, N'Uživatel s tímto jménem neexistuje.', N'There is no user with this name.'

	/* the text groups the Designer's texts module lists them in */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	SELECT DISTINCT 5008, T.[strGroupName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strGroup], 1 FROM #ShopTexts T
	WHERE NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5008 AND [strExternalID] = T.[strGroup])
	INSERT INTO [dbo].[LAY_TextGroup] ([intIDISObject], [intPriority], [intOrderPriority])
	SELECT ISO.[intIDISObject], 1, 1 FROM [dbo].[ISObject] ISO
	WHERE ISO.[intIDISObjectType] = 5008 AND ISO.[strExternalID] IN (SELECT [strGroup] FROM #ShopTexts)
		AND NOT EXISTS (SELECT [intIDTextGroup] FROM [dbo].[LAY_TextGroup] WHERE [intIDISObject] = ISO.[intIDISObject])

	/* the texts not made yet (ShopName by spInsertShopStartData, the discussions' messages by their text group above) */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	SELECT 5020, T.[strTextName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strText], 1 FROM #ShopTexts T
	WHERE T.[strText] NOT IN (SELECT [strUserTextIdentifier] FROM [dbo].[LAY_UserText])
	INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority])
	SELECT ISO.[intIDISObject], T.[strText], 1, T.[intOrder] FROM #ShopTexts T INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObjectType] = 5020 AND ISO.[strExternalID] = T.[strText]
	WHERE T.[strText] NOT IN (SELECT [strUserTextIdentifier] FROM [dbo].[LAY_UserText])
	INSERT INTO [dbo].[LAY_UserTextInTextGroup] ([intIDUserText], [intIDTextGroup])
	SELECT U.[intIDUserText], G.[intIDTextGroup] FROM #ShopTexts T
		INNER JOIN [dbo].[LAY_UserText] U ON U.[strUserTextIdentifier] = T.[strText]
		INNER JOIN [dbo].[ISObject] GISO ON GISO.[intIDISObjectType] = 5008 AND GISO.[strExternalID] = T.[strGroup]
		INNER JOIN [dbo].[LAY_TextGroup] G ON G.[intIDISObject] = GISO.[intIDISObject]
	WHERE NOT EXISTS (SELECT [intIDUserTextInTextGroup] FROM [dbo].[LAY_UserTextInTextGroup] UTG WHERE UTG.[intIDUserText] = U.[intIDUserText] AND UTG.[intIDTextGroup] = G.[intIDTextGroup])

	/* the default texts of the profile in both languages, where a text has none */
	INSERT INTO [dbo].[LAY_UserLanguageText] ([strDefaultText], [bitUseUserText], [intIDProfile], [intIDLanguage], [intIDUserText])
	SELECT T.[strCS], 0, @intIDProfile, @intIDLangCS, U.[intIDUserText] FROM #ShopTexts T INNER JOIN [dbo].[LAY_UserText] U ON U.[strUserTextIdentifier] = T.[strText]
	WHERE NOT EXISTS (SELECT L.[intRowID] FROM [dbo].[LAY_UserLanguageText] L WHERE L.[intIDUserText] = U.[intIDUserText] AND L.[intIDProfile] = @intIDProfile AND L.[intIDLanguage] = @intIDLangCS)
	INSERT INTO [dbo].[LAY_UserLanguageText] ([strDefaultText], [bitUseUserText], [intIDProfile], [intIDLanguage], [intIDUserText])
	SELECT T.[strEN], 0, @intIDProfile, @intIDLangEN, U.[intIDUserText] FROM #ShopTexts T INNER JOIN [dbo].[LAY_UserText] U ON U.[strUserTextIdentifier] = T.[strText]
	WHERE NOT EXISTS (SELECT L.[intRowID] FROM [dbo].[LAY_UserLanguageText] L WHERE L.[intIDUserText] = U.[intIDUserText] AND L.[intIDProfile] = @intIDProfile AND L.[intIDLanguage] = @intIDLangEN)
	DROP TABLE #ShopTexts
GO

/* =============================================================================================
	Orders (Designer module 083): the first order of a new shop, new (state 1), number 00001 (the
	first number of the order settings' one counter), in CZK, placed by the seeded customer novak
	(spInsertAccountSeed, run before) with his delivery address, paid by the shop's bank transfer
	and sent by its Česká pošta (the payment and delivery methods of the shop, made here), and the
	order settings' own fields; run at the end of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[spInsertOrderSeed]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDCurrency int
	DECLARE @intIDCountry int
	DECLARE @intIDAddress int
	DECLARE @intIDOrder int
	DECLARE @intIDProduct int
	DECLARE @intIDVATRate int
	DECLARE @intIDOrderedProductBase int
	DECLARE @intIDLangCS int
	DECLARE @intIDAccount int
	DECLARE @intIDLanguageDependant int
	DECLARE @intIDPaymentMethod int
	DECLARE @intIDDeliveryMethod int
	DECLARE @strPayment nvarchar(255)
	DECLARE @strDelivery nvarchar(255)
	SET @strPayment = N'Bankovní převod'
	SET @strDelivery = N'Česká pošta'

	/* the price settings' amount prices subsection the order settings page saves into (Settings module 087) */
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode])
	SELECT S.[intIDGlobalSettSection], N'Amount prices', N'AMOUNTPRICES' FROM [dbo].[GlobalSettSection] S
	WHERE S.[strSectionCode] = N'PRICESETTINGS' AND NOT EXISTS (SELECT SS.[intIDGlobalSettSubSection] FROM [dbo].[GlobalSettSubSection] SS
		WHERE SS.[intIDGlobalSettSection] = S.[intIDGlobalSettSection] AND SS.[strSubSectionCode] = N'AMOUNTPRICES')
	/* the order settings' own fields of ordered products (Settings module 087), none chosen */
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	SELECT SS.[intIDGlobalSettSubSection], K.[strKeyName], N'NONE', N'System.String', N'NONE'
	FROM [dbo].[GlobalSettSubSection] SS INNER JOIN [dbo].[GlobalSettSection] S ON S.[intIDGlobalSettSection] = SS.[intIDGlobalSettSection],
		(SELECT N'USERFIELD1' AS [strKeyName] UNION ALL SELECT N'USERFIELD2' UNION ALL SELECT N'USERFIELD3') K
	WHERE S.[strSectionCode] = N'ORDERSETTINGS' AND SS.[strSubSectionCode] = N'GENERAL'
		AND NOT EXISTS (SELECT V.[intIDGlobalSettValue] FROM [dbo].[GlobalSettValue] V WHERE V.[intIDGlobalSettSubSection] = SS.[intIDGlobalSettSubSection] AND V.[strKeyName] = K.[strKeyName])

	IF EXISTS (SELECT [intIDOrder] FROM [dbo].[Order]) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT @intIDCurrency = [intIDCurrency] FROM [dbo].[Currency] WHERE [strCode] = N'CZK'
	SELECT TOP 1 @intIDCountry = [intIDCountry] FROM [dbo].[Country] ORDER BY [intIDCountry]
	SELECT @intIDLangCS = L.[intIDLanguage] FROM [dbo].[Language] L INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = L.[intIDISObject] WHERE ISO.[strExternalID] = N'CS'
	SELECT @intIDAccount = [intIDAccount] FROM [dbo].[Account] WHERE [strUsername] = N'novak'
	/* the shop's payment and delivery methods the order took, usable, named in Czech, as the business
	   layer makes them (each with the object type 15 its class gives it) */
	INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
	SET @intIDLanguageDependant = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LanguageAttrs] ([strName], [intIDLanguage], [intIDLanguageDependant], [bitDisabled]) VALUES (@strPayment, @intIDLangCS, @intIDLanguageDependant, 0)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (15, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000006', 1)
	INSERT INTO [dbo].[PaymentMethod] ([intIDISObject], [bitUsageEnabled], [intIDLanguageDependant]) VALUES (SCOPE_IDENTITY(), 1, @intIDLanguageDependant)
	SET @intIDPaymentMethod = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LanguageDependant] DEFAULT VALUES
	SET @intIDLanguageDependant = SCOPE_IDENTITY()
	INSERT INTO [dbo].[LanguageAttrs] ([strName], [intIDLanguage], [intIDLanguageDependant], [bitDisabled]) VALUES (@strDelivery, @intIDLangCS, @intIDLanguageDependant, 0)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (15, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000007', 1)
	INSERT INTO [dbo].[DeliveryMethod] ([intIDISObject], [bitUsageEnabled], [intIDLanguageDependant]) VALUES (SCOPE_IDENTITY(), 1, @intIDLanguageDependant)
	SET @intIDDeliveryMethod = SCOPE_IDENTITY()

	/* the order */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (8, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000002', 1)
	INSERT INTO [dbo].[Address] ([intIDISObject], [strFirstName], [strSurname], [strStreet], [strStreetNo], [strCity], [strZipCode], [strEmail], [strPhone], [intIDCountry])
	VALUES (SCOPE_IDENTITY(), N'Jan', N'Novák', N'Zahradní', N'12', N'Praha', N'11000', N'jan.novak@example.com', N'+420 123 456 789', @intIDCountry)
	SET @intIDAddress = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (23, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000001', 1)
	INSERT INTO [dbo].[Order] ([intIDISObject], [strDocumentNumber], [intDocumentCounter], [datCreatedOn], [intOrderState], [intInnerOrderState], [strComment],
		[numMerchantPrice], [numMerchantPriceWithVAT], [numMerchantPriceAndPayment], [numMerchantPriceAndPaymentWithVAT],
		[numCustomerPrice], [numCustomerPriceWithVAT], [numCustomerPriceAndPayment], [numCustomerPriceAndPaymentWithVAT],
		[intIDCurrency], [intIDRootCurrency], [intIDDeliveryAddress], [strLanguageCode], [intIDOrderingAccount])
	VALUES (SCOPE_IDENTITY(), N'00001', 1, GETDATE(), 1, 1, N'Zahradní nůžky, 1 ks',
		1000, 1210, 1000, 1210, 1000, 1210, 1000, 1210, @intIDCurrency, @intIDCurrency, @intIDAddress, N'CS', @intIDAccount)
	SET @intIDOrder = SCOPE_IDENTITY()
	/* its payment (issued, bank transfer) and delivery (waiting for expedition), of the shop's methods, which the order detail shows */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (26, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000003', 1)
	INSERT INTO [dbo].[OrderPaymentMethod] ([intIDISObject], [strNameForCust], [strNameForMerch], [numFee], [numFeeWithVAT], [numVATRate], [datPaymentIssuedOn], [strVarSymbol], [intPaymentState], [intInnerPaymentState], [bitIssuedByCustomer], [intIDOrder], [intIDPaymentMethod], [bitRefused])
	VALUES (SCOPE_IDENTITY(), @strPayment, @strPayment, 0, 0, 21, GETDATE(), N'0000000001', 1, 0, 1, @intIDOrder, @intIDPaymentMethod, 0)
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (27, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000004', 1)
	INSERT INTO [dbo].[OrderDeliveryMethod] ([intIDISObject], [strNameForCust], [strNameForMerch], [numPostageVATRate], [numPackingVATRate], [numPostagePrice], [numPostagePriceWithVAT], [numPackingPrice], [numPackingPriceWithVAT], [numSumPrice], [numSumPriceWithVAT], [intDeliveryState], [bitOriginallyConfirmedByCustomer], [bitDeliveryCancelled], [intIDOrder], [intIDDeliveryMethod])
	VALUES (SCOPE_IDENTITY(), @strDelivery, @strDelivery, 21, 21, 0, 0, 0, 0, 0, 0, 0, 1, 0, @intIDOrder, @intIDDeliveryMethod)
	/* its item, the garden shears of the catalogue's start data, which the detail's Zboží tab lists */
	SELECT @intIDProduct = P.[intIDProduct], @intIDVATRate = P.[intIDVATRate] FROM [dbo].[Product] P
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = P.[intIDISObject] WHERE ISO.[strExternalID] = N'NUZ-01'
	INSERT INTO [dbo].[OrderedProductBase] ([numVATRate], [numCataloguePrice], [numCataloguePriceWithVAT], [numPieces], [numPiecePrice], [numPiecePriceWithVAT],
		[numAllPiecesPrice], [numAllPiecesPriceWithVAT], [intIDVATRate], [strCatalogueNumber], [strProductNameForMerch], [strProductNameForCust], [strMeasurementUnit])
	VALUES (21, 1000, 1210, 1, 1000, 1210, 1000, 1210, @intIDVATRate, N'NUZ-01', N'Zahradní nůžky', N'Zahradní nůžky', N'ks')
	SET @intIDOrderedProductBase = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (24, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000005', 1)
	INSERT INTO [dbo].[OrderedProduct] ([intIDISObject], [bitWasInOriginalOrder], [intIDOrder], [intIDProduct], [intIDOrderedProductBase], [numPieces],
		[numPiecePrice], [numPiecePriceWithVAT], [numAllPiecesPrice], [numAllPiecesPriceWithVAT])
	VALUES (SCOPE_IDENTITY(), 1, @intIDOrder, @intIDProduct, @intIDOrderedProductBase, 1, 1000, 1210, 1000, 1210)
GO

/* =============================================================================================
	Skins (Designer module 071): the CSS files of a cloned schema (level 4 = style sheets of SQLFS,
	sub-level = hash of "<schema directory>/<css file>"), and the style sheet of the default schema
	("default/schema.css", the site's layout/schemata/default/schema.css: the module's settings tree of the
	shipped templates' parts and its colours), run at the end of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[DSG_LayoutModule_CloneSchemeFiles]
	@intOldSubLevelID int,
	@intNewSubLevelID int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[DSG_SQLFS_File] ([guidID], [intLevelID], [intSubLevelID], [strOriginalFileName], [strOriginalExtension], [strOriginalPath], [intSize], [intDataWidth], [intDataHeight], [intType], [blobThumbnail], [blobData], [datChangedOn], [intDataHashCode])
	SELECT NEWID(), [intLevelID], @intNewSubLevelID, [strOriginalFileName], [strOriginalExtension], [strOriginalPath], [intSize], [intDataWidth], [intDataHeight], [intType], [blobThumbnail], [blobData], GETDATE(), [intDataHashCode]
	FROM [dbo].[DSG_SQLFS_File] WHERE [intLevelID] = 4 AND [intSubLevelID] = @intOldSubLevelID
GO

CREATE PROCEDURE [dbo].[spInsertSkinsStartData]
AS
SET NOCOUNT ON
	IF EXISTS (SELECT [guidID] FROM [dbo].[DSG_SQLFS_File] WHERE [intLevelID] = 4 AND [intSubLevelID] = -491850536) RETURN
	INSERT INTO [dbo].[DSG_SQLFS_File] ([guidID], [intLevelID], [intSubLevelID], [strOriginalFileName], [strOriginalExtension], [strOriginalPath], [intSize], [intType], [blobData], [datChangedOn])
	VALUES (NEWID(), 4, -491850536, N'schema', N'.css', N'', 1518, 0,
		0x2F2A3C3F786D6C2076657273696F6E3D22312E302220656E636F64696E673D225554462D38223F3E3C6373733E3C6C6576656C733E3C6C6576656C206E616D653D22537472C3A16E6B61223E3C656C656D656E74733E3C656C656D656E74206E616D653D22426172766120746578747522206D6F64653D223122207374796C656E616D653D22626F64792220656C656D656E746E616D653D22636F6C6F7222202F3E3C656C656D656E74206E616D653D2250C3AD736D6F22206D6F64653D223122207374796C656E616D653D22626F64792220656C656D656E746E616D653D22666F6E742D66616D696C7922202F3E3C2F656C656D656E74733E3C2F6C6576656C3E3C6C6576656C206E616D653D22486C617669C48D6B61223E3C656C656D656E74733E3C656C656D656E74206E616D653D22426172766120746578747522206D6F64653D223122207374796C656E616D653D22236865616465722220656C656D656E746E616D653D22636F6C6F7222202F3E3C656C656D656E74206E616D653D22426172766120706F7A6164C3AD22206D6F64653D223122207374796C656E616D653D22236865616465722220656C656D656E746E616D653D226261636B67726F756E642D636F6C6F7222202F3E3C2F656C656D656E74733E3C2F6C6576656C3E3C6C6576656C206E616D653D224C6576C3BD2070616E656C223E3C656C656D656E74733E3C656C656D656E74206E616D653D22C5A0C3ADC5996B6122206D6F64653D223122207374796C656E616D653D22236C6566746261722220656C656D656E746E616D653D22776964746822202F3E3C2F656C656D656E74733E3C2F6C6576656C3E3C6C6576656C206E616D653D22486C61766EC3AD20C48DC3A17374223E3C656C656D656E74733E3C656C656D656E74206E616D653D22426172766120746578747522206D6F64653D223122207374796C656E616D653D22236D61696E6261722220656C656D656E746E616D653D22636F6C6F7222202F3E3C2F656C656D656E74733E3C2F6C6576656C3E3C6C6576656C206E616D653D2250617469C48D6B61223E3C656C656D656E74733E3C656C656D656E74206E616D653D22426172766120746578747522206D6F64653D223122207374796C656E616D653D2223666F6F7465722220656C656D656E746E616D653D22636F6C6F7222202F3E3C656C656D656E74206E616D653D2256656C696B6F73742070C3AD736D6122206D6F64653D223122207374796C656E616D653D2223666F6F7465722220656C656D656E746E616D653D22666F6E742D73697A6522202F3E3C2F656C656D656E74733E3C2F6C6576656C3E3C2F6C6576656C733E3C2F6373733E2A2F0D0A40746578743A20233232323232323B0D0A406865616465723A20233261356438663B0D0A40686561646572746578743A20236666666666663B0D0A2F2A205468652064656661756C7420736368656D613A206865616465722C206C656674206261722C206D61696E2062617220616E6420666F6F746572206F66207468652064656661756C742074656D706C617465207365742E202A2F0D0A626F6479207B206D617267696E3A20303B20666F6E742D66616D696C793A2073616E732D73657269663B20636F6C6F723A20233232323232323B207D0D0A23686561646572207B2070616464696E673A2038707820313670783B206261636B67726F756E642D636F6C6F723A20233261356438663B20636F6C6F723A20236666666666663B207D0D0A236C656674626172207B20666C6F61743A206C6566743B2077696474683A2032303070783B2070616464696E673A2038707820313670783B207D0D0A236D61696E626172207B206D617267696E2D6C6566743A2032333270783B2070616464696E673A2038707820313670783B20636F6C6F723A20233232323232323B207D0D0A23666F6F746572207B20636C6561723A20626F74683B2070616464696E673A2038707820313670783B20626F726465722D746F703A2031707820736F6C696420236363636363633B20636F6C6F723A20233232323232323B20666F6E742D73697A653A20736D616C6C3B207D0D0A, GETDATE())
GO

/* =============================================================================================
	Google Analytics (033): tag group and tag GoogleAnalytics with the settings the module edits
	(the restriction googleanalytics_enabled reads its Enabled)
============================================================================================= */
SET NOCOUNT ON
DECLARE @intIDNest int
DECLARE @intIDGroup int
DECLARE @intIDTag int
SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'GoogleAnalytics')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'GoogleAnalytics', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'GoogleAnalytics', N'Google E-komerce', 4)
	SET @intIDGroup = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'GoogleAnalytics', N'Google E-komerce', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'Enabled' AS [strName], N'Povolit sledování' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], 1 AS [intPriority]
		UNION ALL SELECT N'OrdersEnabled', N'Povolit sledování objednávek', N'System.Boolean', N'false', 2
		UNION ALL SELECT N'Code', N'Kód webu', N'System.String', NULL, 3
		UNION ALL SELECT N'DefaultCurrencyForLangEnabled', N'Výchozí měna pro objednávky.', N'System.Boolean', N'true', 4
		UNION ALL SELECT N'DefaultCurrency', N'Vybraná měna', N'System.String', NULL, 5) P
END
GO

/* =============================================================================================
	Mailing (Designer module 076): the state of the last mailing of the news (EXCH_sp_read_last_Mailing:
	progress text, date, state < 3 running, number of mails, number sent), the tag group MAILING of its
	settings, the tag group of the news-taking form (NewsTaking) and the text groups of both
============================================================================================= */
CREATE TABLE [dbo].[EXCH_Mailing] (
	[intIDMailing] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[strProgress] nvarchar(4000) NULL,
	[datCreatedOn] datetime NOT NULL DEFAULT GETDATE(),
	[intState] int NOT NULL DEFAULT 0,
	[intCount] int NULL,
	[intDone] int NULL
)
GO

CREATE PROCEDURE [dbo].[EXCH_sp_read_last_Mailing]
AS
SET NOCOUNT ON
	SELECT TOP 1 [intIDMailing], ISNULL([strProgress], N''), [datCreatedOn], [intState],
		ISNULL([intCount], -2147483648), ISNULL([intDone], -2147483648)
	FROM [dbo].[EXCH_Mailing] ORDER BY [datCreatedOn] DESC, [intIDMailing] DESC
GO

SET NOCOUNT ON
DECLARE @intIDNest int
DECLARE @intIDGroup int
DECLARE @intIDTag int
SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'

/* the mailing's settings (tab Nastavení): whom the news go to, the sender */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'MAILING')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'MAILING', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'MAILING', N'Rozesílání novinek', 12)
	SET @intIDGroup = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'Mailing', N'Rozesílání novinek', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'SenderAddress' AS [strName], N'Odesílatel novinek' AS [strDescription], N'System.String' AS [strType], NULL AS [strDefaultValue], 1 AS [intPriority]
		UNION ALL SELECT N'SendToRegistered', N'Rozesílat registrovaným zákazníkům', N'System.Boolean', N'true', 2
		UNION ALL SELECT N'SendToNewsTaking', N'Rozesílat odběratelům z formuláře Odběr novinek', N'System.Boolean', N'true', 3) P
END

/* the news-taking form of the shop (tab Odběratelé novinek) */
IF NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5021 AND [strExternalID] = N'C47FB6FB-5DBD-453D-BAE4-F9ABD8D23D71')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5021, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'C47FB6FB-5DBD-453D-BAE4-F9ABD8D23D71', 1)
	INSERT INTO [dbo].[TagGroups] ([intIDISObject], [strName], [strDescription], [intPriority]) VALUES (SCOPE_IDENTITY(), N'General', N'Obecná nastavení', 13)
	SET @intIDGroup = SCOPE_IDENTITY()
	INSERT INTO [dbo].[Tag] ([strName], [strDescription], [intIDTagGroups], [intPriority]) VALUES (N'NewsTaking', N'Formulář Odběr novinek', @intIDGroup, 1)
	SET @intIDTag = SCOPE_IDENTITY()
	INSERT INTO [dbo].[TagProperties] ([strName], [strDescription], [strType], [intIDTag], [strDefaultValue], [strPossibleValues], [strPossibleTexts], [intPriority], [intHidden], [intUsing], [bitLangDependant], [bitManagerHidden])
	SELECT P.[strName], P.[strDescription], P.[strType], @intIDTag, P.[strDefaultValue], P.[strPossibleValues], P.[strPossibleTexts], P.[intPriority], 0, 0, 0, 0 FROM (
		SELECT N'ShowForm' AS [strName], N'Zobrazit formulář' AS [strDescription], N'System.Boolean' AS [strType], N'false' AS [strDefaultValue], NULL AS [strPossibleValues], NULL AS [strPossibleTexts], 1 AS [intPriority]
		UNION ALL SELECT N'Positionform', N'Sloupec s formulářem', N'System.String', N'left', N'left;right', N'Levý sloupec;Pravý sloupec', 2
		UNION ALL SELECT N'Footer', N'Umístění formuláře', N'System.String', N'footerandcols', NULL, NULL, 3
		UNION ALL SELECT N'Captcha', N'Ověření opsáním kódu z obrázku', N'System.Boolean', N'false', NULL, NULL, 4
		UNION ALL SELECT N'ConfirmEmail', N'Potvrzení odběru e-mailem', N'System.Boolean', N'false', NULL, NULL, 5
		UNION ALL SELECT N'InfoEmailEnabled', N'Informovat obchodníka o novém odběrateli', N'System.Boolean', N'false', NULL, NULL, 6
		UNION ALL SELECT N'InfoEmail', N'E-mail obchodníka', N'System.String', NULL, NULL, NULL, 7
		UNION ALL SELECT N'Text1Enabled', N'Zobrazit pole 1', N'System.Boolean', N'false', NULL, NULL, 8
		UNION ALL SELECT N'Text2Enabled', N'Zobrazit pole 2', N'System.Boolean', N'false', NULL, NULL, 9
		UNION ALL SELECT N'Text3Enabled', N'Zobrazit pole 3', N'System.Boolean', N'false', NULL, NULL, 10
		UNION ALL SELECT N'Text1', N'Popis pole 1', N'System.String', NULL, NULL, NULL, 11
		UNION ALL SELECT N'Text2', N'Popis pole 2', N'System.String', NULL, NULL, NULL, 12
		UNION ALL SELECT N'Text3', N'Popis pole 3', N'System.String', NULL, NULL, NULL, 13
		UNION ALL SELECT N'Caption_Enabled', N'Zobrazit nadpis formuláře', N'System.Boolean', N'true', NULL, NULL, 14) P
END

/* texts of the automatic mails (MAILING) and of the news-taking form (NEWSTAKING) */
CREATE TABLE #MailingTexts ([strGroup] nvarchar(100), [strGroupName] nvarchar(40), [strText] nvarchar(100), [strTextName] nvarchar(40), [intOrder] int)
INSERT INTO #MailingTexts ([strGroup], [strGroupName], [strText], [strTextName], [intOrder])
SELECT N'MAILING', N'Rozesílání novinek', N'Mailing_Subject', N'Předmět e-mailu', 1
UNION ALL SELECT N'MAILING', N'Rozesílání novinek', N'Mailing_Body', N'Text e-mailu', 2
UNION ALL SELECT N'MAILING', N'Rozesílání novinek', N'Mailing_Unsubscribe', N'Odhlášení z odběru', 3
UNION ALL SELECT N'NEWSTAKING', N'Odběr novinek', N'NewsTaking_Caption', N'Nadpis formuláře', 1
UNION ALL SELECT N'NEWSTAKING', N'Odběr novinek', N'NewsTaking_Success', N'Přihlášení k odběru', 2
UNION ALL SELECT N'NEWSTAKING', N'Odběr novinek', N'NewsTaking_ConfirmSubject', N'Potvrzení - předmět', 3
UNION ALL SELECT N'NEWSTAKING', N'Odběr novinek', N'NewsTaking_ConfirmBody', N'Potvrzení - text', 4

INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
SELECT DISTINCT 5008, T.[strGroupName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strGroup], 1 FROM #MailingTexts T
WHERE NOT EXISTS (SELECT [intIDISObject] FROM [dbo].[ISObject] WHERE [intIDISObjectType] = 5008 AND [strExternalID] = T.[strGroup])
INSERT INTO [dbo].[LAY_TextGroup] ([intIDISObject], [intPriority], [intOrderPriority])
SELECT ISO.[intIDISObject], 1, 1 FROM [dbo].[ISObject] ISO
WHERE ISO.[intIDISObjectType] = 5008 AND ISO.[strExternalID] IN (SELECT [strGroup] FROM #MailingTexts)
	AND NOT EXISTS (SELECT [intIDTextGroup] FROM [dbo].[LAY_TextGroup] WHERE [intIDISObject] = ISO.[intIDISObject])

DELETE FROM #MailingTexts WHERE [strText] IN (SELECT [strUserTextIdentifier] FROM [dbo].[LAY_UserText])
INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [strTextID], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
SELECT 5020, T.[strTextName], @intIDNest, GETDATE(), GETDATE(), 0, 1, T.[strText], 1 FROM #MailingTexts T
INSERT INTO [dbo].[LAY_UserText] ([intIDISObject], [strUserTextIdentifier], [intCategory], [intOrderPriority])
SELECT ISO.[intIDISObject], T.[strText], 1, T.[intOrder] FROM #MailingTexts T
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObjectType] = 5020 AND ISO.[strExternalID] = T.[strText]
INSERT INTO [dbo].[LAY_UserTextInTextGroup] ([intIDUserText], [intIDTextGroup])
SELECT U.[intIDUserText], G.[intIDTextGroup] FROM #MailingTexts T
	INNER JOIN [dbo].[LAY_UserText] U ON U.[strUserTextIdentifier] = T.[strText]
	INNER JOIN [dbo].[ISObject] GISO ON GISO.[intIDISObjectType] = 5008 AND GISO.[strExternalID] = T.[strGroup]
	INNER JOIN [dbo].[LAY_TextGroup] G ON G.[intIDISObject] = GISO.[intIDISObject]
DROP TABLE #MailingTexts
GO

/* the address formats (Address.GetFormatAddress): section ADDRESSFORMATS, a subsection per country's
   format (Country.strAddressFormat, STANDARD), a value per kind of text (Address.FormatAddressType);
   {0} first name, {1} surname, {2} and {3} titles, {4} street, {5} and {6} numbers, {7} post code,
   {8} city, {9} state, {10} country, {11} firm, {12} company ID, {13} tax ID (AddressFormatter) */
CREATE PROCEDURE [dbo].[spInsertAddressFormats]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDSection int
	DECLARE @intIDSubSection int
	IF EXISTS (SELECT [intIDGlobalSettSection] FROM [dbo].[GlobalSettSection] WHERE [strSectionCode] = N'ADDRESSFORMATS') RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'ADDRESSFORMATS', 1)
	INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'ADDRESSFORMATS')
	SET @intIDSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Standard address', N'STANDARD')
	SET @intIDSubSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	SELECT @intIDSubSection, F.[strKeyName], N'', N'System.String', F.[strFormat] FROM (
		SELECT N'NAME' AS [strKeyName], N'[{2}][? ][{0}][? ][{1}][?, ][{3}]' AS [strFormat]
		UNION ALL SELECT N'STREETADDRESS', N'[{4}][? ][{5}][!/][{6}]'
		UNION ALL SELECT N'CITYADDRESS', N'[{7}][? ][{8}]'
		UNION ALL SELECT N'POSTCODE', N'[{7}]'
		UNION ALL SELECT N'ADDRESS', N'[{4}][? ][{5}][!/][{6}][!, ][{7}][! ][{8}]'
		UNION ALL SELECT N'FULLADDRESS', N'[{2}][? ][{0}][? ][{1}][?, ][{3}][!' + NCHAR(10) + N'][{11}][!' + NCHAR(10) + N'][{4}][? ][{5}][!/][{6}][!' + NCHAR(10) + N'][{7}][? ][{8}]') F
GO

/* =============================================================================================
	Accounts (Designer module 002): the shop's first customers, a person (novak) and a firm
	(firma), each with its subject and contact address, in the customer role (1); run at the end
	of spInsertShopStartData
============================================================================================= */
CREATE PROCEDURE [dbo].[spInsertAccountSeed]
AS
SET NOCOUNT ON
	DECLARE @intIDNest int
	DECLARE @intIDCountry int
	DECLARE @intIDAddress int
	DECLARE @intIDFirm int
	DECLARE @intIDSubject int
	DECLARE @intIDRightsHolder int

	EXEC [dbo].[spInsertAddressFormats]
	IF EXISTS (SELECT A.[intIDAccount] FROM [dbo].[Account] A INNER JOIN [dbo].[ISObject] I ON I.[intIDISObject] = A.[intIDISObject] WHERE I.[bitBuiltIn] = 0) RETURN
	SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'
	SELECT TOP 1 @intIDCountry = [intIDCountry] FROM [dbo].[Country] ORDER BY [intIDCountry]

	/* the person */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (8, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000011', 1)
	INSERT INTO [dbo].[Address] ([intIDISObject], [strFirstName], [strSurname], [strStreet], [strStreetNo], [strCity], [strZipCode], [strEmail], [strPhone], [intIDCountry])
	VALUES (SCOPE_IDENTITY(), N'Jan', N'Novák', N'Zahradní', N'12', N'Praha', N'11000', N'jan.novak@example.com', N'+420 123 456 789', @intIDCountry)
	SET @intIDAddress = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000012', 1)
	INSERT INTO [dbo].[Subject] ([intIDISObject], [intIDContactAddress]) VALUES (SCOPE_IDENTITY(), @intIDAddress)
	SET @intIDSubject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (1)
	SET @intIDRightsHolder = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (1, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000013', 1)
	INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [datPasswordChanged], [intLoginAttempts], [intIDRightsHolder], [intIDSubject], [intIDRole], [datRegistrationDate])
	VALUES (SCOPE_IDENTITY(), N'novak', GETDATE(), 0, @intIDRightsHolder, @intIDSubject, 1, GETDATE())

	/* the firm */
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (8, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000021', 1)
	INSERT INTO [dbo].[Address] ([intIDISObject], [strFirstName], [strSurname], [strStreet], [strStreetNo], [strCity], [strZipCode], [strEmail], [intIDCountry], [strFirmName], [strCompanyID], [strTaxID])
	VALUES (SCOPE_IDENTITY(), N'Eva', N'Malá', N'Polní', N'3', N'Brno', N'60200', N'info@zahradnictvi.example.com', @intIDCountry, N'Zahradnictví Malá s.r.o.', N'12345678', N'CZ12345678')
	SET @intIDAddress = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (7, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000022', 1)
	INSERT INTO [dbo].[Firm] ([intIDISObject], [strCompanyName], [strCompanyID], [strTaxID], [intIDFirmAddress], [bitTaxPayer])
	VALUES (SCOPE_IDENTITY(), N'Zahradnictví Malá s.r.o.', N'12345678', N'CZ12345678', @intIDAddress, 1)
	SET @intIDFirm = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (5, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000023', 1)
	INSERT INTO [dbo].[Subject] ([intIDISObject], [intIDContactAddress], [intIDFirm]) VALUES (SCOPE_IDENTITY(), @intIDAddress, @intIDFirm)
	SET @intIDSubject = SCOPE_IDENTITY()
	INSERT INTO [dbo].[RightsHolder] ([intHolderType]) VALUES (1)
	SET @intIDRightsHolder = SCOPE_IDENTITY()
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (1, @intIDNest, GETDATE(), GETDATE(), 0, 0, N'0d0e0000000040008000000000000024', 1)
	INSERT INTO [dbo].[Account] ([intIDISObject], [strUsername], [datPasswordChanged], [intLoginAttempts], [intIDRightsHolder], [intIDSubject], [intIDRole], [datRegistrationDate])
	VALUES (SCOPE_IDENTITY(), N'firma', GETDATE(), 0, @intIDRightsHolder, @intIDSubject, 1, GETDATE())
GO

/* =============================================================================================
	Loyalty accounts (Designer module 075): the price formats of the currencies (section
	CURRENCYFORMATS, subsection = the currency's format name, key PRICE), which
	Currency.PriceWithCurrencyFormat reads; an empty value takes the default
============================================================================================= */
SET NOCOUNT ON
DECLARE @intIDNest int
DECLARE @intIDSection int

IF NOT EXISTS (SELECT [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server')
	INSERT INTO [dbo].[Nest] ([strTextID], [intUseBuyingPriceListInPriceCalculations]) VALUES (N'Server', 0)
SELECT @intIDNest = [intIDNest] FROM [dbo].[Nest] WHERE [strTextID] = N'Server'

IF NOT EXISTS (SELECT [intIDGlobalSettSection] FROM [dbo].[GlobalSettSection] WHERE [strSectionCode] = N'CURRENCYFORMATS')
BEGIN
	INSERT INTO [dbo].[ISObject] ([intIDISObjectType], [intIDNest], [datCreatedOn], [datChangedOn], [bitIsDeleted], [bitBuiltIn], [strExternalID], [intVersionID])
	VALUES (16, @intIDNest, GETDATE(), GETDATE(), 0, 1, N'CURRENCYFORMATS', 1)
	INSERT INTO [dbo].[GlobalSettSection] ([intIDISObject], [strSectionCode]) VALUES (SCOPE_IDENTITY(), N'CURRENCYFORMATS')
	SET @intIDSection = SCOPE_IDENTITY()
	INSERT INTO [dbo].[GlobalSettSubSection] ([intIDGlobalSettSection], [strDescription], [strSubSectionCode]) VALUES (@intIDSection, N'Standard price format', N'STANDARD')
	INSERT INTO [dbo].[GlobalSettValue] ([intIDGlobalSettSubSection], [strKeyName], [strValue], [strValueType], [strDefaultValue])
	VALUES (SCOPE_IDENTITY(), N'PRICE', N'', N'System.String', N'"#,##0.";"#,##0.00";"{0} {1}"')
END
GO

/* =============================================================================================
	h083c (Orders module 083): read, create, update and delete of an order's payment and delivery
	methods and its optional fields
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_OrderPaymentMethod]
	@intIDOrderPaymentMethod int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrderPaymentMethod],
		T.[intIDISObject],
		T.[strNameForCust],
		T.[strNameForMerch],
		T.[numPriceExcludingFee],
		T.[numPriceExcludingFeeWithVAT],
		T.[numFee],
		T.[numFeeWithVAT],
		T.[numVATRate],
		T.[numPaidAmount],
		T.[datPaymentIssuedOn],
		T.[datPaymentAcceptedOn],
		T.[strVarSymbol],
		T.[intPaymentState],
		T.[intInnerPaymentState],
		T.[bitIssuedByCustomer],
		T.[intIDOrder],
		T.[intIDPaymentMethod],
		T.[bitRefused],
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
	FROM [dbo].[OrderPaymentMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDOrderPaymentMethod] = @intIDOrderPaymentMethod
GO

CREATE PROCEDURE [dbo].[sp_create_OrderPaymentMethod]
	@intIDISObject int,
	@strNameForCust nvarchar(4000),
	@strNameForMerch nvarchar(4000),
	@numPriceExcludingFee float,
	@numPriceExcludingFeeWithVAT float,
	@numFee float,
	@numFeeWithVAT float,
	@numVATRate float,
	@numPaidAmount float,
	@datPaymentIssuedOn datetime,
	@datPaymentAcceptedOn datetime,
	@strVarSymbol nvarchar(4000),
	@intPaymentState smallint,
	@intInnerPaymentState smallint,
	@bitIssuedByCustomer bit,
	@intIDOrder int,
	@intIDPaymentMethod int,
	@bitRefused bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[OrderPaymentMethod] ([intIDISObject], [strNameForCust], [strNameForMerch], [numPriceExcludingFee], [numPriceExcludingFeeWithVAT], [numFee], [numFeeWithVAT], [numVATRate], [numPaidAmount], [datPaymentIssuedOn], [datPaymentAcceptedOn], [strVarSymbol], [intPaymentState], [intInnerPaymentState], [bitIssuedByCustomer], [intIDOrder], [intIDPaymentMethod], [bitRefused])
	VALUES (@intIDISObject, @strNameForCust, @strNameForMerch, @numPriceExcludingFee, @numPriceExcludingFeeWithVAT, @numFee, @numFeeWithVAT, @numVATRate, @numPaidAmount, @datPaymentIssuedOn, @datPaymentAcceptedOn, @strVarSymbol, @intPaymentState, @intInnerPaymentState, ISNULL(@bitIssuedByCustomer, 0), @intIDOrder, @intIDPaymentMethod, ISNULL(@bitRefused, 0))
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderPaymentMethod]
	@intIDOrderPaymentMethod int,
	@strNameForCust nvarchar(4000),
	@strNameForMerch nvarchar(4000),
	@numPriceExcludingFee float,
	@numPriceExcludingFeeWithVAT float,
	@numFee float,
	@numFeeWithVAT float,
	@numVATRate float,
	@numPaidAmount float,
	@datPaymentIssuedOn datetime,
	@datPaymentAcceptedOn datetime,
	@strVarSymbol nvarchar(4000),
	@intPaymentState smallint,
	@intInnerPaymentState smallint,
	@bitIssuedByCustomer bit,
	@intIDOrder int,
	@intIDPaymentMethod int,
	@bitRefused bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[OrderPaymentMethod] SET
		[strNameForCust] = @strNameForCust,
		[strNameForMerch] = @strNameForMerch,
		[numPriceExcludingFee] = @numPriceExcludingFee,
		[numPriceExcludingFeeWithVAT] = @numPriceExcludingFeeWithVAT,
		[numFee] = @numFee,
		[numFeeWithVAT] = @numFeeWithVAT,
		[numVATRate] = @numVATRate,
		[numPaidAmount] = @numPaidAmount,
		[datPaymentIssuedOn] = @datPaymentIssuedOn,
		[datPaymentAcceptedOn] = @datPaymentAcceptedOn,
		[strVarSymbol] = @strVarSymbol,
		[intPaymentState] = @intPaymentState,
		[intInnerPaymentState] = @intInnerPaymentState,
		[bitIssuedByCustomer] = ISNULL(@bitIssuedByCustomer, 0),
		[intIDOrder] = @intIDOrder,
		[intIDPaymentMethod] = @intIDPaymentMethod,
		[bitRefused] = ISNULL(@bitRefused, 0)
	WHERE [intIDOrderPaymentMethod] = @intIDOrderPaymentMethod
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderPaymentMethod]
	@intIDOrderPaymentMethod int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[OrderPaymentMethod] WHERE [intIDOrderPaymentMethod] = @intIDOrderPaymentMethod
		DELETE FROM [dbo].[OrderPaymentMethod] WHERE [intIDOrderPaymentMethod] = @intIDOrderPaymentMethod
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[OrderPaymentMethod] WHERE [intIDOrderPaymentMethod] = @intIDOrderPaymentMethod)
GO

CREATE PROCEDURE [dbo].[sp_read_OrderDeliveryMethod]
	@intIDOrderDeliveryMethod int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrderDeliveryMethod],
		T.[intIDISObject],
		T.[strNameForCust],
		T.[strNameForMerch],
		T.[numPostageVATRate],
		T.[numPackingVATRate],
		T.[numPostagePrice],
		T.[numPostagePriceWithVAT],
		T.[numPackingPrice],
		T.[numPackingPriceWithVAT],
		T.[numSumPrice],
		T.[numSumPriceWithVAT],
		T.[intDeliveryState],
		T.[strPackagesInfo],
		T.[bitOriginallyConfirmedByCustomer],
		T.[bitDeliveryCancelled],
		T.[intIDOrder],
		T.[intIDDeliveryMethod],
		T.[strShippingCode],
		T.[strIDDeliveryPoint],
		T.[strDeliveryPointName],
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
	FROM [dbo].[OrderDeliveryMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE T.[intIDOrderDeliveryMethod] = @intIDOrderDeliveryMethod
GO

/* the nested records of the exchange's customers and orders (their subject, firm and addresses, the order's items,
   payment and delivery), read by their external ID as the exchange loads them, and the keys of the order's items,
   payments and deliveries by their external IDs (READIDS), which the exchange pairs a collection's records by */
CREATE PROCEDURE [dbo].[sp_read_Subject_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDSubject int
	SELECT @intIDSubject = T.[intIDSubject] FROM [dbo].[Subject] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_Subject] @intIDSubject
GO
CREATE PROCEDURE [dbo].[sp_read_Firm_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDFirm int
	SELECT @intIDFirm = T.[intIDFirm] FROM [dbo].[Firm] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_Firm] @intIDFirm
GO
CREATE PROCEDURE [dbo].[sp_read_Address_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDAddress int
	SELECT @intIDAddress = T.[intIDAddress] FROM [dbo].[Address] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_Address] @intIDAddress
GO
CREATE PROCEDURE [dbo].[sp_read_OrderedProduct_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDOrderedProduct int
	SELECT @intIDOrderedProduct = T.[intIDOrderedProduct] FROM [dbo].[OrderedProduct] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_OrderedProduct] @intIDOrderedProduct
GO
CREATE PROCEDURE [dbo].[sp_read_OrderPaymentMethod_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDOrderPaymentMethod int
	SELECT @intIDOrderPaymentMethod = T.[intIDOrderPaymentMethod] FROM [dbo].[OrderPaymentMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_OrderPaymentMethod] @intIDOrderPaymentMethod
GO
CREATE PROCEDURE [dbo].[sp_read_OrderDeliveryMethod_ByExternalID]
	@ExternalID nvarchar(100),
	@NestID int
AS
SET NOCOUNT ON
	DECLARE @intIDOrderDeliveryMethod int
	SELECT @intIDOrderDeliveryMethod = T.[intIDOrderDeliveryMethod] FROM [dbo].[OrderDeliveryMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
	WHERE ISO.[strExternalID] = @ExternalID AND ISO.[intIDNest] = @NestID AND ISO.[bitIsDeleted] = 0
	EXEC [dbo].[sp_read_OrderDeliveryMethod] @intIDOrderDeliveryMethod
GO
CREATE PROCEDURE [dbo].[sp_read_OrderedProduct_IDs]
AS
SET NOCOUNT ON
	SELECT T.[intIDOrderedProduct], ISO.[strExternalID] FROM [dbo].[OrderedProduct] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
GO
CREATE PROCEDURE [dbo].[sp_read_OrderPaymentMethod_IDs]
AS
SET NOCOUNT ON
	SELECT T.[intIDOrderPaymentMethod], ISO.[strExternalID] FROM [dbo].[OrderPaymentMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
GO
CREATE PROCEDURE [dbo].[sp_read_OrderDeliveryMethod_IDs]
AS
SET NOCOUNT ON
	SELECT T.[intIDOrderDeliveryMethod], ISO.[strExternalID] FROM [dbo].[OrderDeliveryMethod] T
		INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = T.[intIDISObject]
GO

CREATE PROCEDURE [dbo].[sp_create_OrderDeliveryMethod]
	@intIDISObject int,
	@strNameForCust nvarchar(4000),
	@strNameForMerch nvarchar(4000),
	@numPostageVATRate float,
	@numPackingVATRate float,
	@numPostagePrice float,
	@numPostagePriceWithVAT float,
	@numPackingPrice float,
	@numPackingPriceWithVAT float,
	@numSumPrice float,
	@numSumPriceWithVAT float,
	@intDeliveryState smallint,
	@strPackagesInfo nvarchar(4000),
	@bitOriginallyConfirmedByCustomer bit,
	@bitDeliveryCancelled bit,
	@intIDOrder int,
	@intIDDeliveryMethod int,
	@strShippingCode nvarchar(4000),
	@strIDDeliveryPoint nvarchar(4000),
	@strDeliveryPointName nvarchar(4000)
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[OrderDeliveryMethod] ([intIDISObject], [strNameForCust], [strNameForMerch], [numPostageVATRate], [numPackingVATRate], [numPostagePrice], [numPostagePriceWithVAT], [numPackingPrice], [numPackingPriceWithVAT], [numSumPrice], [numSumPriceWithVAT], [intDeliveryState], [strPackagesInfo], [bitOriginallyConfirmedByCustomer], [bitDeliveryCancelled], [intIDOrder], [intIDDeliveryMethod], [strShippingCode], [strIDDeliveryPoint], [strDeliveryPointName])
	VALUES (@intIDISObject, @strNameForCust, @strNameForMerch, @numPostageVATRate, @numPackingVATRate, @numPostagePrice, @numPostagePriceWithVAT, @numPackingPrice, @numPackingPriceWithVAT, @numSumPrice, @numSumPriceWithVAT, @intDeliveryState, @strPackagesInfo, ISNULL(@bitOriginallyConfirmedByCustomer, 0), ISNULL(@bitDeliveryCancelled, 0), @intIDOrder, @intIDDeliveryMethod, @strShippingCode, @strIDDeliveryPoint, @strDeliveryPointName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderDeliveryMethod]
	@intIDOrderDeliveryMethod int,
	@strNameForCust nvarchar(4000),
	@strNameForMerch nvarchar(4000),
	@numPostageVATRate float,
	@numPackingVATRate float,
	@numPostagePrice float,
	@numPostagePriceWithVAT float,
	@numPackingPrice float,
	@numPackingPriceWithVAT float,
	@numSumPrice float,
	@numSumPriceWithVAT float,
	@intDeliveryState smallint,
	@strPackagesInfo nvarchar(4000),
	@bitOriginallyConfirmedByCustomer bit,
	@bitDeliveryCancelled bit,
	@intIDOrder int,
	@intIDDeliveryMethod int,
	@strShippingCode nvarchar(4000),
	@strIDDeliveryPoint nvarchar(4000),
	@strDeliveryPointName nvarchar(4000)
AS
SET NOCOUNT ON
	UPDATE [dbo].[OrderDeliveryMethod] SET
		[strNameForCust] = @strNameForCust,
		[strNameForMerch] = @strNameForMerch,
		[numPostageVATRate] = @numPostageVATRate,
		[numPackingVATRate] = @numPackingVATRate,
		[numPostagePrice] = @numPostagePrice,
		[numPostagePriceWithVAT] = @numPostagePriceWithVAT,
		[numPackingPrice] = @numPackingPrice,
		[numPackingPriceWithVAT] = @numPackingPriceWithVAT,
		[numSumPrice] = @numSumPrice,
		[numSumPriceWithVAT] = @numSumPriceWithVAT,
		[intDeliveryState] = @intDeliveryState,
		[strPackagesInfo] = @strPackagesInfo,
		[bitOriginallyConfirmedByCustomer] = ISNULL(@bitOriginallyConfirmedByCustomer, 0),
		[bitDeliveryCancelled] = ISNULL(@bitDeliveryCancelled, 0),
		[intIDOrder] = @intIDOrder,
		[intIDDeliveryMethod] = @intIDDeliveryMethod,
		[strShippingCode] = @strShippingCode,
		[strIDDeliveryPoint] = @strIDDeliveryPoint,
		[strDeliveryPointName] = @strDeliveryPointName
	WHERE [intIDOrderDeliveryMethod] = @intIDOrderDeliveryMethod
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderDeliveryMethod]
	@intIDOrderDeliveryMethod int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	IF ISNULL(@bitforceDelete, 0) = 1
	BEGIN
		DECLARE @intIDISObject int
		SELECT @intIDISObject = [intIDISObject] FROM [dbo].[OrderDeliveryMethod] WHERE [intIDOrderDeliveryMethod] = @intIDOrderDeliveryMethod
		DELETE FROM [dbo].[OrderDeliveryMethod] WHERE [intIDOrderDeliveryMethod] = @intIDOrderDeliveryMethod
		DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] = @intIDISObject
	END
	ELSE
		UPDATE [dbo].[ISObject] SET [bitIsDeleted] = 1, [datChangedOn] = GETDATE(), [intVersionID] = [intVersionID] + 1
		WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[OrderDeliveryMethod] WHERE [intIDOrderDeliveryMethod] = @intIDOrderDeliveryMethod)
GO

CREATE PROCEDURE [dbo].[sp_read_OrderOptionalField]
	@intIDOrderOptionalField int
AS
SET NOCOUNT ON
	SELECT
		T.[intIDOrderOptionalField],
		T.[strName],
		T.[strValue],
		T.[intIDOrder]
	FROM [dbo].[OrderOptionalField] T
	WHERE T.[intIDOrderOptionalField] = @intIDOrderOptionalField
GO

CREATE PROCEDURE [dbo].[sp_create_OrderOptionalField]
	@strName nvarchar(4000),
	@strValue nvarchar(4000),
	@intIDOrder int
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[OrderOptionalField] ([strName], [strValue], [intIDOrder])
	VALUES (@strName, @strValue, @intIDOrder)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_OrderOptionalField]
	@intIDOrderOptionalField int,
	@strName nvarchar(4000),
	@strValue nvarchar(4000),
	@intIDOrder int
AS
SET NOCOUNT ON
	UPDATE [dbo].[OrderOptionalField] SET
		[strName] = @strName,
		[strValue] = @strValue,
		[intIDOrder] = @intIDOrder
	WHERE [intIDOrderOptionalField] = @intIDOrderOptionalField
GO

CREATE PROCEDURE [dbo].[sp_delete_OrderOptionalField]
	@intIDOrderOptionalField int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[OrderOptionalField] WHERE [intIDOrderOptionalField] = @intIDOrderOptionalField
GO

/* =============================================================================================
	004 / 003 auction module: procedures of Quaretix.InShop.Modules.Aukro (its tables are at the end
	of installdb.sql). Objects with an ISObject (provider 7001, auction 7002, deal 7003) are marked
	deleted unless @bitforceDelete. spInstallAukroProvider (the shop's auction site account in the
	"Server" nest) runs after spInsertBasicAppData.
============================================================================================= */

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

/* =============================================================================================
	h082 (Money S5 connector module 082): the switch from the old connection
	(017 MoneyS5ConnectorConvertor): the shop's product of a catalogue number and the shop's
	account of a user name, each as the object's unique id (ISObject.strExternalID)
============================================================================================= */
CREATE PROCEDURE [dbo].[moneyS5_convert_product]
	@catalogueNumber nvarchar(4000)
AS
SET NOCOUNT ON
	SELECT TOP 1 ISO.[strExternalID]
	FROM [dbo].[Product] P
	INNER JOIN [dbo].[ProductBase] PB ON PB.[intIDProductBase] = P.[intIDProductBase]
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = P.[intIDISObject]
	WHERE PB.[strCatalogueNumber] = @catalogueNumber AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[moneyS5_convert_customer]
	@userName nvarchar(100)
AS
SET NOCOUNT ON
	SELECT TOP 1 ISO.[strExternalID]
	FROM [dbo].[Account] A
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = A.[intIDISObject]
	WHERE A.[strUsername] = @userName AND ISO.[bitIsDeleted] = 0
GO

/* =============================================================================================
	Money S3 connector module (080): the switch from the old connection (017 MoneyConnectorConvertor):
	the shop's product of a catalogue number (@ides, Money's own id, is not held by the shop) and the
	shop's account of a user name, company number, tax number or e-mail, in that order, each as the
	object's unique id (ISObject.strExternalID)
============================================================================================= */
CREATE PROCEDURE [dbo].[money_convert_product]
	@catalogueNumber nvarchar(4000),
	@ides nvarchar(4000)
AS
SET NOCOUNT ON
	SELECT TOP 1 ISO.[strExternalID]
	FROM [dbo].[Product] P
	INNER JOIN [dbo].[ProductBase] PB ON PB.[intIDProductBase] = P.[intIDProductBase]
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = P.[intIDISObject]
	WHERE PB.[strCatalogueNumber] = @catalogueNumber AND ISO.[bitIsDeleted] = 0
GO

CREATE PROCEDURE [dbo].[money_convert_customer]
	@ic nvarchar(4000),
	@dic nvarchar(4000),
	@email nvarchar(4000),
	@userName nvarchar(100)
AS
SET NOCOUNT ON
	SELECT TOP 1 ISO.[strExternalID]
	FROM [dbo].[Account] A
	INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = A.[intIDISObject]
	LEFT JOIN [dbo].[Subject] S ON S.[intIDSubject] = A.[intIDSubject]
	LEFT JOIN [dbo].[Firm] F ON F.[intIDFirm] = S.[intIDFirm]
	LEFT JOIN [dbo].[Address] AD ON AD.[intIDAddress] = S.[intIDContactAddress]
	WHERE ISO.[bitIsDeleted] = 0
		AND (A.[strUsername] = @userName OR (@ic <> N'' AND F.[strCompanyID] = @ic)
			OR (@dic <> N'' AND F.[strTaxID] = @dic) OR (@email <> N'' AND AD.[strEmail] = @email))
	ORDER BY CASE WHEN A.[strUsername] = @userName THEN 0 WHEN F.[strCompanyID] = @ic THEN 1 WHEN F.[strTaxID] = @dic THEN 2 ELSE 3 END
GO

/* =============================================================================================
	Inlevels (the placements of a product in catalogue levels, 007 Inlevels): read, create,
	update, delete by its row key
============================================================================================= */
CREATE PROCEDURE [dbo].[sp_read_Inlevels]
	@intIDRow int
AS
SET NOCOUNT ON
	SELECT T.[intIDRow], T.[intIDLevel], T.[intIDProduct], T.[bitInherited], T.[bitHidden], T.[bitSaleForbidden]
	FROM [dbo].[Inlevels] T
	WHERE T.[intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_create_Inlevels]
	@intIDLevel int,
	@intIDProduct int,
	@bitInherited bit,
	@bitHidden bit,
	@bitSaleForbidden bit
AS
SET NOCOUNT ON
	INSERT INTO [dbo].[Inlevels] ([intIDLevel], [intIDProduct], [bitInherited], [bitHidden], [bitSaleForbidden])
	VALUES (@intIDLevel, @intIDProduct, @bitInherited, @bitHidden, @bitSaleForbidden)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE [dbo].[sp_update_Inlevels]
	@intIDRow int,
	@intIDLevel int,
	@intIDProduct int,
	@bitInherited bit,
	@bitHidden bit,
	@bitSaleForbidden bit
AS
SET NOCOUNT ON
	UPDATE [dbo].[Inlevels] SET
		[intIDLevel] = @intIDLevel,
		[intIDProduct] = @intIDProduct,
		[bitInherited] = @bitInherited,
		[bitHidden] = @bitHidden,
		[bitSaleForbidden] = @bitSaleForbidden
	WHERE [intIDRow] = @intIDRow
GO

CREATE PROCEDURE [dbo].[sp_delete_Inlevels]
	@intIDRow int,
	@bitforceDelete bit = 0
AS
SET NOCOUNT ON
	DELETE FROM [dbo].[Inlevels] WHERE [intIDRow] = @intIDRow
GO
