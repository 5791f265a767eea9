using System;
using System.Linq;
using Microsoft.Win32;
using System.Management;
using System.Security.Principal;


namespace DriveLtrRemover
{
    class DriveLtrRemover
    {
        static int WOW64_32KEY = 0x0200;
        static int WOW64_64KEY = 0x0100;

        public static void RemoveDriveLtr()
        {
            // Matches the system drive by letter and the recovery partitions by label, so one
            // query yields every volume to block.
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(@"root\CIMV2", "select * from win32_volume where DriveLetter='C:' or Label='HP_RECOVERY' or Label='PRESARIO_RP'");
            string blockedVolumes = "";

            //If C: or HP_RECOVERY exist
            using (objSearcher)
            using (ManagementObjectCollection volumes = objSearcher.Get())
            if (volumes.Count > 0)
            {
                foreach (ManagementObject wmi_HD in volumes)
                {
                    // Only later entries get a '$' prefix, so splitting later gives exactly one
                    // element per volume; '$' must never occur inside a DeviceID.
                    if (blockedVolumes.CompareTo("") == 0)
                        blockedVolumes = (wmi_HD["DeviceID"].ToString());
                    else
                        blockedVolumes = blockedVolumes + "$" + (wmi_HD["DeviceID"].ToString());
                }

                #region Registry Accessor
                // Opening the key for writing without sufficient rights throws SecurityException,
                // which is reported below instead of ending the program.
                try
                {
                    //Get handle for registry key
                    RegistryKey rKey = Registry.LocalMachine;
                    //Open subkey
                    rKey = rKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsBackup", true);

                    // OpenSubKey returns null when the key does not exist.
                    if (rKey == null)
                    {
                        Console.WriteLine("Couldn't open the desired subkey.");
                        return;
                    }

                    // Each volume becomes its own string in the multi-string value, replacing any
                    // earlier list.
                    string[] volsTmp = blockedVolumes.Split('$');

                    if(volsTmp.Length > 0)
                        rKey.SetValue("BlockedTargetVolumes", volsTmp, RegistryValueKind.MultiString);

                    rKey.Close();
                }
                catch (System.Security.SecurityException ex)
                {
                    Console.WriteLine(ex.Message);
                }
                #endregion
            }
        }
    }
}
