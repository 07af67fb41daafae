using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  /// <summary>
  /// Udaje pro propojeni se serverovou casti prodejny prectene ze zaverecne zpravy: radky
  /// "Nazev: hodnota" s nazvy, pod kterymi se udaje ukladaji do konfigurace (FtpAddress, FtpUser,
  /// FtpPassword, WWWAddress, ServerUser, ServerPassword).
  /// </summary>
  public class TextCommunicationSettings
  {
    private Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public TextCommunicationSettings(string reportText)
    {
      if (reportText == null)
        return;
      foreach (string line in reportText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int colon = line.IndexOf(':');
        if (colon > 0)
          values[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
      }
    }

    private string get(string name)
    {
      string value;
      return values.TryGetValue(name, out value) ? value : string.Empty;
    }

    /// <summary>
    /// Zprava obsahuje adresu FTP serveru, adresu prodejny a jmeno administratora.
    /// </summary>
    public bool isValid()
    {
      return getFtpAddress().Length > 0 && getWWWAddress().Length > 0 && getShopAdminUID().Length > 0;
    }

    public string getFtpAddress() { return get("FtpAddress"); }
    public string getFtpUID() { return get("FtpUser"); }
    public string getFtpPassword() { return get("FtpPassword"); }
    public string getWWWAddress() { return get("WWWAddress"); }
    public string getShopAdminUID() { return get("ServerUser"); }
    public string getShopAdminPassword() { return get("ServerPassword"); }
  }
}
