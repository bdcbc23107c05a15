/*
 * Picks the implementation assembly for the running SSMS version and creates objects from it by
 * interface. The constructor takes a map from SsmsVersion to assembly name. On first use,
 * VersionSpecificAssembly asks VersionUtils.RunningSsmsVersion for the version, loads the mapped
 * assembly and keeps it in m_VersionSpecificAssembly. Create<T> then needs exactly one concrete
 * exported type assignable to T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS
{
	public class VersionSpecificObjectFactory
	{
		protected readonly IDictionary<SsmsVersion, string> m_VersionSpecificAssemblies;
		protected Assembly m_VersionSpecificAssembly;

		public VersionSpecificObjectFactory(IDictionary<SsmsVersion, string> versionSpecificAssemblies)
		{
			if (versionSpecificAssemblies == null)
				throw new ArgumentNullException("versionSpecificAssemblies");

			m_VersionSpecificAssemblies = versionSpecificAssemblies;
		}

		protected virtual Assembly VersionSpecificAssembly
		{
			get
			{
				// Cached after the first successful load; a failure throws and leaves the field
				// null, so the next call tries again.
				if(m_VersionSpecificAssembly == null)
				{
					var ssmsVersion = VersionUtils.RunningSsmsVersion;
					if(!m_VersionSpecificAssemblies.ContainsKey(ssmsVersion))
					{
						throw new ApplicationException(string.Format("No assembly provided for SSMS version {0}", ssmsVersion));
					}
					m_VersionSpecificAssembly = Assembly.Load(m_VersionSpecificAssemblies[ssmsVersion]);
				}
				return m_VersionSpecificAssembly;
			}
		}

		public T Create<T>()
		{
			var assembly = VersionSpecificAssembly;
			var validTypes = new List<Type>();

			// IsAbstract also excludes interfaces, so only concrete public classes count.
			foreach (var type in assembly.GetExportedTypes().Where(type => typeof (T).IsAssignableFrom(type) && !type.IsAbstract))
			{
				validTypes.Add(type);
			}

			if (validTypes.Count == 0)
				throw new InvalidOperationException(string.Format("No suitable candidate type found for type {0} in assembly {1} ({2})", typeof(T), assembly, assembly.Location));

			if (validTypes.Count > 1)
				throw new InvalidOperationException(string.Format("Cannot choose between multiple possible candidate types found for type {0} in assembly {1} ({2})", typeof(T), assembly, assembly.Location));

			var implementationType = validTypes[0];
			// Only public parameterless constructors are found here.
			var noArgConstructor = implementationType.GetConstructor(new Type[0]);
			return (T) noArgConstructor.Invoke(new object[0]);
		}
	}
}
