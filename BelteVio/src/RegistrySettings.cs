using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Reflection;
using System.Xml;
using System.IO;

namespace BelteVio
{
    /// <summary>
    /// Used to Read and Write to the registry
    /// </summary>
    public class RegistrySettings
    {
        private string mParentPath;
        private RegistryKey mParentKey;
        
        private int mMaxMruCount = 5;

        private RegistryKey mAssemblyKey;
        private RegistryKey mLocalMachineKey;
        private RegistryKey mLocalMachineAssemblyKey;

        private List<String> mOEMAttributes;

        /// <summary>
        /// Builds the CurrentUser path from the entry assembly's company and name, e.g. company
        /// "Co" and assembly "App" give Software\Co\App. An empty company attribute gives
        /// Software\App.
        /// </summary>
        public RegistrySettings()
        {
            // Default the location from which to read and write settings to Software > (Company >) Product Name
            string companyPath = "BradeLia";

            var myAssembly = Assembly.GetEntryAssembly();
            var attributes = myAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length != 0)
            {
                companyPath = ((AssemblyCompanyAttribute)attributes[0]).Company;
                if (companyPath.Length > 0)
                {
                    companyPath += "\\";
                }
            }
            mParentPath = "Software\\" + companyPath + myAssembly.GetName().Name;
            // A RegPath entry in the OEM file replaces the whole path, still relative to Software.
            object oem = GetAttribute("RegPath");
            if (oem != null)
            {
                mParentPath = "Software\\" + (string)oem;
            }
            // CreateSubKey opens or creates, so constructing the object always leaves the key in
            // the registry.
            mParentKey = Registry.CurrentUser.CreateSubKey(mParentPath);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ParentKeyPath">Registry key under the CurrentUser hive under which an assembly key will be created/opened</param>
        public RegistrySettings(string ParentKeyPath)
        {
            mParentPath = ParentKeyPath;
            mParentKey = Registry.CurrentUser.CreateSubKey(mParentPath);
        }

        public string ParentPath
        {
            get { return mParentPath; }
            set
            {
                mParentPath = value;
                mParentKey = Registry.CurrentUser.CreateSubKey(mParentPath);
            }
        }

        public RegistryKey ParentKey
        {
            get { return mParentKey; }
        }

        public RegistryKey AssemblyKey
        {
            get
            {
                if (mAssemblyKey == null)
                {
                    // Named after the assembly whose code first reads this property; later reads
                    // return that same key whichever assembly calls.
                    mAssemblyKey = mParentKey.CreateSubKey(Assembly.GetCallingAssembly().GetName().Name);
                }
                return mAssemblyKey;
            }
        }

        /// <summary>
        /// Get the registry key from the LocalMachine hive under the application's Software > (Company >) Product Name
        /// Most users will not have write authorization for this key. In that case the key is created/opened in the 
        /// CurrentUser hive
        /// </summary>
        public RegistryKey LocalMachineKey
        {
            get
            {
                try
                {
                    if (mLocalMachineKey == null)
                    {
                        // Once the CurrentUser fallback is cached it is kept for the life of this
                        // object, so the error is logged only once.
                        mLocalMachineKey = Registry.LocalMachine.CreateSubKey(mParentPath);
                    }
                }
                catch (UnauthorizedAccessException) //no write access to the local machine key, operate in local user space
                {
                    mLocalMachineKey = Registry.CurrentUser.CreateSubKey(mParentPath);
                    StatusLog.addToStatusLog("RegistrySettings.LocalMachineKey: UnauthorizedAccessException, falling back to CurrentUser", (int)StatusLog.LogLevel.Error);
                }
                return mLocalMachineKey;
            }
        }

        public RegistryKey LocalMachineAssemblyKey
        {
            get
            {
                if (mLocalMachineAssemblyKey == null)
                {
                    // Named after the first calling assembly, like AssemblyKey, but under
                    // whichever hive LocalMachineKey resolved to.
                    mLocalMachineAssemblyKey = LocalMachineKey.CreateSubKey(Assembly.GetCallingAssembly().GetName().Name);
                }
                return mLocalMachineAssemblyKey;
            }
        }

        public int MaxMruCount
        {
            get { return mMaxMruCount; }
            set { mMaxMruCount = value; }
        }

