using Microsoft.Win32;

namespace Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp
{
    /// <summary> 
    /// The Registry.OpenSubkey Checkbox set indicate for 32bit program which one part of the registry should be read for the current program for the 32bit or 64Bit registry keys
    /// (This part of the Backbone for the compatible mation between 32bit and 64bit program in the same time read the same value)
    /// </summary> 
    /// MSDN Source and importand Infomation
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms724897(v=vs.85).aspx
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa384129(v=vs.85).aspx
    public enum RegSAM
    {
      /// <summary> Required to query the values of a registry key.
      /// </summary> 
      QueryValue = 0x0001,
      /// <summary> Required to create, delete, or set a registry value.
      /// </summary> 
      SetValue = 0x0002,
      /// <summary> Required to create a subkey of a registry key.
      /// </summary> 
      CreateSubKey = 0x0004,
      EnumerateSubKeys = 0x0008,
      /// <summary> Required to request change notifications for a registry key or for subkeys of a registry key.
      /// </summary> 
      Notify = 0x0010,
      /// <summary>
      /// WOW64_32Key and WOW64_64Key are meant to be OR-ed with an access right such as Read when
      /// opening a key in the other registry view.
      /// </summary>
      CreateLink = 0x0020,
      /// <summary> Indicates that an application on 64-bit Windows should operate on the 32-bit registry view. But this flag is ignored by 32-bit Windows.
      /// For more information, see Accessing an Alternate Registry View.
      /// </summary> 
      WOW64_32Key = 0x0200,
      /// <summary> Indicates that an application on 64-bit Windows should operate on the 64-bit registry view. But this flag is ignored by 32-bit Windows.
      /// For more information, see Accessing an Alternate Registry View.
      /// </summary> 
      WOW64_64Key = 0x0100,
      /// <summary> Combies the WOW64_32Key and WOW64_64Key values.
      /// </summary> 
      WOW64_Res = 0x0300,
      /// <summary>
      /// Read and Execute share one value, so the two flags cannot be told apart in a combined
      /// mask.
      /// </summary>
      Read = 0x00020019,
      Write = 0x00020006,
      Execute = 0x00020019,
      AllAccess = 0x000f003f
    }
}
