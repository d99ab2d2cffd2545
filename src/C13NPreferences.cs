/*
 * Reads the Civil data directory from HKLM under the product's registry root when constructed, and
 * derives ContentPath by appending a fixed subfolder name.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;

namespace BelriRio
{
    public class C13NPreferences
    {
        public C13NPreferences()
        {
            string productKey = HostApplicationServices.Current.UserRegistryProductRootKey;
            RegistryKey localMachineRegKey = Registry.LocalMachine;
            RegistryKey aecRegKey = localMachineRegKey.OpenSubKey(productKey);
            RegistryKey aecFileLocationsRegKey = aecRegKey.OpenSubKey(@"AEC\Directories");
            CivilDataPath = (string)aecFileLocationsRegKey.GetValue("DataDir");
            // Plain concatenation with no separator added, so DataDir must already end with a
            // backslash.
            ContentPath = CivilDataPath + "Countrification VBA\\";
        }

        public string CivilDataPath
        {
            get; private set;
        }

        public string ContentPath
        {
            get; private set;
        }
    }
}
