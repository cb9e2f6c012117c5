// Stand-in for the outside licence library softworkz.DNA (DigiLicense/MyLicense call it).
// It always refuses: validation and activation answer a positive error code, which the
// callers read as "no licence", deactivation fails, and no licence parameter is ever set.
using System.Collections.Generic;
using System.IO;

namespace softworkz
{
    public static class DNA
    {
        const int ERR_NO_LICENCE_FILE = 1;
        const int ERR_NOT_LICENSED = 2;
        const int ERR_NO_ACTIVATION = 3;
        const int ERR_NOTHING_TO_DEACTIVATE = 4;

        static Dictionary<string, string> properties = new Dictionary<string, string>();

        /// <summary>
        /// Keeps a named property (e.g. CDMPATHNAME, the licence file path) for later calls.
        /// </summary>
        public static int DNA_SetProperties(string name, string value)
        {
            properties[name] = value;
            return 0;
        }

        /// <summary>
        /// Refuses: a positive code, telling whether the licence file is missing or not valid.
        /// </summary>
        public static int DNA_Validate(string productKey)
        {
            string file;
            if (!properties.TryGetValue("CDMPATHNAME", out file) || !File.Exists(file))
                return ERR_NO_LICENCE_FILE;
            return ERR_NOT_LICENSED;
        }

        /// <summary>
        /// Refuses: activation is not available with this stand-in.
        /// </summary>
        public static int DNA_ProtectionOK(string productKey, int a, int b)
        {
            return ERR_NO_ACTIVATION;
        }

        /// <summary>
        /// Refuses: no licence is active, so none can be deactivated.
        /// </summary>
        public static int DNA_Deactivate(string productKey, string password)
        {
            return ERR_NOTHING_TO_DEACTIVATE;
        }

        /// <summary>
        /// No licence is held, so every licence parameter is empty.
        /// </summary>
        public static string DNA_Param(string name)
        {
            return "";
        }

        public static string DNA_Error(int code)
        {
            switch (code)
            {
                case 0: return "OK";
                case ERR_NO_LICENCE_FILE: return "No licence file found";
                case ERR_NOT_LICENSED: return "The licence file is not valid on this computer";
                case ERR_NO_ACTIVATION: return "Licence activation is not available";
                case ERR_NOTHING_TO_DEACTIVATE: return "No licence is active";
                default: return "Unknown licence error";
            }
        }
    }
}
