/*
 * Scripts an SMO object to T-SQL strings by invoking SMO's non-public scripting methods through
 * reflection. GetScriptingOptions builds options that enable DRI, bindings, triggers and indexes,
 * and sets the target server version and alter-related properties by name. Script adjusts those
 * options and sends tables to ScriptTableAsCreate. For any other object, it invokes every
 * non-public Touch method and then the first ScriptAlterInternal it finds. If no matching method
 * exists, an empty collection is returned.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using Microsoft.SqlServer.Management.Smo;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    public class SmoScripter_2008r2AndBefore : ISmoScripter
    {
        private ScriptingOptions GetScriptingOptions(SqlSmoObject toScript)
        {
            var scriptingOptions = new ScriptingOptions
                                       {
                                           DriAll = true, // Script indexes, foreign keys, bindings, etc
                                           Bindings = true,
                                           Triggers = true,
                                           Indexes = true,
                                       };
            // These members are reached by name through reflection rather than called directly.
            // The target version is taken from the object being scripted.
            ReflectionUtils.CallMethod(scriptingOptions, "SetTargetServerVersion", toScript);
            ReflectionUtils.SetPropertyValue(scriptingOptions, "ScriptForAlter", true);
            ReflectionUtils.SetPropertyValue(scriptingOptions, "SuppressDirtyCheck", true);
            ReflectionUtils.SetPropertyValue(scriptingOptions, "ForDirectExecution", true);

            return scriptingOptions;
        }

        public StringCollection Script(SqlSmoObject toScript)
        {
            var scriptingOptions = GetScriptingOptions(toScript);
            // ForDirectExecution, set to true in GetScriptingOptions, is switched off here, so
            // Script always works with it false.
            ReflectionUtils.SetPropertyValue(scriptingOptions, "ForDirectExecution", false);

            ReflectionUtils.SetPropertyValue(scriptingOptions, "EnforceScriptingOptions", true);
            var dbObjectScriptString = new StringCollection();

            // Tables take the create path instead of the alter path, with the same options.
            if (toScript is Table) // Table scripting is a little odd
            {
                return ScriptTableAsCreate((Table)toScript, scriptingOptions);
            }

            // Only non-public instance methods are searched, and they are matched by name alone,
            // whatever their parameters.
            var memberInfos = toScript.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var memberInfo in memberInfos)
            {
                // Every Touch method found is invoked with no arguments, and all of them run
                // before any alter script is produced.
                if (memberInfo.Name.Equals("Touch"))
                {
                    memberInfo.Invoke(toScript, new object[] { });
                }
            }

            foreach (var memberInfo in memberInfos)
            {
                // Only the first ScriptAlterInternal found is used, and it writes its script lines
                // into dbObjectScriptString.
                if (memberInfo.Name.Equals("ScriptAlterInternal"))
                {
                    memberInfo.Invoke(toScript, new object[] { dbObjectScriptString, scriptingOptions });

                    return dbObjectScriptString;
                }
            }

            // This collection is empty when the type has no ScriptAlterInternal.
            return dbObjectScriptString;
        }

        /// <summary>
        /// Mirrors the alter path by calling the first non-public ScriptCreate with the results
        /// collection and the options. The results stay empty if no ScriptCreate is found.
        /// </summary>
        private StringCollection ScriptTableAsCreate(Table toScript, object scriptingOptions)
        {
            var results = new StringCollection();
            var members = toScript.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var memberInfo in members)
            {
                if (memberInfo.Name.Equals("ScriptCreate"))
                {
                    memberInfo.Invoke(toScript, new object[] { results, scriptingOptions });

                    return results;
                }
            }

            return results;
        }
    }
}
