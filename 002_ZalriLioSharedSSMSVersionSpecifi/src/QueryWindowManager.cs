/*
 * Opens, finds, reads and edits SSMS query windows through the DTE's documents. New windows come
 * from the script factory and are taken to be the active document straight after. Reads and writes
 * go through the document's TextDocument, and QueryWindowWriter wraps a document for output. A
 * window counts as augmented when a control of the wanted type has been added to its top-level
 * control, which is found from the window's handle. The add, find and remove methods all go
 * through that control.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Query windows made by SSMS's script factory and reached through the DTE's documents; an
    /// augmented window's control sits in the window's own control, found by its handle.
    /// </summary>
    public sealed class QueryWindowManager : IQueryWindowManager
    {
        /// <summary>
        /// Window Kind strings compared with the active window's Kind; c_TextDocument is the object
        /// name that gives a document's text.
        /// </summary>
        private const string c_DocumentWindow = "Document";
        private const string c_ToolWindow = "Tool";
        private const string c_TextDocument = "TextDocument";

        /// <summary>
        /// SSMS names every new window; only DeferToSsms keeps that name.
        /// </summary>
        public TextWriter CreateNewQueryWindow(DTE2 application, IConnectionProperties connectionProperties, string scriptName, Control control, NameGenerationStrategy nameGenerationStrategy)
        {
            ServiceProvider.GetService<ScriptFactory>(application).CreateNewBlankScript(ConnectionManager.GetUIConnectionInfo(connectionProperties));
            // The active document right after CreateNewBlankScript is taken as the window just
            // made.
            var document = application.ActiveDocument;
            if (nameGenerationStrategy != NameGenerationStrategy.DeferToSsms)
            {
                document.ActiveWindow.Caption = scriptName;
            }
            if (control != null)
            {
                // The control is added to the window's own control, which is what AugmentedControl
                // later searches.
                WindowControl(document).Controls.Add(control);
            }
            return new QueryWindowWriter(document);
        }

        public TextWriter CreateNewQueryWindow(DTE2 application, string connectionString, string scriptName, Control control, NameGenerationStrategy nameGenerationStrategy)
        {
            // The connection string is parsed into properties; ServerType is not set.
            var builder = new SqlConnectionStringBuilder(connectionString);
            var connectionProperties = new ConnectionProperties
                                           {
                                               ServerName = builder.DataSource,
                                               DatabaseName = builder.InitialCatalog,
                                               IntegratedSecurity = builder.IntegratedSecurity,
                                               UserName = builder.UserID,
                                               Password = builder.Password,
                                               ApplicationName = builder.ApplicationName
                                           };
            return CreateNewQueryWindow(application, connectionProperties, scriptName, control, nameGenerationStrategy);
        }

        public bool TryFindQueryWindowWithAugmentedControl<T>(DTE2 application, Predicate<T> doesWindowMatch, Func<T, TextReader, bool> shallReplaceContents, out TextWriter textWriter) where T : Control
        {
            foreach (Document document in application.Documents)
            {
                var control = AugmentedControl<T>(document);
                // The checks short-circuit. shallReplaceContents sees only windows that have the
                // control and pass doesWindowMatch, and it gets the full text, read before any
                // change.
                if (control != null && doesWindowMatch(control) && shallReplaceContents(control, new StringReader(AllText(document))))
                {
                    var text = TextOf(document);
                    // Deleting from the start point to the end point empties the window before the
                    // writer is handed back.
                    text.StartPoint.CreateEditPoint().Delete(text.EndPoint);
                    textWriter = new QueryWindowWriter(document);
                    // Only the first document that passes all three checks is cleared.
                    return true;
                }
            }
            textWriter = null;
            return false;
        }

        public bool QueryWindowSelected(DTE2 application)
        {
            // Both checks read only the active window, so both are false when its Kind is anything
            // else.
            return application.ActiveWindow.Kind == c_DocumentWindow;
        }

        public bool ToolWindowSelected(DTE2 application)
        {
            return application.ActiveWindow.Kind == c_ToolWindow;
        }

        public bool TryGetActiveQueryWindowAugmentedControl<T>(DTE2 application, out T control) where T : Control
        {
            var document = application.ActiveDocument;
            // With no active document the out value is null and the method returns false instead
            // of throwing.
            control = document == null ? null : AugmentedControl<T>(document);
            return control != null;
        }

        public TextReader GetActiveQueryWindowContents(DTE2 application)
        {
            return new StringReader(GetActiveQueryAllText(application));
        }

        public void ForEachAugmentedWindow<T>(DTE2 application, Action<T, Document> action) where T : Control
        {
            foreach (Document document in application.Documents)
            {
                var control = AugmentedControl<T>(document);
                if (control != null)
                {
                    action(control, document);
                }
            }
        }

        public void UnaugmentWindowIf<T>(DTE2 application, Predicate<T> unaugmentWindowPredicate) where T : Control
        {
            foreach (Document document in application.Documents)
            {
                var control = AugmentedControl<T>(document);
                if (control != null && unaugmentWindowPredicate(control))
                {
                    WindowControl(document).Controls.Remove(control);
                }
            }
        }

        public string GetActiveQuerySelectedText(DTE2 application)
        {
            // Throws SsmsIntegrationException through ActiveQueryDocument when no document is
            // active.
            return TextOf(ActiveQueryDocument(application)).Selection.Text;
        }

        public string GetActiveQueryAllText(DTE2 application)
        {
            return AllText(ActiveQueryDocument(application));
        }

        /// <summary>
        /// Only a writer made by this class can be passed; any other TextWriter fails the cast with
        /// InvalidCastException.
        /// </summary>
        public void MarkAsSaved(TextWriter queryWindowWriter)
        {
            ((QueryWindowWriter) queryWindowWriter).Document.Saved = true;
        }

        internal static TextDocument TextOf(Document document)
        {
            return (TextDocument) document.Object(c_TextDocument);
        }

        private static string AllText(Document document)
        {
            var text = TextOf(document);
            // The text between the document's start and end points, that is, all of it.
            return text.StartPoint.CreateEditPoint().GetText(text.EndPoint);
        }

        private static Document ActiveQueryDocument(DTE2 application)
        {
            var document = application.ActiveDocument;
            if (document == null)
            {
                throw new SsmsIntegrationException("No query window is active");
            }
            return document;
        }

        private static Control WindowControl(Document document)
        {
            // Control.FromHandle finds the managed control behind the window handle.
            return Control.FromHandle(document.ActiveWindow.HWnd);
        }

        private static T AugmentedControl<T>(Document document) where T : Control
        {
            // Only the first control of type T counts, so a second one added to the same window is
            // never found.
            return WindowControl(document).Controls.OfType<T>().FirstOrDefault();
        }
    }
}
