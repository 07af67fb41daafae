/*
 * Throttles logins in memory by counting failed attempts per IP address and per user name within a
 * sliding window. WriteFailedLogin stamps the time under an "ip:" key and a "user:" key. CanLogin
 * counts the stamps younger than BlockMinutes and refuses at MaxFailedLogins, and
 * WriteSuccessLogin drops the lists. The dictionary is static and locked, so all instances and
 * request threads share one count, while IsEnabled is per instance.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
  /// <summary>
  /// Zakladni ochrana prihlaseni (bez vlastni assembly v sekci Shop.LoginProtector):
  /// po MaxFailedLogins neuspesnych pokusech z jedne IP adresy nebo na jeden ucet
  /// v poslednich BlockMinutes minutach se dalsi prihlaseni nepovoli.
  /// Pokusy se drzi v pameti aplikace.
  /// </summary>
  public class BaseLoginProtector : IInShopLoginProtector
  {
    public const int MaxFailedLogins = 5;
    public const int BlockMinutes = 15;

    /// <summary>
    /// The prefixes keep an IP and a user name with equal text apart, and the comparer ignores
    /// case, so "Admin" and "admin" share one list.
    /// </summary>
    private static readonly Dictionary<string, List<DateTime>> failedLogins = new Dictionary<string, List<DateTime>>(StringComparer.OrdinalIgnoreCase);

    private bool isEnabled = true;

    public void Initialize(IBaseShopManager shopManager, string path)
    {
    }

    public bool IsEnabled
    {
      get { return isEnabled; }
      set { isEnabled = value; }
    }

    public bool CanLogin(string IPAddress)
    {
      return CanLogin(IPAddress, null);
    }

    public bool CanLogin(string IPAddress, string UserName)
    {
      if (!isEnabled) return true;
      // A null or empty IP or name gives a key ending in ":", which counts as zero, so the
      // one-argument overload checks the IP only. With five failures in the window, 5 < 5 is false
      // and the login is refused.
      return CountFailed("ip:" + IPAddress) < MaxFailedLogins && CountFailed("user:" + UserName) < MaxFailedLogins;
    }

    public bool CanLogin(Account account)
    {
      if (!isEnabled || account == null) return true;
      return CountFailed("user:" + account.Username) < MaxFailedLogins;
    }

    public void WriteFailedLogin(string Username, string Password, string IPAddress)
    {
      if (!isEnabled) return;
      AddFailed("ip:" + IPAddress);
      AddFailed("user:" + Username);
    }

    public void WriteFailedLogin(string Username, string Password)
    {
      WriteFailedLogin(Username, Password, null);
    }

    public void WriteSuccessLogin(Account account, string IPAddress)
    {
      // A success clears the lists at once, so earlier failures stop counting even inside the
      // window.
      lock (failedLogins)
      {
        failedLogins.Remove("ip:" + IPAddress);
        if (account != null) failedLogins.Remove("user:" + account.Username);
      }
    }

    public void WriteSuccessLogin(Account account)
    {
      WriteSuccessLogin(account, null);
    }

    private static void AddFailed(string key)
    {
      if (key.EndsWith(":")) return;
      lock (failedLogins)
      {
        List<DateTime> times;
        if (!failedLogins.TryGetValue(key, out times))
          failedLogins[key] = times = new List<DateTime>();
        times.Add(DateTime.Now);
      }
    }

    private static int CountFailed(string key)
    {
      if (key.EndsWith(":")) return 0;
      lock (failedLogins)
      {
        List<DateTime> times;
        if (!failedLogins.TryGetValue(key, out times)) return 0;
        // Stamps are pruned only here, when a key is counted. With failures at 10:00 and 10:20
        // counted at 10:21, the cutoff is 10:06, so one failure remains.
        times.RemoveAll(t => t < DateTime.Now.AddMinutes(-BlockMinutes));
        return times.Count;
      }
    }
  }
}
