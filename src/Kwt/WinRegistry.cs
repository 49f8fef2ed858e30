using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Kwt {
    /// <summary>
    ///encapsulates the handling of reading and writing persistent values in the Win registry
    /// </summary>
    internal static class WinRegistry {
        private static KwtTrace trace = KwtTrace.GetInstance ("WinRegistry");

        /// <summary>
        /// Per-user settings live under this key in HKEY_CURRENT_USER, so each Windows user keeps
        /// separate values.
        /// </summary>
        private const string kwtKey = "Software\\SAP\\Knowledge Warehouse\\Knowledge Warehouse Translator";

        private const string clsidKey = "CLSID";
        private const string inprocServer32Key = "InprocServer32";
        private const string assemblyKey = "Assembly";

        /// <summary>
        /// write registry value for the given name
        /// </summary>
        public static bool Put (string pKeyName, string pValue) {
            try {
                // CreateSubKey opens the key or creates it when missing, so a first write on a
                // fresh profile still succeeds.
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey (kwtKey)) {
                    // Value names are upper-cased with the invariant culture so Put and Get agree
                    // regardless of the caller's casing or the current UI culture.
                    k.SetValue (pKeyName.ToUpper (CultureInfo.InvariantCulture), pValue);
                }
                return true;
            } catch (Exception ex) {
                trace.TraceThrowable ("Put", ex);
                // A failed write is shown to the user as well as traced; the caller only sees
                // false.
                DialogFactory.OpenErrorDialog (ex.Message + Environment.NewLine + "Writing registry " + pKeyName.ToUpper (CultureInfo.InvariantCulture));
                return false;
            }
        }

        /// <summary>
        /// read a registry value for the given name
        /// </summary>
        public static string Get (string pKeyName, string pDefValue) {
            // A missing settings key is not an error: the default is returned and nothing is
            // created on read.
            RegistryKey k = Registry.CurrentUser.OpenSubKey (kwtKey);
            if (k == null) {
                return pDefValue;
            }
            try {
                // A value stored with a non-string registry type makes this cast throw, which ends
                // in the catch and the default.
                string val = (string)k.GetValue (pKeyName.ToUpper (CultureInfo.InvariantCulture));
                // An empty stored string counts as unset, so the default wins over an explicitly
                // saved "".
                if (string.IsNullOrEmpty (val)) {
                    return pDefValue;
                }
                return val;
            } catch (Exception ex) {
                trace.TraceThrowable ("Get", ex);
                DialogFactory.OpenErrorDialog (ex.Message + Environment.NewLine + "Reading registry " + pKeyName.ToUpper (CultureInfo.InvariantCulture));
                return pDefValue;
            } finally {
                k.Close ();
            }
        }

        /// <summary>
        /// Resolves a ProgId under HKEY_CLASSES_ROOT to its CLSID and then to the assembly string;
        /// returns null if any step fails.
        /// </summary>
        public static string Get (string pSubKey) {
            try {
                RegistryKey rkHkcr = Registry.ClassesRoot;
                RegistryKey rkClsr = null;
                RegistryKey rkClsid = rkHkcr.OpenSubKey (pSubKey);
                if (rkClsid == null) {
                    // pSubKey (ProgId) does not exist
                    return null;
                }

                // A ProgId without a CLSID subkey, or a CLSID not registered, leaves a null key
                // whose use throws; the catch turns that into null.
                RegistryKey rkProgIdClsid = rkClsid.OpenSubKey (clsidKey);

                object progIdGuid = rkProgIdClsid.GetValue (null);
                string strClsid = (String)progIdGuid;
                rkClsr = rkHkcr.OpenSubKey (clsidKey);
                rkClsid = rkClsr.OpenSubKey (strClsid);

                // For VS.NET add-ins the subkey InProcServer32 does not exist, because add-ins are loaded by the devenv.exe. We have to get the Assembly string from the CLSID Subkey.
                RegistryKey rkInproc = rkClsid.OpenSubKey (inprocServer32Key);
                if (rkInproc != null) {
                    progIdGuid = rkInproc.GetValue (assemblyKey);
                } else {
                    // Without InprocServer32 the default value of the CLSID key itself is returned
                    // as the assembly string.
                    progIdGuid = rkClsid.GetValue (null);
                }

                return (String)progIdGuid;
            } catch (Exception ex) {
                trace.TraceThrowable ("Get", ex);
                return null;
            }
        }
    }
}
