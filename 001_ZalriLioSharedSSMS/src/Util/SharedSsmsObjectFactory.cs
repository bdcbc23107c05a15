using System.Collections.Generic;
using System.Reflection;

namespace ZalriLio.SharedSSMS.Util
{
	// This is deliberately non-static, for those SharedSSMS libraries which cannot statically reference a library
	// that contains a reference to this.
	class SharedSsmsObjectFactory : VersionSpecificObjectFactory
	{
		/// <summary>
		/// Repeats the base logic but pins the loaded assembly to this assembly's own version, so
		/// the version-specific assemblies must be built with the same version number.
		/// </summary>
		protected override Assembly VersionSpecificAssembly
		{
			get
			{
				// Each version specific object factory provides implementation types in different assemblies. But
				// SharedSSMS.Util is intented to be accompanied by exactly one copy of this class. So we override
				// the assembly location to be in the correct place.
				if (m_VersionSpecificAssembly == null)
				{
					var ssmsVersion = VersionUtils.RunningSsmsVersion;
					if (!m_VersionSpecificAssemblies.ContainsKey(ssmsVersion))
					{
						throw new System.ApplicationException(string.Format("No assembly provided for SSMS version {0}", ssmsVersion));
					}
					// Builds a partial name such as "ZalriLio.SharedSSMS.VersionSpecific.2008,
					// Version=x.y.z.w", with no culture or public key token.
					m_VersionSpecificAssembly = Assembly.Load(m_VersionSpecificAssemblies[ssmsVersion]
						+ ", Version=" + Assembly.GetExecutingAssembly().GetName().Version);
				}
				return m_VersionSpecificAssembly;
			}
		}

		/// <summary>
		/// Every SsmsVersion value needs an entry here, or VersionSpecificAssembly throws for that
		/// version.
		/// </summary>
		protected SharedSsmsObjectFactory()
			: base(new Dictionary<SsmsVersion, string>
				   {
					   { SsmsVersion.Ssms2005rtm, "ZalriLio.SharedSSMS.VersionSpecific.2005rtm" },
					   { SsmsVersion.Ssms2005sp2, "ZalriLio.SharedSSMS.VersionSpecific.2005sp2" },
					   { SsmsVersion.Ssms2008, "ZalriLio.SharedSSMS.VersionSpecific.2008" },
					   { SsmsVersion.Ssms2008r2, "ZalriLio.SharedSSMS.VersionSpecific.2008r2" },
					   { SsmsVersion.Ssms2005express, "ZalriLio.SharedSSMS.VersionSpecific.2005express" },
					   { SsmsVersion.Ssms2005expresssp1, "ZalriLio.SharedSSMS.VersionSpecific.2005expresssp1" },
					   { SsmsVersion.Ssms2011, "ZalriLio.SharedSSMS.VersionSpecific.2011" },
					   { SsmsVersion.Ssms2014, "ZalriLio.SharedSSMS.VersionSpecific.2014" },
				   })
		{
		}

		/// <summary>
		/// Created when the type initializes; the assembly itself is loaded only on first use.
		/// </summary>
		internal static SharedSsmsObjectFactory Instance = new SharedSsmsObjectFactory();
	}
}
