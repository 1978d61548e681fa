using System;
using System.Security.Cryptography;


namespace Com.Beltetro.RD.Core.CommonUtils
{
    /// <summary>
    /// This class implements some of the common SAL methods
    /// </summary>
    public class CommonUtilsClass
    {
        /// <summary>
        /// Each LanteVik application should have a mandatory registry key
        /// for it's registry purpose. here, you need to specify the main
        /// Key that other application will reside under it.
        /// </summary>
        public const string REG_PATH = @"SOFTWARE\BELTETRO\";
        /// <summary>
        /// REG_PATH already ends with a backslash, so no separator is added. With REG_KEY
        /// "Security" this gives SOFTWARE\BELTETRO\Security. With an empty REG_KEY it is the main
        /// key itself.
        /// </summary>
        public string FullRegPath
        {
            get
            {
                return REG_PATH + lREG_KEY;
            }
        }
        /// <summary>
        /// Stays empty until REG_KEY is set. Until then every default-node method works directly on
        /// SOFTWARE\BELTETRO\.
        /// </summary>
        private string lREG_KEY = "";
        /// <summary>
        /// This is the application registry key, which resides under the main path.
        /// Each product will use it's product registry as REG_KEY.
        /// </summary>
        public string REG_KEY
        {
            get { return lREG_KEY; }
            set { lREG_KEY = value; }
        }
        /// <summary>
        /// Check if a specified key exists in Default Registry path
        /// </summary>
        /// <param name="Key">Registry key that you want to check
        /// if exists in this app Default Registry path</param>
        /// <returns>True and False regarding the result of the process.</returns>
        public bool RegExists(string Key)
        {
            // Declared outside the try so that finally can close the key on every exit, including
            // the early returns.
            Microsoft.Win32.RegistryKey rk = null;
            try
            {

                // Read-only open under LocalMachine. A missing node gives null, not an exception.
                // Any exception, such as denied access, is also reported as false.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_PATH + lREG_KEY);
                // Key is looked up as a value name inside the node, not as a subkey.
                if (rk != null)
                    if (rk.GetValue(Key) != null)
                        return true;
                    else return false;
                else return false;
            }
            catch { return false; }
            finally { if (rk != null) rk.Close(); }

        }
        /// <summary>
        /// Check if the specified registry node contains the given
        /// key name.
        /// </summary>
        /// <param name="Node">Registry node to be checked</param>
        /// <param name="Key">Key name to be searched in given node</param>
        /// <returns></returns>
        public bool RegExists(string Node, string Key)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // Node is a path relative to LocalMachine. Otherwise this follows the same rules
                // as the default-node overload.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Node);
                if (rk != null)
                    if (rk.GetValue(Key) != null)
                        return true;
                    else return false;
                else return false;
            }
            catch { return false; }
            finally { if (rk != null) rk.Close(); }
        }
        /// <summary>
        /// This method takes a key name and key value and save it in Registry
        /// </summary>
        /// <param name="Key">Key value under custom registry uses in the application.</param>
        /// <param name="KeyValue">Value of the given key</param>
        /// <returns></returns>
        public void SaveReg(string Key, object KeyValue)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {

                // CreateSubKey opens the node or creates it, so the first save also works when the
                // node is absent. Exceptions are not caught here; they reach the caller after the
                // key is closed.
                rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(REG_PATH + lREG_KEY);
                // SetValue picks the registry kind from the runtime type. A DateTime, for example,
                // is stored as its string form.
                rk.SetValue(Key, KeyValue);
                return;
            }
            finally { if (rk != null) rk.Close(); }

        }
        /// <summary>
        /// Save a speciifc key in a Specific registry Node
        /// </summary>
        /// <param name="Node">Registry Node where the key will be saved into</param>
        /// <param name="Key">Key ame to store in the registry</param>
        /// <param name="KeyValue">Key value to be stored against the key name provided</param>
        public void SaveReg(string Node, string Key, object KeyValue)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // Creates Node under LocalMachine if it is missing. Write failures propagate to
                // the caller.
                rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Node);
                rk.SetValue(Key, KeyValue);
                return;
            }
            finally { if (rk != null) rk.Close(); }
        }

        /// <summary>
        /// Delete a registry value
        /// </summary>
        /// <param name="Node">Registry Node to be used for deletion</param>
        /// <param name="Key">Registry Key to be deleted</param>
        public void DeleteReg(string Node, string Key)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // Must be opened writable, or DeleteValue throws. Passing false means an absent
                // value is not an error, and an absent node is skipped.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Node, true);
                if (rk!=null)
                    rk.DeleteValue(Key,false);
            }
            finally { if (rk != null) rk.Close(); }
        }
        /// <summary>
        /// Delete a key from the default application registry node
        /// </summary>
        /// <param name="Key">Registry Key to be deleted</param>
        public void DeleteReg(string Key)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // Opened writable for the delete. A missing node or value leaves the registry
                // unchanged without error.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_PATH + lREG_KEY, true);
                if (rk != null)
                    rk.DeleteValue(Key, false);
                return;
            }
            finally { if (rk != null) rk.Close(); }
        }

        /// <summary>
        /// Read a value for a specified key in the default app registry node
        /// </summary>
        /// <param name="Key">Registry Key to be read</param>
        /// <param name="DefaultValue">Default value to return, if key not found!</param>
        /// <returns>Value of the specified key</returns>
        public object ReadReg(string Key, object DefaultValue)
        {
            // A null result means the value is absent, the node is absent, or the read failed.
            // DefaultValue replaces all three.
            object Result = ReadReg(Key);
            if (Result == null) return DefaultValue;
            else return Result;
        }
        /// <summary>
        /// Read the value of a specific key from the default app Registry node
        /// </summary>
        /// <param name="Key">Registry Key to be read</param>
        /// <returns>Value of the specified key. If not found will return NULL</returns>
        public object ReadReg(string Key)
        {
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // Read-only open. A missing node or any exception yields null rather than an
                // exception.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_PATH + lREG_KEY);
                if (rk != null)
                    return rk.GetValue(Key);
                return null;
            }
            catch { return null; }
            finally { if (rk != null) rk.Close(); }


        }

        /// <summary>
        /// Read a specific key value from the given registry node
        /// </summary>
        /// <param name="Node">Registry key node to look at the key</param>
        /// <param name="Key">Registry Key to be read</param>
        /// <param name="DefaultValue">Default value to return, if key not found!</param>
        /// <returns>Value of the specified key</returns>
        public object ReadReg(string Node, string Key, object DefaultValue)
        {
            // As with the default-node overload, null from any cause is replaced by DefaultValue.
            object Result = ReadReg(Node, Key);
            if (Result == null) return DefaultValue;
            else return Result;
        }
        /// <summary>
        /// Read a specific key value from the given registry node
        /// </summary>
        /// <param name="Node">Registry Node to be read</param>
        /// <param name="Key">Registry key to be read</param>
        /// <returns>Value of the specified key. If not found will return NULL</returns>
        public object ReadReg(string Node, string Key)
        {
            // Node is relative to LocalMachine. Absence and failure both return null.
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Node);
                if (rk != null)
                    return rk.GetValue(Key);
                else return null;
            }
            catch { return null; }
            finally { if (rk != null) rk.Close(); }
        }
    }
    
}
