/*
 * Reads one string value from a registry key through direct advapi32 calls, given a root hive
 * handle, a subkey path and a value name. GetRegKey64 opens the key with RegOpenKeyEx using an
 * access mask that combines two flag values. It then hands the opened handle to GetRegistryValue,
 * which queries the value into a fixed 512-character buffer and cuts the result to the length the
 * call reports. Failures are not thrown to callers; they come back as an empty or null result.
 */
using System;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp
{
    /// <summary>
    /// Root key handles for callers of GetRegKey64, which passes the chosen one straight to
    /// RegOpenKeyEx as the parent key.
    /// </summary>
    public static class RegHive
    {
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
    }

    /// <summary>
    /// Methods relevant to Registry. Coming from http://www.pinvoke.net/default.aspx/Enums/RegistryHive.html (see also http://www.pinvoke.net/default.aspx/aadvapi32.RegQueryValueEx?ap=1)
    /// and http://support.microsoft.com/kb/896459 (about flags for 0x0102 - KEY_WOW64_64KEY)
    /// </summary>
    public static class RegistryWOW6432
    {
        /// <summary>
        /// Returns "" when the key cannot be opened or any exception is thrown, null when the key
        /// opens but the query fails, and otherwise the value text.
        /// </summary>
        public static string GetRegKey64(UIntPtr inHive, String inKeyName, string value)
        {
            UIntPtr hkey = new UIntPtr();
            string data = "";

            try
            {
                // RegOpenKeyEx returns 0 on success; any other code leaves data at "" and skips
                // the query.
                if (RegOpenKeyEx(inHive, inKeyName, 0, 0x20019 | 0x0100, out hkey) == 0)
                {
                    // GetRegistryValue returns null on a failed query and the cast keeps that
                    // null, so data can change from "" to null here.
                    data = (string)GetRegistryValue(hkey, value);
                }
            }
            catch { }

            return data;
        }

        #region External Calls
        [DllImport("advapi32.dll")]
        private static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint options, int sam, out UIntPtr phkResult);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, string lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 5)] byte[] lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 5)] char[] lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, out int lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, out uint lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, out long lpData, out uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "RegQueryValueEx", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int[] lpReserved, out uint lpType, out ulong lpData, out uint lpcbData);
        #endregion

        #region Methods
        /// <summary>
        /// Queries valueName under an open key and returns its text, or null when the call returns
        /// anything but 0.
        /// </summary>
        private static object GetRegistryValue(UIntPtr hKey, string valueName)
        {
            int[] lpReserved = null;
            uint lpType = 0x10c;
            string lpData = new string('\0', 0x200);
            uint lpcbData = 0x400;
            object data = null;
            int errorCode = RegQueryValueEx(hKey, valueName, lpReserved, out lpType, lpData, out lpcbData);
            switch (errorCode)
            {
                case 0:
                    // lpcbData comes back as a byte count, and each UTF-16 character is two bytes,
                    // so halving it gives characters; Math.Min caps that at the 512-character
                    // buffer. For example, 40 bytes gives 20 characters, and TrimEnd then drops
                    // trailing NULs while inner NUL separators stay in place.
                    lpData = lpData.Substring(0, Math.Min(lpData.Length, (int)(lpcbData / 2))).TrimEnd('\0');
                    data = lpData;
                    break;
            }

            return data;
        }
        #endregion
    }
}
