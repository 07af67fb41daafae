/*
 * Declares the exception types used across the shop layers. Each derives directly from
 * System.Exception with no shared base, so a catch clause must name the exact type or catch
 * Exception itself. Only ESpamForm adds a member; the others differ only in which constructors
 * they expose, which decides whether a throw site can attach a message, an inner exception or
 * both. Parameterless constructors leave Message at the runtime's default text, so such types
 * carry meaning only through their type.
 */
using System;

namespace Quaretix.InShop.Misc.Exceptions
{
    /// <summary>
    /// Has only a parameterless constructor, so no detail about the collection can travel in the
    /// exception itself.
    /// </summary>
    public class ECollectionRefreshNotSupported : Exception { public ECollectionRefreshNotSupported() : base() { } }
	/// <summary>
	/// EAccountNotFound, EBadNewPassCode, EAccountNotEditable and ESubjectIsNull are parameterless
	/// only, so their Message is always the runtime default.
	/// </summary>
	public class EAccountNotFound: Exception
	{
		public EAccountNotFound(): base()  {}
	}
    public class EBadNewPassCode : Exception { public EBadNewPassCode() : base() { } }
	public class EAccountNotEditable: Exception
	{
		public EAccountNotEditable(): base()  {}
	}
	public class ESubjectIsNull: Exception
	{
		public ESubjectIsNull(): base()  {}
    }
    /// <summary>
    /// SelectedPropertyValue throws this with the name of the violated lower bound, "FromNumber" or
    /// "DateFrom", as the message.
    /// </summary>
    public class EPropertyValueOverRange : Exception
    {
        public EPropertyValueOverRange(string message)
            : base(message)
        { }
        public EPropertyValueOverRange() : base() { }
    }
    /// <summary>
    /// Offers a message overload and a bare one but no inner-exception overload, so a wrapped cause
    /// has to be folded into the message text.
    /// </summary>
    public class EOnlinePaymentNotInConfig : Exception
    {
        public EOnlinePaymentNotInConfig(string message)
            : base(message)
        { }
        public EOnlinePaymentNotInConfig() : base() { }
    }
	/// <summary>
	/// One of the types here with all three standard constructors, so it can wrap an underlying
	/// failure while keeping its stack through InnerException.
	/// </summary>
	public class EAttributesMissing: Exception
	{
        public EAttributesMissing(string message, Exception innerException) : base(message, innerException) { }
		public EAttributesMissing(String message): base(message)  {}
		public EAttributesMissing(): base() {}		
	}
	/// <summary>
	/// ENetVersionNotsupported, EPrimaryKeyIsNull, EPropertyMissing, EProcedureMissing and
	/// EInvalidReferField each take an optional message but cannot wrap an inner exception.
	/// </summary>
	public class ENetVersionNotsupported : Exception
	{
		public ENetVersionNotsupported(String message) : base(message) {}
		public ENetVersionNotsupported(): base()  {}
	}
	public class EPrimaryKeyIsNull: Exception
	{
		public EPrimaryKeyIsNull(String message): base(message) {}
		public EPrimaryKeyIsNull(): base()  {}
	}
	public class EPropertyMissing: Exception
	{
		public EPropertyMissing(String message): base(message) {}
		public EPropertyMissing(): base()  {}
	}
	public class EProcedureMissing: Exception
	{
		public EProcedureMissing(String message): base(message) {}
		public EProcedureMissing(): base() {}
	}
    /// <summary>
    /// Takes a message or nothing. It records nothing about the versions involved beyond what the
    /// thrower writes into the message.
    /// </summary>
    public class EObjectOldVersion : Exception
    {
        public EObjectOldVersion(String message) : base(message) { }
        public EObjectOldVersion() : base() { }
    }
	public class EInvalidReferField: Exception
	{
		public EInvalidReferField(String message): base(message) {}
		public EInvalidReferField(): base() {}
	}
    /// <summary>
    /// Has only an inner-exception constructor, and the message is copied from that inner
    /// exception. When it is null, String.Empty is used, so new EInvalidPassword(null) has an empty
    /// Message and no InnerException.
    /// </summary>
    public class EInvalidPassword : Exception
    {
        public EInvalidPassword(Exception innerException)
            : base((innerException == null) ? String.Empty : innerException.Message ,innerException)
        { }
    }
    /// <summary>
    /// Same pattern as EInvalidPassword: Message mirrors the wrapped exception's Message and is
    /// empty when none is given.
    /// </summary>
    public class ERegistrationNotAllowed : Exception
    {
        public ERegistrationNotAllowed(Exception innerException)
            : base((innerException == null) ? String.Empty : innerException.Message, innerException)
        { }
    }
    /// <summary>
    /// Has both forms: it can wrap a cause, copying its Message (empty for null), or take a message
    /// directly.
    /// </summary>
    public class EForbiddenAddItemToCart : Exception
    {
        public EForbiddenAddItemToCart(Exception innerException)
            : base((innerException == null) ? String.Empty : innerException.Message, innerException)
        { }
        public EForbiddenAddItemToCart(String message) : base(message) { }
    }
    /// <summary>
    /// Wrap-only like EInvalidPassword, so throwing it always requires an argument, even if that
    /// argument is null.
    /// </summary>
    public class EUserNameIsLong : Exception
    {
        public EUserNameIsLong(Exception innerException)
            : base((innerException == null) ? String.Empty : innerException.Message, innerException)
        { }
    }
    public class ENotIdenticalPasswords : Exception
    {
        public ENotIdenticalPasswords() : base() { }
    }
    /// <summary>
    /// The single constructor takes both a message and an inner exception, so a throw site must
    /// supply both, though the inner exception may be null.
    /// </summary>
    public class ESQLError : Exception
    {
        public ESQLError(string message, System.Exception InnerException)
            : base(message, InnerException)
        {
        }
    }
    /// <summary>
    /// Likewise requires a message and an inner exception.
    /// </summary>
    public class ESubItemTypeUnKnown : Exception
    {
        public ESubItemTypeUnKnown(String message, Exception ex): base(message, ex) {}
    }
    /// <summary>
    /// Requires a message; there is no parameterless form.
    /// </summary>
    public class EUserAlreadyLogin: Exception
    {
        public EUserAlreadyLogin(String message): base(message){}
    }

