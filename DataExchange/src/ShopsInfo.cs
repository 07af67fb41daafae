/*
 * Reads designer workspaces (shops) from Workspaces\Description.ini. The [List] section maps IDs
 * to shop keys, and each shop key names a section with Name, CurrentDir, GUID and DateCreated.
 * DescriptionIni builds ShopInfo objects from those sections. GetShopInfo prefers the
 * LastWorkspace value under the current user's registry key and otherwise falls back to the first
 * ID in [List].
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
{
  public class ShopInfo
  {
    public string ShopKey;
    public string Name;
    public string CurrentDir;
    public string GUID;
    public string DateCreated;

    public ShopInfo()
    {
    }

    public ShopInfo(string ShopKey, string Name, string CurrentDir, string GUID, string DateCreated)
      : this()
    {
        this.ShopKey = ShopKey;
        this.Name = Name;
        this.CurrentDir = CurrentDir;
        this.GUID = GUID;
        this.DateCreated = DateCreated;
    }

    public override string ToString()
    {
      // Throws when Name is null.
      return Name.ToString();
    }
  }

  public class DescriptionIni
  {
    private INIFile _IniFile;
    private RegistryString LastWorkspace;

    public DescriptionIni(string DesignerPath)
    {
        _IniFile = new INIFile(Path.Combine(DesignerPath, @"Workspaces\Description.ini"));
        // Created without a default, so a missing key or value makes Value return null.
        LastWorkspace = new RegistryString(Registry.CurrentUser, @"Software\Quaretix\Quaretix Inshop\2.0", "LastWorkspace", true, false);
    }

    public List<ShopInfo> GetShopsInfo()
    {
        List<ShopInfo> result = new List<ShopInfo>();
        ShopInfo Item;
        string ID;
        string[] IDs = GetIDs();
        
        //načtení informací o všech názvech pracovních adresářů a přiřazení hodnoty Name
        for (int i = 0; i < IDs.Length; i++)
        {
            ID = IDs[i]; //název klíče(název pracovního adresáře) ve skupině [List]
            Item = GetShopInfoByID(ID);
            // Item is never null here, so the real filter is that both the shop key and the name
            // must be non-empty.
            if (Item != null)
            {
                if (!string.IsNullOrEmpty(Item.ShopKey) && !string.IsNullOrEmpty(Item.Name))
                    result.Add(Item);
            }            
        }
        return result;
    }

    /// <summary>
    /// Always returns a new object, even for an unknown key. Its fields then hold whatever
    /// ReadValue gives for absent entries.
    /// </summary>
    public ShopInfo GetShopInfoByShopKey(string ShopKey)
    {
        ShopInfo Info = new ShopInfo();
        Info.ShopKey = ShopKey;
        Info.Name = _IniFile.ReadValue(ShopKey, "Name");
        Info.CurrentDir = _IniFile.ReadValue(ShopKey, "CurrentDir");
        Info.GUID = _IniFile.ReadValue(ShopKey, "GUID");
        Info.DateCreated = _IniFile.ReadValue(ShopKey, "DateCreated");
        return Info;
    }

    public ShopInfo GetShopInfoByID(string ID)
    {
        return GetShopInfoByShopKey(GetShopKey(ID));
    }

    public ShopInfo GetShopInfo()
    {
        // For example, a LastWorkspace of "shop2" returns that section even if [List] does not
        // name it. A null or empty value falls back to the first listed ID, or to null when [List]
        // has no keys.
        string ShopKey = GetLastWorkspace();
        if (!string.IsNullOrEmpty(ShopKey)) return GetShopInfoByShopKey(ShopKey);

        string[] IDs = GetIDs();
        if (IDs != null)
        {
            if (IDs.GetLength(0) > 0)
                return GetShopInfoByID(IDs[0]);
            else
                return null;
        }
        else
            return null;
    }

    private string[] GetIDs()
    {
        return _IniFile.GetKeys("List");
    }

    private string GetShopKey(string ID)
    {
        return _IniFile.ReadValue("List", ID);
    }

    public string[] GetShopKeys()
    {
        List<string> result = new List<string>();
        string ShopKey, ID;
        string[] IDs = GetIDs();
        for (int i = 0; i < IDs.Length; i++)
        {
            ID = IDs[i];            
            ShopKey = GetShopKey(ID);
            // Keeps the [List] order and drops IDs whose value is empty.
            if (!string.IsNullOrEmpty(ShopKey)) result.Add(ShopKey);            
        }

        return result.ToArray();
    }

    public string GetLastWorkspace()
    {
        return LastWorkspace.Value;
    }

    public ShopInfo this[string ShopKey] { get { return GetShopInfoByShopKey(ShopKey); } }
  }
}
