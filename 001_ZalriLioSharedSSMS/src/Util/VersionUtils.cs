using System;
using System.Diagnostics;
using System.Reflection;

namespace ZalriLio.SharedSSMS.Util
{
	/// <summary>
	/// Finds which SSMS release is running from the assemblies already loaded into the process.
	/// </summary>
	public class VersionUtils
	{
		public static SsmsVersion RunningSsmsVersion
        {
            // This is a public key token that is shared by most of the assemblies we need to load in SSMS. Some
            // assemblies share the public key but not the public key that. Hence we identify the
			// right public key to use when we have to support a specific version of SSMS.
            get
            {
                Version versionToLoad = null;
            	Assembly matchingAssembly = null;
            	string assemblyName = null;
            	// Takes the first assembly with the expected key token and one of the four known
            	// names, in load order.
            	foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    AssemblyName assemblyName2 = assembly.GetName();
                    // BitConverter gives uppercase bytes joined by dashes, so the comparison
                    // depends on that format.
                    string publicKeyTokenString = BitConverter.ToString(assemblyName2.GetPublicKeyToken());
                    if (publicKeyTokenString == "89-84-5D-CD-80-80-CC-91" && 
						(assemblyName2.Name == "SqlWorkbench.Interfaces" || 
						 assemblyName2.Name == "Microsoft.SqlServer.Express.SqlWorkbench.Interfaces" ||
						 assemblyName2.Name == "Microsoft.SqlServer.Express.VSIntegration" ||
						 assemblyName2.Name == "Microsoft.SqlServer.SqlTools.VSIntegration"))
                    {
                        versionToLoad = assemblyName2.Version;
						matchingAssembly = assembly;
                    	assemblyName = assemblyName2.Name;
                        break;
                    }
                }

            	// Throws when called before SSMS has loaded any of these assemblies.
            	if (versionToLoad == null)
            	{
            		throw new ApplicationException("Could not find loaded version of SqlWorkbench.Interfaces");
            	}

				// This works for SSMS 2005 rtm until SSMS 2008 rtm - but note that SSMS 2008 RC uses this structure. For some reason the integration assembly
				// gets loaded before the DTE application object is built.
				var fileVersionInfo = FileVersionInfo.GetVersionInfo(matchingAssembly.Location);
				if (versionToLoad == new Version(9,0,242,0))
				{
					// A file build below 3000 maps to RTM, or to Express SP1 for the Express
					// assemblies; 3000 and above maps to SP2, or to plain Express.
					if (fileVersionInfo.FileBuildPart < 3000)
					{
						if (assemblyName == "Microsoft.SqlServer.Express.VSIntegration" || assemblyName == "Microsoft.SqlServer.Express.SqlWorkbench.Interfaces")
						{
							return SsmsVersion.Ssms2005expresssp1;
						}
						return SsmsVersion.Ssms2005rtm;
					}
					else
					{
						if (assemblyName == "Microsoft.SqlServer.Express.VSIntegration" || assemblyName == "Microsoft.SqlServer.Express.SqlWorkbench.Interfaces")
						{
							return SsmsVersion.Ssms2005express;
						}
						return SsmsVersion.Ssms2005sp2;
					}
				}
				else if (versionToLoad == new Version(10, 0, 0, 0))
				{
					if (fileVersionInfo.FileMinorPart < 50)
					{
						return SsmsVersion.Ssms2008;
					}
					else
					{
						return SsmsVersion.Ssms2008r2;
					}
				}
				else if (versionToLoad == new Version(11, 0, 0, 0))
				{
					return SsmsVersion.Ssms2011;
				}
				else if (versionToLoad == new Version(12, 0, 0, 0))
				{
					return SsmsVersion.Ssms2014;
				}
				// Any release not listed, including later ones, ends here, so support for a new
				// SSMS needs a branch added above.
				throw new ApplicationException(String.Format("Encountered unknown SSMS version {0}", versionToLoad));
			}
        }
	}
}
