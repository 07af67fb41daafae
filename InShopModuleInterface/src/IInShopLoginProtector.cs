using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Modules
{      
    /// <summary>
    /// Ochrana proti opakovanému přihlášení do systému
    /// </summary>
    public interface IInShopLoginProtector
    {
        /// <summary>
        /// Takes the shop manager and a path. It should be called before the CanLogin and Write
        /// methods.
        /// </summary>
        void Initialize(IBaseShopManager shopManager, string path);
        /// <summary>
        /// Může se ten, kdo přichází z IPAddress přihlašovat do aplikace?
        /// </summary>
        /// <param name="IPAddress">IP adresa, ze které se pokusí přihlásit</param>
        bool CanLogin(string IPAddress);
        /// <summary>
        /// Adds the user name to the check, so IP address and account can be judged together.
        /// </summary>
        bool CanLogin(string IPAddress, string UserName);
        /// <summary>
        /// Checks by account alone, with no IP address.
        /// </summary>
        bool CanLogin(Account account);
       

        /// <summary>
        /// Jakýkoliv z neúspěšných pokusů přihlášení zapíše
        /// </summary>
        /// <param name="Username">UserName</param>
        /// <param name="Password">Heslo</param>
        /// <param name="IPAddress">IP adresa pokusu</param>
        void WriteFailedLogin(string Username, string Password, string IPAddress);
        /// <summary>
        /// Records a failure without an IP address.
        /// </summary>
        void WriteFailedLogin(string Username, string Password);
        /// <summary>
        /// Jakýkoliv z úspěšných pokusů přihlášení zapíše
        /// </summary>
        /// <param name="account">Přihlášený účet</param>
        /// <param name="IPAddress">IP adresa pokusu</param>
        void WriteSuccessLogin(Account account, string IPAddress);
        /// <summary>
        /// Records a success without an IP address.
        /// </summary>
        void WriteSuccessLogin( Account account);

        /// <summary>
        /// Je daný protector aktivní?
        /// </summary>
        bool IsEnabled { get; set; }
        
    }
}
