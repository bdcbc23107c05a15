/*
 * Offers query-window operations as static methods, each of which forwards its arguments unchanged
 * to Implementation, the version-specific IQueryWindowManager supplied through
 * VersionSpecificClass. The class keeps no state of its own. The generic methods locate query
 * windows by a WinForms control of type T attached to them, and the text methods read the active
 * window's contents or selection.
 */
namespace ZalriLio.SharedSSMS
{
    using System.IO;
    using EnvDTE80;
    using ZalriLio.SharedSSMS.Interface;
    using ZalriLio.SharedSSMS.Util;
    using System;
    using System.Windows.Forms;
    using EnvDTE;

    public class QueryWindowManager : VersionSpecificClass<IQueryWindowManager>
    {
        /// <summary>
        /// With a private constructor and only static members, the class is used without instances.
        /// </summary>
        private QueryWindowManager()
        {
        }

        public static TextWriter CreateNewQueryWindow(DTE2 application, IConnectionProperties connectionProperties, string scriptName)
        {
            // This overload passes no control (null) and leaves naming to SSMS through
            // NameGenerationStrategy.DeferToSsms.
            return Implementation.CreateNewQueryWindow(application, connectionProperties, scriptName, null, NameGenerationStrategy.DeferToSsms);
        }

        /// <summary>
        /// Takes a raw connection string instead of IConnectionProperties, with the caller's
        /// control and naming strategy.
        /// </summary>
        public static TextWriter CreateNewQueryWindow(DTE2 application, string connectionString, string scriptName, Control control, NameGenerationStrategy nameGenerationStrategy)
        {
            return Implementation.CreateNewQueryWindow(application, connectionString, scriptName, control, nameGenerationStrategy);
        }

        /// <summary>
        /// Unlike the first overload above, this passes the caller's control and naming strategy through
        /// to the implementation.
        /// </summary>
        public static TextWriter CreateNewPimpedQueryWindow(DTE2 application, IConnectionProperties connectionProperties, string scriptName, Control control, NameGenerationStrategy strategy)
        {
            return Implementation.CreateNewQueryWindow(application, connectionProperties, scriptName, control, strategy);
        }

        /// <summary>
        /// doesWindowMatch receives each candidate's attached control; shallReplaceContents
        /// receives that control and a reader over the window's text; the writer comes back through
        /// textWriter.
        /// </summary>
        public static bool TryFindQueryWindowWithAugmentedControl<T>(DTE2 application, Predicate<T> doesWindowMatch, Func<T, TextReader, bool> shallReplaceContents, out TextWriter textWriter) where T : Control
        {
            return Implementation.TryFindQueryWindowWithAugmentedControl(application, doesWindowMatch, shallReplaceContents, out textWriter);
        }

        /// <summary>
        /// QueryWindowSelected and ToolWindowSelected both report on the currently active window.
        /// </summary>
        public static bool QueryWindowSelected(DTE2 application)
        {
            return Implementation.QueryWindowSelected(application);
        }

        public static bool ToolWindowSelected(DTE2 application)
        {
            return Implementation.ToolWindowSelected(application);
        }

        public static bool TryGetActiveQueryWindowAugmentedControl<T>(DTE2 application, out T control) where T : Control
        {
            return Implementation.TryGetActiveQueryWindowAugmentedControl(application, out control);
        }

        public static TextReader GetActiveQueryWindowContents(DTE2 application)
        {
            return Implementation.GetActiveQueryWindowContents(application);
        }

        /// <summary>
        /// The action receives each attached control of type T together with the EnvDTE Document of
        /// its window.
        /// </summary>
        public static void ForEachAugmentedWindow<T>(DTE2 application, Action<T, Document> action) where T : Control
        {
            Implementation.ForEachAugmentedWindow(application, action);
        }

        /// <summary>
        /// The predicate decides, per attached control of type T, whether that window has its
        /// control removed.
        /// </summary>
        public static void UnaugmentWindowIf<T>(DTE2 application, Predicate<T> actionOnParentWithChild) where T : Control
        {
            Implementation.UnaugmentWindowIf(application, actionOnParentWithChild);
        }

        /// <summary>
        /// The selected-text and all-text methods both read the active query window, returning
        /// strings rather than a reader.
        /// </summary>
        public static string GetActiveQuerySelectedText(DTE2 application)
        {
            return Implementation.GetActiveQuerySelectedText(application);
        }

        public static string GetActiveQueryAllText(DTE2 application)
        {
            return Implementation.GetActiveQueryAllText(application);
        }

        /// <summary>
        /// Takes a TextWriter such as those returned by the CreateNew methods.
        /// </summary>
        public static void MarkAsSaved(TextWriter queryWindowWriter)
        {
            Implementation.MarkAsSaved(queryWindowWriter);
        }
    }
}
