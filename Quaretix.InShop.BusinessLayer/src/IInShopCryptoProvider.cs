using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Rozhraní pro práci s šifrovanými vlastnostmi objektů.
    /// </summary>
    public interface IInShopCryptoProvider
    {
        /// <summary>
        /// Called before the other members are used; shopManager is passed as an untyped object.
        /// </summary>
        void Initialize(BusinessCore core, object shopManager);
        void RegisterAccount(Account account);

        /// <summary>
        /// These overloads take an explicit password; the others work without one.
        /// </summary>
        object EncryptProperty(BaseBusinessObject owner, string property, object value, string password);
        object DecryptProperty(BaseBusinessObject owner, string property, object value, string password);

        object EncryptProperty(BaseBusinessObject owner, string property, object value);
        object DecryptProperty(BaseBusinessObject owner, string property, object value);

		/// <summary>
		/// Optional method to be called when account password is changed.
		/// </summary>
		void PasswordChanged(Account account);

		/// <summary>
		/// Indicates if property needs encryption/decryption.
		/// </summary>
		bool NeedEncryption(BaseBusinessObject owner, string property);

		/// <summary>
		/// Indicates if given property value is encrypted with this crypto handler.
		/// </summary>
		bool getIsEncrypted(object value);
    }
}