    /// <summary>
    /// ESessionAlreadyConnected and ESessionDeactivated likewise carry no data.
    /// </summary>
    public class ESessionAlreadyConnected : Exception
    {
        public ESessionAlreadyConnected(): base() { }
    }
    public class ESessionDeactivated : Exception
    {
        public ESessionDeactivated() : base() { }
    }

	/// <summary>
	/// Every type from EUserNotLogin through EMissingEntry exposes only a parameterless
	/// constructor, so callers cannot attach detail text.
	/// </summary>
	public class EUserNotLogin: Exception
	{
		public EUserNotLogin(): base() {}
	}
	public class EDisabledAccount: Exception
	{
		public EDisabledAccount(): base() {}
	}
	public class EAccountHasNotRight: Exception
	{
		public EAccountHasNotRight(): base() {}
	}
	public class EAccountAlreadyExists: Exception
	{
		public EAccountAlreadyExists(): base() {}
	}
	public class EPropertyNodDefined: Exception
	{
		public EPropertyNodDefined(): base() {}
	}
	public class EMissingEntry: Exception
	{
		public EMissingEntry(): base() {}
	}
	/// <summary>
	/// Unlike its neighbours, this type accepts an optional message.
	/// </summary>
	public class ENotValidEntry: Exception
	{
		public ENotValidEntry(): base() {}
		public ENotValidEntry(String Message): base(Message) {}
	}
    public class EInvalidCaptcha : Exception
    {
        public EInvalidCaptcha()
            : base()
        {
        }
    }

    /// <summary>
    /// Stores the reason in the public Reason field and calls the parameterless base constructor,
    /// so Message stays at the default text. Handlers must read Reason to learn why it was thrown.
    /// </summary>
    public class ESpamForm : Exception
    {
        public string Reason;
        public ESpamForm(string reason)
        {
            Reason = reason;
        }
    }

    public class EPropertyNotFound : Exception
    {
        public EPropertyNotFound(String message) : base(message) { }
        public EPropertyNotFound(): base() { }
    }
    
