/*
 * Wraps System.Reflection so callers can reach types, constructors, fields, properties, methods
 * and event backing fields by name, including non-public and static members. Types are found by
 * assembly short name and type name among assemblies already loaded in the current app domain,
 * with lookups routed through s_TypeMemoizer. Member lookups start at the runtime type of the
 * instance, or at the given Type, and walk up BaseType, because a lookup on a derived type does
 * not return private members declared on its base classes. A name that resolves nowhere raises
 * MissingFieldException or MissingMemberException, while the Try variants return false instead.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;
using ZalriLio.Shared.Utils;
using ZalriLio.Shared.Utils.Collections;

namespace ZalriLio.SharedSSMS.Util
{
	public static class ReflectionUtils
	{
		/// <summary>
		/// Keyed by the (assembly name, type name) pair and built over GetTypeInternal, which does
		/// the actual search.
		/// </summary>
		private static readonly Memoizer<Pair<string, string>, Type> s_TypeMemoizer = new Memoizer<Pair<string, string>, Type>(GetTypeInternal);
		const BindingFlags c_BindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Compares against the simple name from GetName().Name, so any loaded version or culture
		/// matches, and the first matching assembly in GetAssemblies order wins. GetType with
		/// throwOnError true throws when that assembly lacks the type, rather than going on to
		/// another assembly with the same name.
		/// </summary>
		static Type GetTypeInternal(Pair<string, string> assemblyNameTypeName)
		{
			var assemblyName = assemblyNameTypeName.Left;
			var typeName = assemblyNameTypeName.Right;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.GetName().Name == assemblyName)
					return a.GetType(typeName, true);
			}
			// Reached only when no loaded assembly has the requested name; nothing is loaded on
			// demand here.
			throw new InvalidOperationException(String.Format("Assembly {0} not loaded in this app domain", assemblyName));
		}

		/// <summary>
		/// Both parts form one Pair key, so the same type name in two assemblies gives separate
		/// entries.
		/// </summary>
		public static Type GetType(string assemblyName, string typeName)
		{
			return s_TypeMemoizer.Get(new Pair<string, string>(assemblyName, typeName));
		}

		/// <summary>
		/// Searches instance constructors, public or not, whose parameter types match args in
		/// order; static constructors are excluded by the flags. For args {typeof(string),
		/// typeof(int)} a miss reports the member as ".ctor(System.String, System.Int32)".
		/// </summary>
		static ConstructorInfo GetConstructorInfo(Type type, params Type[] args)
		{
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
			if (ctor != null)
				return ctor;

			throw new MissingMemberException(type.FullName, ".ctor(" + String.Join(", ", Array.ConvertAll<Type, string>(args, t => t.FullName)) + ")");
		}

		/// <summary>
		/// Explicit parameter types pick the overload, which matters when an argument is null or
		/// its runtime type differs from the declared parameter type.
		/// </summary>
		public static TInstance Create<TInstance>(Type type, Type[] constructorArgTypes, params object[] constructorArgs)
		{
			var ctor = GetConstructorInfo(type, constructorArgTypes);
			return (TInstance)ctor.Invoke(constructorArgs);
		}

		/// <summary>
		/// Uses the parameterless constructor, which may be non-public.
		/// </summary>
		public static TInstance Create<TInstance>(Type type)
		{
			var ctor = GetConstructorInfo(type, new Type[0]);
			return (TInstance)ctor.Invoke(new object[0]);
		}

		/// <summary>
		/// The constructor is chosen by the compile-time TArg, not by arg's runtime type:
		/// Create&lt;object, Foo&gt;(t, "x") looks for ctor(object), not ctor(string).
		/// </summary>
		public static TInstance Create<TArg, TInstance>(Type type, TArg arg)
		{
			var ctor = GetConstructorInfo(type, new[] { typeof(TArg) });
			return (TInstance)ctor.Invoke(new object[] { arg });
		}

		public static TInstance Create<TArg1, TArg2, TInstance>(Type type, TArg1 arg1, TArg2 arg2)
		{
			var ctor = GetConstructorInfo(type, new[] { typeof(TArg1), typeof(TArg2) });
			return (TInstance)ctor.Invoke(new object[] { arg1, arg2 });
		}

		public static TInstance Create<TArg1, TArg2, TArg3, TInstance>(Type type, TArg1 arg1, TArg2 arg2, TArg3 arg3)
		{
			var ctor = GetConstructorInfo(type, new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) });
			return (TInstance)ctor.Invoke(new object[] { arg1, arg2, arg3 });
		}

		/// <summary>
		/// Walks from type up through BaseType so private fields of ancestors are found, and the
		/// nearest declaring class wins when names clash. The exception names the starting type,
		/// not the class where the search ended.
		/// </summary>
		private static FieldInfo GetFieldInfo(Type type, string field)
		{
			for (Type currentType = type; currentType != null; currentType = currentType.BaseType)
			{
				FieldInfo info = currentType.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (info != null)
				{
					return info;
				}
			}
			throw new MissingFieldException(type.FullName, field);
		}

		private static FieldInfo GetFieldInfo<TInstance>(TInstance instance, string field)
		{
			// Uses the runtime type, not TInstance, so a field declared on a subclass is reachable
			// through a base-typed reference; a null instance throws here.
			Type type = instance.GetType();
			return GetFieldInfo(type, field);
		}

		public static TValue GetFieldValue<TInstance, TValue>(TInstance instance, string field)
		{
			var info = GetFieldInfo(instance, field);
			// The cast throws InvalidCastException if TValue does not match the stored type, and
			// NullReferenceException when the field holds null and TValue is a value type.
			return (TValue)info.GetValue(instance);
		}

		public static TValue GetStaticFieldValue<TValue>(Type type, string field)
		{
			var info = GetFieldInfo(type, field);
			// Passing null as the target reads a static field; if an instance field is found
			// instead, GetValue throws.
			return (TValue)info.GetValue(null);
		}

		/// <summary>
		/// Reads the current value, passes it through updater and stores the result; for example,
		/// an int field at 3 with x =&gt; x + 1 ends at 4.
		/// </summary>
		public static void UpdateFieldValue<TInstance, TValue>(TInstance instance, string field, Func<TValue, TValue> updater)
		{
			var info = GetFieldInfo(instance, field);
			var oldValue = (TValue)info.GetValue(instance);
			var newValue = updater.Invoke(oldValue);
			info.SetValue(instance, newValue);
		}

		public static void UpdateStaticFieldValue<TValue>(Type type, string field, Func<TValue, TValue> updater)
		{
			var info = GetFieldInfo(type, field);
			var oldValue = (TValue)info.GetValue(null);
			var newValue = updater.Invoke(oldValue);
			info.SetValue(null, newValue);
		}

		public static void SetFieldValue<TInstance, TValue>(TInstance instance, string field, TValue newValue)
		{
			var info = GetFieldInfo(instance, field);
			info.SetValue(instance, newValue);
		}

		public static void SetStaticFieldValue<TValue>(Type type, string field, TValue newValue)
		{
			var info = GetFieldInfo(type, field);
			info.SetValue(null, newValue);
		}

		/// <summary>
		/// Uses the same base-walking search as GetFieldInfo but reports a miss through the return
		/// value, so callers choose whether to throw. GetProperty throws AmbiguousMatchException
		/// when one class declares several properties with this name, such as overloaded indexers.
		/// </summary>
		private static bool TryGetPropertyInfo(Type type, string property, out PropertyInfo propertyInfo)
		{
			propertyInfo = null;
			for (Type currentType = type; currentType != null; currentType = currentType.BaseType)
			{
				PropertyInfo info = currentType.GetProperty(property, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (info != null)
				{
					propertyInfo = info;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Throwing wrapper used by the Get and Set property helpers.
		/// </summary>
		private static PropertyInfo GetPropertyInfo(Type type, string property)
		{
			PropertyInfo info;
			if (!TryGetPropertyInfo(type, property, out info))
			{
				throw new MissingMemberException(type.FullName, property);
			}
			return info;
		}

		private static PropertyInfo GetPropertyInfo<TInstance>(TInstance instance, string property)
		{
			Type type = instance.GetType();
			return GetPropertyInfo(type, property);
		}

		public static TValue GetPropertyValue<TInstance, TValue>(TInstance instance, string property)
		{
			var info = GetPropertyInfo(instance, property);
			// The empty index array means only non-indexed properties can be read this way.
			return (TValue)info.GetValue(instance, new object[0]);
		}

		/// <summary>
		/// Returns false only when no property of that name exists, leaving value at default. An
		/// exception from the getter still propagates.
		/// </summary>
		public static bool TryGetPropertyValue<TInstance, TValue>(TInstance instance, string property, out TValue value)
		{
			value = default(TValue);
			PropertyInfo info;
			if (!TryGetPropertyInfo(instance.GetType(), property, out info))
			{
				return false;
			}
			value = (TValue)info.GetValue(instance, new object[0]);
			return true;
		}

		public static TValue GetStaticPropertyValue<TValue>(Type type, string property)
		{
			var info = GetPropertyInfo(type, property);
			return (TValue)info.GetValue(null, new object[0]);
		}

		public static void SetPropertyValue<TInstance, TValue>(TInstance instance, string property, TValue newValue)
		{
			var info = GetPropertyInfo(instance, property);
			// Needs a setter; for a get-only property SetValue throws ArgumentException.
			info.SetValue(instance, newValue, new object[0]);
		}

		public static void SetStaticPropertyValue<TValue>(Type type, string property, TValue newValue)
		{
			var info = GetPropertyInfo(type, property);
			info.SetValue(null, newValue, new object[0]);
		}

		/// <summary>
		/// Checks the static type TInstace and its bases rather than a runtime instance, so
		/// properties declared only on subclasses are not seen.
		/// </summary>
		public static bool HasProperty<TInstace>(string property)
		{
			PropertyInfo tempPropertyInfo;
			return TryGetPropertyInfo(typeof(TInstace), property, out tempPropertyInfo);
		}

		/// <summary>
		/// Matches by name and the given parameter types, class by class up the chain, and an empty
		/// args array selects a parameterless method. The first class with a match wins, so an
		/// override on the runtime type is found before the base declaration.
		/// </summary>
		private static MethodInfo GetMethodInfo(Type initialType, string method, params Type[] args)
		{
			for (Type currentType = initialType; currentType != null; currentType = currentType.BaseType)
			{
				var info = currentType.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
					null, CallingConventions.Any, args, null);
				if (info != null)
				{
					return info;
				}
			}
			throw new MissingMemberException(initialType.FullName, method);
		}

		private static MethodInfo GetMethodInfo<TInstance>(TInstance instance, string method, params Type[] args)
		{
			Type type = instance.GetType();
			return GetMethodInfo(type, method, args);
		}

		/// <summary>
		/// No types are passed to GetMethodInfo, so only a zero-parameter method matches.
		/// </summary>
		public static TResult CallMethod<TInstance, TResult>(TInstance instance, string method)
		{
			var info = GetMethodInfo(instance, method);
			return (TResult)info.Invoke(instance, new object[0]);
		}

		public static TResult CallStaticMethod<TResult>(Type type, string method)
		{
			var info = GetMethodInfo(type, method);
			return (TResult)info.Invoke(null, new object[0]);
		}

		public static void CallMethod<TInstance, TArg>(TInstance instance, string method, TArg arg)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg));
			info.Invoke(instance, new object[] { arg });
		}

		/// <summary>
		/// typeof(TArg) rather than arg.GetType() chooses the overload, so a null arg still
		/// resolves.
		/// </summary>
		public static TResult CallMethod<TInstance, TArg, TResult>(TInstance instance, string method, TArg arg)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg));
			return (TResult)info.Invoke(instance, new object[] { arg });
		}

		public static TResult CallStaticMethod<TArg, TResult>(Type type, string method, TArg arg)
		{
			var info = GetMethodInfo(type, method, typeof(TArg));
			return (TResult)info.Invoke(null, new object[] { arg });
		}

		public static void CallMethod<TInstance, TArg1, TArg2>(TInstance instance, string method, TArg1 arg1, TArg2 arg2)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg1), typeof(TArg2));
			info.Invoke(instance, new object[] { arg1, arg2 });
		}

		public static TResult CallMethod<TInstance, TArg1, TArg2, TResult>(TInstance instance, string method, TArg1 arg1, TArg2 arg2)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg1), typeof(TArg2));
			return (TResult)info.Invoke(instance, new object[] { arg1, arg2 });
		}

		public static void CallMethod<TInstance, TArg1, TArg2, TArg3>(TInstance instance, string method, TArg1 arg1, TArg2 arg2, TArg3 arg3)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg1), typeof(TArg2), typeof(TArg3));
			info.Invoke(instance, new object[] { arg1, arg2, arg3 });
		}

		/// <summary>
		/// Only the middle argument is resolved by runtime type through arg2.GetType(), so arg2
		/// must not be null; the other two use their generic types.
		/// </summary>
		public static void CallMethod<TInstance, TArg1, TArg3>(TInstance instance, string method, TArg1 arg1, object arg2, TArg3 arg3)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg1), arg2.GetType(), typeof(TArg3));
			info.Invoke(instance, new object[] { arg1, arg2, arg3 });
		}

		/// <summary>
		/// All four arguments are matched by runtime type, so none may be null, and a boxed int
		/// looks for an int parameter.
		/// </summary>
		public static void CallMethod(object instance, string method, object arg1, object arg2, object arg3, object arg4)
		{
			var info = GetMethodInfo(instance, method, arg1.GetType(), arg2.GetType(), arg3.GetType(), arg4.GetType());
			info.Invoke(instance, new object[] { arg1, arg2, arg3, arg4 });
		}

		public static TResult CallMethod<TInstance, TArg1, TArg2, TArg3, TResult>(TInstance instance, string method, TArg1 arg1, TArg2 arg2, TArg3 arg3)
		{
			var info = GetMethodInfo(instance, method, typeof(TArg1), typeof(TArg2), typeof(TArg3));
			return (TResult)info.Invoke(instance, new object[] { arg1, arg2, arg3 });
		}

		/// <summary>
		/// Rewrites the private delegate field behind a field-like event. Delegate.Combine(value,
		/// oldValue) puts value at the front of the invocation list, so it runs before handlers
		/// added earlier; with no prior handlers, Combine returns value alone.
		/// </summary>
		public static void ListenFirstForEvent<TInstance>(TInstance instance, string backingField, Delegate value)
		{
			UpdateFieldValue(instance, backingField, (Delegate oldValue) => Delegate.Combine(value, oldValue));
		}

		/// <summary>
		/// Returns true when value was already in the invocation list, leaving the field as it was;
		/// otherwise it prepends value and returns false. Delegate equality compares target and
		/// method, so a fresh delegate to the same method on the same object counts as already
		/// subscribed.
		/// </summary>
		public static bool ListenFirstForEventIfNotCurrentlySubscribed<TInstance>(TInstance instance, string backingField, Delegate value)
		{
			bool alreadySubscribed = false;
			UpdateFieldValue(instance, backingField, delegate(Delegate oldValue)
			{
				alreadySubscribed = oldValue != null && oldValue.GetInvocationList().Any(i => i == value);
				return alreadySubscribed ? oldValue : Delegate.Combine(value, oldValue);
			});
			return alreadySubscribed;
		}

		/// <summary>
		/// inherit false limits the search to attributes declared directly on type, not on its
		/// bases.
		/// </summary>
		public static bool TryGetAttribute<T>(Type type, out T attribute)
			where T : Attribute
		{
			var attributes = type.GetCustomAttributes(typeof (T), false);
			// The count is passed to Aver.InRange with bounds 0 and 1 before the single-attribute
			// branch below.
			Aver.InRange(0, 1, attributes.Length, String.Format("Multiple Attributes of type {0} found for type {1}", typeof (T), type));

			if (attributes.Length == 1)
			{
				attribute = (T) attributes[0];
				return true;
			}

			attribute = null;
			return false;
		}

		public static bool TryGetAttribute<T>(Assembly assembly, out T attribute) where T : Attribute
		{
			var attributes = assembly.GetCustomAttributes(typeof (T), false);
			Aver.InRange(0, 1, attributes.Length, "Unsupported number of attributes. I can only deal with 0 or 1");

			if (attributes.Length == 1)
			{
				attribute = (T) attributes[0];
				return true;
			}

			attribute = null;
			return false;
		}

		/// <summary>
		/// default(T) is null because T is a class; TryGetAttribute overwrites it through the out
		/// parameter.
		/// </summary>
		public static T GetAttribute<T>(Assembly assembly) where T : Attribute
		{
			var attribute = default(T);
			Aver.True(TryGetAttribute(assembly, out attribute), "Only 1 attribute should be present");
			return attribute;
		}

		/// <summary>
		/// Looks for "&lt;Name&gt;.dll" in dir and accepts it only if its full name (name, version,
		/// culture and public key token) equals the requested one. A file with another version
		/// returns false even though Assembly.LoadFrom has already run on it.
		/// </summary>
		public static bool TryLoadFromIfExists(string dir, AssemblyName requestedAssemblyName, out Assembly assembly)
		{
			var dllPath = Path.Combine(dir, requestedAssemblyName.Name + ".dll");
			if (File.Exists(dllPath))
			{
				var maybeAssembly = Assembly.LoadFrom(dllPath);
				var assemblyName = maybeAssembly.GetName();
				if (assemblyName.FullName == requestedAssemblyName.FullName)
				{
					assembly = maybeAssembly;
					return true;
				}
			}

			assembly = null;
			return false;
		}

		/// <summary>
		/// Renders each of the 8 bytes as two lowercase hex digits with no separators, so bytes
		/// 0x0A, 0xFF, ... give "0aff...", 16 characters in all; any other length throws.
		/// </summary>
		internal static string ConvertPublicKeyTokenToString(byte[] publicKeyToken)
		{
			Aver.ArgumentNotNull(publicKeyToken, "publicKeyToken");
			if (publicKeyToken.Length != 8)
			{
				throw new ArgumentOutOfRangeException("publicKeyToken", publicKeyToken, "Length must be 8");
			}
			return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}{6:x2}{7:x2}", new object[]
			{
				publicKeyToken[0],
				publicKeyToken[1],
				publicKeyToken[2],
				publicKeyToken[3],
				publicKeyToken[4],
				publicKeyToken[5],
				publicKeyToken[6],
				publicKeyToken[7]
			});
		}

		/// <summary>
		/// Enum.GetValues returns values sorted by their unsigned magnitude, not by declaration
		/// order, and each element is unboxed into a strongly typed T[].
		/// </summary>
		public static T[] AllEnumValues<T>()
		{
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("Generic argument must be an enum type", "T");
			}
			Array values = Enum.GetValues(typeof(T));
			T[] array = new T[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				T value = (T)((object)values.GetValue(i));
				array[i] = value;
			}
			return array;
		}
	}
}
