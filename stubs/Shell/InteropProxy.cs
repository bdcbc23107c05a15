// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// Stands a plain object behind the interop interfaces that its StandIn attribute names: each
	/// call goes to the plain object's public member of the same name, with proxied arguments
	/// unwrapped and plain stand-in results wrapped in the declared interface type.
	/// </summary>
	public class InteropProxy : RealProxy, IRemotingTypeInfo
	{
		private readonly object m_Target;

		private InteropProxy(object target, Type type)
			: base(type)
		{
			m_Target = target;
			TypeName = type.FullName;
		}

		public string TypeName { get; set; }

		public static T Wrap<T>(object target)
		{
			return (T) Wrap(target, typeof(T));
		}

		public static object Wrap(object target, Type declaredType)
		{
			var types = StandInTypes(target);
			if (types.Length == 0)
				return target;
			var type = declaredType.IsInterface && types.Any(declaredType.IsAssignableFrom) ? declaredType : types[0];
			return new InteropProxy(target, type).GetTransparentProxy();
		}

		/// <summary>
		/// The plain object behind a proxy; any other value as it is.
		/// </summary>
		public static object Unwrap(object value)
		{
			if (value != null && RemotingServices.IsTransparentProxy(value))
			{
				var proxy = RemotingServices.GetRealProxy(value) as InteropProxy;
				if (proxy != null)
					return proxy.m_Target;
			}
			return value;
		}

		public bool CanCastTo(Type fromType, object o)
		{
			return fromType.IsInstanceOfType(m_Target) || StandInTypes(m_Target).Any(fromType.IsAssignableFrom);
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage) msg;
			var args = call.Args.Select(Unwrap).ToArray();
			var declared = (MethodInfo) call.MethodBase;
			try
			{
				var method = declared.DeclaringType == typeof(object) ? declared : FindMethod(call.MethodName, args);
				var result = Wrap(method.Invoke(m_Target, args), declared.ReturnType);
				var parameters = declared.GetParameters();
				for (int i = 0; i < args.Length; i++)
				{
					if (parameters[i].ParameterType.IsByRef)
						args[i] = Wrap(args[i], parameters[i].ParameterType.GetElementType());
				}
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
			catch (Exception e)
			{
				return new ReturnMessage(e, call);
			}
		}

		private MethodInfo FindMethod(string name, object[] args)
		{
			var candidates = m_Target.GetType().GetMethods()
				.Where(m => m.Name == name && m.GetParameters().Length == args.Length)
				.ToList();
			var method = candidates.FirstOrDefault(m => m.GetParameters().Select((p, i) => Accepts(p.ParameterType, args[i])).All(ok => ok))
				?? candidates.FirstOrDefault();
			if (method == null)
				throw new NotImplementedException(String.Format("The shell stand-in's {0} has no member {1}", m_Target.GetType().Name, name));
			return method;
		}

		private static bool Accepts(Type parameterType, object arg)
		{
			var type = parameterType.IsByRef ? parameterType.GetElementType() : parameterType;
			return arg == null ? !type.IsValueType : type.IsInstanceOfType(arg);
		}

		private static Type[] StandInTypes(object target)
		{
			if (target == null)
				return Type.EmptyTypes;
			var attribute = (StandInAttribute) Attribute.GetCustomAttribute(target.GetType(), typeof(StandInAttribute));
			return attribute == null ? Type.EmptyTypes : attribute.Types;
		}
	}
}