    /// <summary>
    /// EActiveLanguageNotSet, ENoLanguageForProfile and EDeliveryAddressEmpty take no arguments.
    /// </summary>
    public class EActiveLanguageNotSet : Exception
    {
        public EActiveLanguageNotSet() : base() { }
    }
    public class ENoLanguageForProfile : Exception
    {
        public ENoLanguageForProfile() : base() { }
    }
    public class EDeliveryAddressEmpty : Exception
    {
        public EDeliveryAddressEmpty(): base() {}
    }
    public class ESQLQueryForCollectionNotFound : Exception
    {
        public ESQLQueryForCollectionNotFound(String message): base(message) {}
        public ESQLQueryForCollectionNotFound() : base() { }
    }
    /// <summary>
    /// Offers message, message-with-inner and bare constructors, so a caught exception can be
    /// attached as InnerException.
    /// </summary>
    public class EGlobalSetSubSectionMissing : Exception
    {
        public EGlobalSetSubSectionMissing(String message) : base(message) { }
        public EGlobalSetSubSectionMissing(String message, Exception InnerException) : base(message, InnerException) { }
        public EGlobalSetSubSectionMissing() : base() { }
    }
    public class EPropertyRefinementExists : Exception
    {
        public EPropertyRefinementExists(String message) : base(message) { }
        public EPropertyRefinementExists() : base() { }
    }
    public class EInValidIntervalValues : Exception
    {
        public EInValidIntervalValues(String message) : base(message) { }
        public EInValidIntervalValues() : base() { }
    }
    public class EExternalIDAlreadySet : Exception
    {
        public EExternalIDAlreadySet(String message) : base(message) { }
        public EExternalIDAlreadySet() : base() { }
    }
    /// <summary>
    /// EInvalidPropertyName, EDeleteBuiltInObject, EDuplicatedExternalID, EFieldValueUnknown and
    /// EStateNotAvalaible all share the same three constructors: message, none, and message with
    /// inner exception.
    /// </summary>
    public class EInvalidPropertyName : Exception
    {
        public EInvalidPropertyName(String message) : base(message) { }
        public EInvalidPropertyName() : base() { }
        public EInvalidPropertyName(String message, Exception innerException) : base(message, innerException) { }
    }
    public class EDeleteBuiltInObject : Exception
    {
        public EDeleteBuiltInObject(String message) : base(message) { }
        public EDeleteBuiltInObject() : base() { }
        public EDeleteBuiltInObject(String message, Exception innerException) : base(message, innerException) { }
    }
    public class ELevelHasNotDepartment : Exception
    {
        public ELevelHasNotDepartment(String message) : base(message) { }
        public ELevelHasNotDepartment() : base() { }
    }
    public class ELevelHasNotCategorization : Exception
    {
        public ELevelHasNotCategorization(String message) : base(message) { }
        public ELevelHasNotCategorization() : base() { }
    }
    public class ERecodSetDataMissing : Exception
    {
        public ERecodSetDataMissing(String message) : base(message) { }
        public ERecodSetDataMissing() : base() { }
    }
    public class EObjectNotSupportXmlImport : Exception
    {
        public EObjectNotSupportXmlImport(String message) : base(message) { }
        public EObjectNotSupportXmlImport() : base() { }
    }
    public class EDuplicatedExternalID : Exception
    {
        public EDuplicatedExternalID(String message) : base(message) { }
        public EDuplicatedExternalID() : base() { }
        public EDuplicatedExternalID(String message, Exception innerException) : base(message, innerException) { }
    }
    public class EFieldValueUnknown : Exception
    {
        public EFieldValueUnknown(String message) : base(message) { }
        public EFieldValueUnknown() : base() { }
        public EFieldValueUnknown(String message, Exception innerException) : base(message, innerException) { }
    }
    public class EStateNotAvalaible : Exception
    {
        public EStateNotAvalaible(String message) : base(message) { }
        public EStateNotAvalaible() : base() { }
        public EStateNotAvalaible(String message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Parameterless only, as is EdbItmNotExists below.
    /// </summary>
    public class EdbExists : Exception
    {
        public EdbExists() : base() { }
    }

    /// <summary>
    /// Exposes all three constructor shapes: message, message with inner exception, and none.
    /// </summary>
    public class EExchangeItemMissing : Exception
    {
        public EExchangeItemMissing(String message) : base(message) { }
        public EExchangeItemMissing(String message, Exception innerException) : base(message, innerException) { }
        public EExchangeItemMissing() : base() { }
    }

    public class EdbItmNotExists : Exception
    {
        public EdbItmNotExists() : base() { }
    }

    public class ETemplateUsageTypeNotFound: Exception
    {
        public ETemplateUsageTypeNotFound(): base(){}
    }
    public class EObjectAlreadyExists : Exception
    {
        public EObjectAlreadyExists() : base() { }
    }

    /// <summary>
    /// From here through EAsociativeObjectnodeDefined, each type takes an optional message and
    /// nothing else.
    /// </summary>
    public class EPrimaryObjectsNotSaved : Exception
    {
        public EPrimaryObjectsNotSaved(String message) : base(message) { }
        public EPrimaryObjectsNotSaved() : base() { }
    }
    public class EPrimaryObjectsNotAssigned : Exception
    {
        public EPrimaryObjectsNotAssigned(String message) : base(message) { }
        public EPrimaryObjectsNotAssigned() : base() { }
    }
    public class EObjectNotInserted : Exception
    {
        public EObjectNotInserted(String message) : base(message) { }
        public EObjectNotInserted() : base() { }
    }
    public class EAsociativeObjectnodeDefined : Exception
    {
        public EAsociativeObjectnodeDefined(String message) : base(message) { }
        public EAsociativeObjectnodeDefined() : base() { }
    }
    /// <summary>
    /// The only constructor requires a message.
    /// </summary>
    public class EProcedureNotSelected : Exception
    {
        public EProcedureNotSelected(String message) : base(message) { }
    }
    public class EDeleteOwnAccount : Exception
    {
        public EDeleteOwnAccount() : base() { }
    }

    public class EInvalidItemInCollection : Exception
    {
        public EInvalidItemInCollection(String message) : base(message) { }
        public EInvalidItemInCollection() : base() { }
    }
    public class EObjectOpenForReadOnly : Exception
    {
        public EObjectOpenForReadOnly() : base() { }
    }
    /// <summary>
    /// ENullObject has only the bare constructor; EObjectIsNull further down accepts messages and
    /// inner exceptions.
    /// </summary>
    public class ENullObject : Exception
    {
        public ENullObject()
            : base()
        {
        }
    }
    public class EConfigMissing : Exception
    {
        public EConfigMissing(String message) : base(message) { }
        public EConfigMissing() : base() { }
    }
    public class EItemTypeDeclarationError : Exception
    {
        public EItemTypeDeclarationError(String message) : base(message) { }
        public EItemTypeDeclarationError() : base() { }
    }
    public class EIdentityObjectMissing : Exception
    {
        public EIdentityObjectMissing() : base() { }
    }
    public class EActionResultIsNull : Exception
    {
        public EActionResultIsNull() : base() { }
    }

    /// <summary>
    /// Can carry a caught exception as InnerException alongside a message.
    /// </summary>
    public class EPaymentNotValidResponse : Exception
    {
        public EPaymentNotValidResponse(String message) : base(message) { }
        public EPaymentNotValidResponse() : base() { }
        public EPaymentNotValidResponse(String message, Exception innerException) : base(message, innerException) { }
    }

    public class ENoPaymentEnabled : Exception
    {
        public ENoPaymentEnabled() : base() { }
    }
    /// <summary>
    /// EObjectIsNull, ESelfBandedProduct and EInvalidRole use the full three-constructor set.
    /// </summary>
    public class EObjectIsNull : Exception
    {
        public EObjectIsNull(String message) : base(message) { }
        public EObjectIsNull() : base() { }
        public EObjectIsNull(String message, Exception innerException) : base(message, innerException) { }
    }
    public class ESelfBandedProduct : Exception
    {
        public ESelfBandedProduct(String message) : base(message) { }
        public ESelfBandedProduct() : base() { }
        public ESelfBandedProduct(String message, Exception innerException) : base(message, innerException) { }
    }

    public class EInvalidRole : Exception
    {
        public EInvalidRole(String message) : base(message) { }
        public EInvalidRole() : base() { }
        public EInvalidRole(String message, Exception innerException) : base(message, innerException) { }
    }
    /// <summary>
    /// ESenderEmailNotSet and ERecipientEmailNotSet take no arguments, so the missing address
    /// cannot be named in the exception.
    /// </summary>
    public class ESenderEmailNotSet : Exception
    {
        public ESenderEmailNotSet()
            : base()
        {
        }
    }
    public class ERecipientEmailNotSet : Exception
    {
        public ERecipientEmailNotSet()
            : base()
        {
        }
    }
    public class ENotValidZipOnPost : Exception
    {
        public ENotValidZipOnPost()
            : base()
        {
        }
    }
    public class ELayoutForPageIdentifierNotFound : Exception
    {
        public ELayoutForPageIdentifierNotFound()
            : base()
        {
        }
    }
    public class EBallotMultiple : Exception
    {
        public EBallotMultiple()
            : base()
        {
        }
    }
    public class EIncorrectInputFormat : Exception
    {
        public EIncorrectInputFormat()
            : base()
        {
        }
    }
    
    /// <summary>
    /// Takes an optional message, as does EInValidMailBody below; the neighbouring types in this
    /// block are parameterless.
    /// </summary>
    public class EInValidRecipientMail : Exception
    {
        public EInValidRecipientMail()
            : base()
        {
        }
        public EInValidRecipientMail(String message)
            : base(message)
        {
        }
    }

    public class EInValidMailBody : Exception
    {
        public EInValidMailBody()
            : base()
        {
        }
        public EInValidMailBody(String message)
            : base(message)
        {
        }
    }
    /// <summary>
    /// EConfigureNeeded and EQuickOrderFailure are parameterless only, so no detail about the
    /// failure can be carried in the exception.
    /// </summary>
    public class EConfigureNeeded : Exception
    {
        public EConfigureNeeded()
            : base()
        {
        }
    }
    public class EQuickOrderFailure : Exception
    {
        public EQuickOrderFailure()
            : base()
        {
        }
    }
}
