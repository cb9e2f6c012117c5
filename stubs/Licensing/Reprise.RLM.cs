// Stand-in for the outside licence library Reprise.RLM (LicenseManager and
// ActivateLicenceForm call it). It always refuses: a handle opens, but no licence is ever
// checked out and no trial is ever installed; the error texts say so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace Reprise
{
    public static class RLM
    {
        const int RLM_NO_LICENSE = -1;
        const int RLM_NO_TRIAL = -2;
        const int RLM_BAD_HANDLE = -3;
        const int RLM_NO_HOSTID = -4;

        // open handles (from rlm_init and rlm_checkout) and the last status of each
        static Dictionary<IntPtr, int> handles = new Dictionary<IntPtr, int>();
        static int lastHandle = 0;

        static IntPtr NewHandle(int status)
        {
            IntPtr h = new IntPtr(++lastHandle);
            handles[h] = status;
            return h;
        }

        static int Status(IntPtr h)
        {
            int status;
            return handles.TryGetValue(h, out status) ? status : RLM_BAD_HANDLE;
        }

        public static IntPtr rlm_init(string licPath, string argv0, string license)
        {
            return NewHandle(0);
        }

        public static int rlm_stat(IntPtr h)
        {
            return Status(h);
        }

        public static void rlm_close(IntPtr h)
        {
            handles.Remove(h);
        }

        public static void rlm_act_destroy_handle(IntPtr h)
        {
            handles.Remove(h);
        }

        /// <summary>
        /// Never checks a licence out: the licence handle returned holds RLM_NO_LICENSE.
        /// </summary>
        public static IntPtr rlm_checkout(IntPtr h, string product, string version, int count)
        {
            return NewHandle(Status(h) == RLM_BAD_HANDLE ? RLM_BAD_HANDLE : RLM_NO_LICENSE);
        }

        public static int rlm_license_stat(IntPtr lic)
        {
            return Status(lic);
        }

        public static void rlm_checkin(IntPtr lic)
        {
            handles.Remove(lic);
        }

        /// <summary>
        /// Never installs a trial; the refusal is kept as the handle's status.
        /// </summary>
        public static int rlm_detached_demo(IntPtr h, int days, string licLine)
        {
            if (Status(h) == RLM_BAD_HANDLE)
                return RLM_BAD_HANDLE;
            handles[h] = RLM_NO_TRIAL;
            return RLM_NO_TRIAL;
        }

        /// <summary>
        /// Writes the text of the last status of lic (or else h) into buf and returns it.
        /// </summary>
        public static IntPtr rlm_errstring(IntPtr lic, IntPtr h, byte[] buf)
        {
            string msg = GetMessage(lic != IntPtr.Zero ? Status(lic) : Status(h));
            int n = Encoding.ASCII.GetBytes(msg, 0, Math.Min(msg.Length, buf.Length - 1), buf, 0);
            buf[n] = 0;
            return Marshal.StringToHGlobalAnsi(msg.Substring(0, n));
        }

        // a checked-out licence would have these; none ever is
        public static IntPtr rlm_license_contract(IntPtr lic) { return IntPtr.Zero; }
        public static IntPtr rlm_license_options(IntPtr lic) { return IntPtr.Zero; }
        public static int rlm_license_exp_days(IntPtr lic) { return 0; }
        public static int rlm_license_type(IntPtr lic) { return 0; }

        /// <summary>
        /// Fills buf with this computer's id of the given type (1 machine id, 3 Ethernet
        /// address, 5 serial number) as ASCII; leaves it empty if there is none.
        /// </summary>
        public static int rlm_hostid(IntPtr h, int type, byte[] buf)
        {
            string id = "";
            if (type == 1 && File.Exists("/etc/machine-id"))
                id = File.ReadAllText("/etc/machine-id").Trim();
            else if (type == 3)
                id = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(a => a != "") ?? "";
            if (id == "")
                return RLM_NO_HOSTID;
            Encoding.ASCII.GetBytes(id, 0, Math.Min(id.Length, buf.Length - 1), buf, 0);
            return 0;
        }

        /// <summary>
        /// Reads (and frees) a string this library returned.
        /// </summary>
        public static string marshalToString(IntPtr p)
        {
            if (p == IntPtr.Zero)
                return "";
            string s = Marshal.PtrToStringAnsi(p);
            Marshal.FreeHGlobal(p);
            return s;
        }

        public static string GetMessage(int status)
        {
            switch (status)
            {
                case 0: return "OK";
                case RLM_NO_LICENSE: return "No licence for this product can be checked out";
                case RLM_NO_TRIAL: return "A trial licence cannot be installed";
                case RLM_BAD_HANDLE: return "Licence handle not open";
                case RLM_NO_HOSTID: return "This host id is not available";
                default: return "Licence error " + status;
            }
        }
    }
}