        /// <summary>
        /// get the value of an attribute (e.g. Company Name) from the OEM_Info.xml from the Installation directory
        /// 
        /// returns NULL if the attribute named does not exist in the settings
        /// </summary>
        public Object GetAttribute(string ValueName)
        {
            // Entries are stored as "Name=text" and matched with Contains, so the first entry
            // whose name or text includes ValueName wins. The value is everything after the first
            // '=', e.g. "RegPath=Co\App" gives "Co\App".
            Object value = null;
            if (mOEMAttributes == null)
            {
                // The file is read only once; if reading fails the list stays as far as it got,
                // and later calls search that without rereading.
                getOEMAttributes();
            }

            foreach (string att in mOEMAttributes)
            {
                if (att.Contains(ValueName))
                {
                    value = att.Substring(att.IndexOf('=') + 1);
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// GetValue gets a Value from the Registry Settings created in the CurrentUser hive of the app . Returns null if [ValueName] is not found 
        /// </summary>
        public Object GetValue(string ValueName)
        {
            return mParentKey.GetValue(ValueName, null);
        }

        /// <summary>
        /// returns the named value from the CURRENT_USER subsection of the parent.
        /// if the named value cannot be found, the method returns the defaultSetting specified in the call
        /// </summary>
        /// <param name="valueName">string value identifying the value being retrieved</param>
        /// <param name="defaultSetting">object value to be returned if no setting is found</param>
        /// <returns></returns>
        public Object GetValue(string valueName, Object defaultSetting)
        {
            return mParentKey.GetValue(valueName, defaultSetting);
        }

        public void SetValue(string valueName, object value)
        {
            mParentKey.SetValue(valueName, value);
        }

        public void SetValue(string valueName, object value, RegistryValueKind valueKind)
        {
            mParentKey.SetValue(valueName, value, valueKind);
        }

        public Object GetAssemblyKeyValue(string valueName, Object defaultSetting)
        {
            // Reads the cached field, creating it as AssemblyKey would if it has not been read yet.
            if (mAssemblyKey == null)
            {
                mAssemblyKey = mParentKey.CreateSubKey(Assembly.GetCallingAssembly().GetName().Name);
            }
            return mAssemblyKey.GetValue(valueName, defaultSetting);
        }

        public void SetAssemblyKeyValue(string valueName, object value)
        {
            if (mAssemblyKey == null)
            {
                mAssemblyKey = mParentKey.CreateSubKey(Assembly.GetCallingAssembly().GetName().Name);
            }
            mAssemblyKey.SetValue(valueName, value);
        }

        /// <summary>
        /// Simply Creates(opens) the named subkey, and gets the named value from it. No error flags are set
        /// </summary>
        /// <param name="subKey">name of the subKey under ParentKey, leading slash not required</param>
        /// <param name="valueName">name of the value to retrieve</param>
        /// <param name="defaultSetting">value that is used if nothing is available from the registry</param>
        /// <returns>registry value or suppplied default</returns>
        public Object GetSubKeyValue(string subKey, string valueName, Object defaultSetting)
        {
            // Reading also creates the subkey if it does not exist.
            return mParentKey.CreateSubKey(subKey).GetValue(valueName, defaultSetting);
        }

        public void SetSubKeyValue(string subKey, string valueName, object value)
        {
            mParentKey.CreateSubKey(subKey).SetValue(valueName, value);
        }

        public string[] GetMruList()
        {
            // Returns at most MaxMruCount entries, in slot order ("0" first); a new or empty MRU key
            // gives an empty array.
            RegistryKey MruKey = Registry.CurrentUser.CreateSubKey(mParentPath + "\\MRU\\");
            string[] valueNames = MruKey.GetValueNames();
            Array.Sort(valueNames, (a, b) => int.Parse(a).CompareTo(int.Parse(b)));
            var entryCount = mMaxMruCount <= valueNames.Length ? mMaxMruCount : valueNames.Length;
            string[] MRU = new string[entryCount];
            for (int i = 0; i < entryCount; i++)
            {
                MRU[i] = MruKey.GetValue(valueNames[i]).ToString();
            }
            return MRU;
        }

        public void PushMRUValue(string value)
        {
            RegistryKey MruKey = Registry.CurrentUser.CreateSubKey(mParentPath + "\\MRU\\");

            string[] MRUList = GetMruList();
            int numValues = MRUList.Length;

            // The new value goes to slot "0" and older entries shift down one slot, dropping any
            // earlier copy of the value and anything past MaxMruCount. E.g. A,B,C with a limit of
            // 3, pushing B gives B,A,C; pushing D gives D,A,B.
            MruKey.SetValue("0", value);
            for (int i = 1, j = 0; i < mMaxMruCount && j < numValues; i++, j++)
            {
                if (MRUList[j] == value)
                {
                    // Reuses the slot so a skipped duplicate leaves no gap.
                    i--;
                }
                else
                {
                    MruKey.SetValue(i.ToString(), MRUList[j]);
                }
            }
        }

        public void RemoveMRUValue(string value)
        {
            RegistryKey MruKey = Registry.CurrentUser.CreateSubKey(mParentPath + "\\MRU\\");

            string[] MRUList = GetMruList();
            int numValues = MRUList.Length;

            int i, j;
            // Compacts the remaining entries into slots from "0" up, e.g. removing B from A,B,C
            // writes A,C to slots 0 and 1.
            for (i = 0, j = 0; i < mMaxMruCount && j < numValues; i++, j++)
            {
                if (MRUList[j] == value)
                {
                    i--;
                }
                else
                {
                    MruKey.SetValue(i.ToString(), MRUList[j]);
                }
            }

            // Deletes the slots left over after compaction; if the value was absent nothing is
            // deleted.
            for (; i < numValues; MruKey.DeleteValue((i++).ToString()))
            {
            }
        }

        private void getOEMAttributes()
        {
            // OEM_Info.xml in the startup folder is preferred; otherwise the first OEM_*.xml file
            // that GetFiles returns is used.
            string filePath = System.Windows.Forms.Application.StartupPath + "\\OEM_Info.xml";
            mOEMAttributes = new List<String>();

            try
            {
                if (!File.Exists(filePath))
                {
                    //search for any OEM_*.xml file
                    String[] files = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "OEM_*.xml");
                    if (files.Length > 0)
                    {
                        filePath = files[0];
                    }
                }

                if (File.Exists(filePath))
                {
                    XmlTextReader reader = new XmlTextReader(filePath);
                    // Without a resolver, external DTDs and entities are not fetched.
                    reader.XmlResolver = null;
                    string currentAttribute = "";
                    while (reader.Read())
                    {
                        reader.MoveToContent();
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Each text node is recorded under the nearest preceding element's
                            // name, so nesting is flattened and elements without text add nothing.
                            currentAttribute = reader.Name + "=";
                        }
                        if (reader.NodeType == XmlNodeType.Text)
                        {
                            currentAttribute += reader.Value;
                            mOEMAttributes.Add(currentAttribute);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
        }

        /// <summary>
        /// copy the contents of a tree from one part of the CurrentUser registry to another
        /// </summary>
        /// <param name="SourcePath">path of the source key under CurrentUser</param>
        /// <param name="DestinationPath">target path for the copy</param>
        /// <param name="Depth">how many deep to copy</param>
        public static void CopyTree(string SourcePath, string DestinationPath, int Depth)
        {
            RegistryKey source = Registry.CurrentUser.OpenSubKey(SourcePath, false);

            // The destination is created even when the source does not exist.
            RegistryKey destination = Registry.CurrentUser.CreateSubKey(DestinationPath);

            if (source != null && destination != null)
            {
                //Copy all values of the source
                string[] names = source.GetValueNames();

                foreach (string name in names)
                {
                    // Values are copied without a kind, so SetValue infers it again; expandable
                    // strings arrive already expanded and are written as plain strings.
                    destination.SetValue(name, source.GetValue(name));
                }
                 //recursively copy the sub-keys
                if (Depth > 0)
                {
                    string[] sNames = source.GetSubKeyNames();

                    foreach (string sName in sNames)
                    {
                        CopyTree(SourcePath + "\\" + sName, DestinationPath + "\\" + sName, Depth - 1);
                    }
                }
                source.Close();
                destination.Close();
            }
        }
    }
}
