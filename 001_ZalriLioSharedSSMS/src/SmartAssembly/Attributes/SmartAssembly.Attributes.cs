/*
 * Declares marker attributes in the SmartAssembly.Attributes namespace; TriggerName.ToString in
 * this document, for example, carries DoNotCaptureVariables. None has fields or properties, and
 * every constructor body is empty, so applying one leaves only metadata on its target. Each
 * AttributeUsage limits where the attribute may be written, and using it on any other target is a
 * compile error. None sets AllowMultiple, so each may appear at most once per target.
 */
using System;

namespace SmartAssembly.Attributes
{
    /// <summary>
    /// Allowed on classes, structs, constructors and methods; TriggerName applies it to a method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotCaptureVariablesAttribute : Attribute
    {
        public DoNotCaptureVariablesAttribute()
        {
        }
    }

    /// <summary>
    /// The attribute class itself carries two attributes declared further down in this namespace,
    /// which C# permits. Inherited = true is spelled out, although it is also the AttributeUsage
    /// default.
    /// </summary>
    [DoNotPrune]
    [DoNotObfuscate]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public sealed class DoNotCaptureFieldsAttribute : Attribute
    {
        public DoNotCaptureFieldsAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public sealed class DoNotObfuscateAttribute : Attribute
    {
        public DoNotObfuscateAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class DoNotObfuscateTypeAttribute : Attribute
    {
        public DoNotObfuscateTypeAttribute()
        {
        }
    }

    /// <summary>
    /// Accepts the widest set of targets in this namespace, including properties, events and
    /// parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class DoNotPruneAttribute : Attribute
    {
        public DoNotPruneAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class DoNotPruneTypeAttribute : Attribute
    {
        public DoNotPruneTypeAttribute()
        {
        }
    }

    /// <summary>
    /// Restricted to classes only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DoNotSealTypeAttribute : Attribute
    {
        public DoNotSealTypeAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ReportExceptionAttribute : Attribute
    {
        public ReportExceptionAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class ObfuscateControlFlowAttribute : Attribute
    {
        public ObfuscateControlFlowAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotObfuscateControlFlowAttribute : Attribute
    {
        public DoNotObfuscateControlFlowAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Interface)]
    public sealed class ObfuscateToAttribute : Attribute
    {
        /// <summary>
        /// The string argument is accepted but not stored, so no member of the instance exposes it;
        /// it survives only in the attribute metadata.
        /// </summary>
        public ObfuscateToAttribute(string newName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class ObfuscateNamespaceToAttribute : Attribute
    {
        /// <summary>
        /// As above, the name argument is discarded by the constructor and is kept only in the
        /// metadata.
        /// </summary>
        public ObfuscateNamespaceToAttribute(string newName)
        {
        }
    }

    /// <summary>
    /// Allows the same targets as the attribute below it, plus assembly and module.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotEncodeStringsAttribute : Attribute
    {
        public DoNotEncodeStringsAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class EncodeStringsAttribute : Attribute
    {
        public EncodeStringsAttribute()
        {
        }
    }
    
    /// <summary>
    /// Allows the same target set as the assembly-level string attribute above.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class ExcludeFromMemberRefsProxyAttribute : Attribute
    {
        public ExcludeFromMemberRefsProxyAttribute()
        {
        }
    }
}
