/*
 * Creates one instance of T per closed generic type through the shared object factory on first
 * access and exposes it to subclasses. The lock makes concurrent first reads create only one.
 */
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.Util
{
	[DoNotObfuscateType]
	public class VersionSpecificClass<T> where T : class
	{
		private static T s_Implementation = null;
		private static object s_CreateLock = new object();

		// ReSharper disable StaticFieldInGenericType
		protected static T Implementation
		{
			get
			{
				lock (s_CreateLock)
				{
					if (s_Implementation == null)
					{
						s_Implementation = SharedSsmsObjectFactory.Instance.Create<T>();
					}
				}
				return s_Implementation;
			}
		}
		// ReSharper restore StaticFieldInGenericType
	}
}
