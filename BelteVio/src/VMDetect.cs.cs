/*
 * Decides whether the machine is virtual by querying WMI's Win32_ComputerSystem and looking for
 * Microsoft or VMware in the lower-cased manufacturer or model, logging each value it reads.
 */
using System;
using System.Management;

namespace BelteVio
{
	public class VMDetect
	{
		public static bool isVirtualMachine()
		{
			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

				//Iterate through the results (even though we are just EXPECTING one entry)
				foreach (ManagementObject result in searcher.Get())
				{
					bool bDetected = false;

					// Unlike Model, Manufacturer is not null-checked, so a null value throws, is
					// caught below, and yields false.
					string sManufacturer = result["Manufacturer"].ToString().ToLower();
					StatusLog.addToStatusLog("Manufacturer: " + sManufacturer,(int)StatusLog.LogLevel.Information);
					if ((sManufacturer.Contains("microsoft corporation")) || (sManufacturer.Contains("vmware")))
					{
						bDetected = true;
					}

					if(result["Model"]!=null)
                    {
						string sModel = result["Model"].ToString().ToLower();
						StatusLog.addToStatusLog("PC Model: " + sModel, (int)StatusLog.LogLevel.Information);

						if ((sModel.Contains("microsoft corporation")) || (sModel.Contains("vmware")))
						{
							bDetected = true;
						}
					}

                    if (result["PCSystemType"] != null)
                    {
                        // PCSystemType is only logged and never affects the result.
                        string sPCSystemType = result["PCSystemType"].ToString().ToLower();
                        StatusLog.addToStatusLog("PCSystemType: " + sPCSystemType, (int)StatusLog.LogLevel.Information);

                    }


                    if (bDetected)
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				StatusLog.addToStatusLog(ex);
			}

			// Reached when no entry matched or when the query or a property read threw.
			return false;
		}

    }
}
