/*
 * Declares operations on SSMS query windows, each taking the DTE2 application object. They cover
 * opening a new window from connection properties or a connection string and getting a TextWriter
 * onto it, finding or iterating windows that carry an augmented control of type T, and reading the
 * active window's selected or full text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace ZalriLio.SharedSSMS.Interface
{
	public interface IQueryWindowManager
	{
		TextWriter CreateNewQueryWindow(DTE2 application, IConnectionProperties connectionProperties, string scriptName,
			Control control, NameGenerationStrategy nameGenerationStrategy);

		TextWriter CreateNewQueryWindow(DTE2 application, string connectionString, string scriptName,
			Control control, NameGenerationStrategy nameGenerationStrategy);

		bool TryFindQueryWindowWithAugmentedControl<T>(DTE2 application, Predicate<T> doesWindowMatch,
			Func<T, TextReader, bool> shallReplaceContents, out TextWriter textWriter) where T : Control;
		bool QueryWindowSelected(DTE2 application);
		bool ToolWindowSelected(DTE2 application);
		bool TryGetActiveQueryWindowAugmentedControl<T>(DTE2 application, out T control)
			where T : Control;
		TextReader GetActiveQueryWindowContents(DTE2 application);
		void ForEachAugmentedWindow<T>(DTE2 application, Action<T, Document> action) where T : Control;
		void UnaugmentWindowIf<T>(DTE2 application, Predicate<T> unaugmentWindowPredicate) where T : Control;
		string GetActiveQuerySelectedText(DTE2 application);
		string GetActiveQueryAllText(DTE2 application);
		/// <summary>
		/// Takes the writer obtained from a CreateNewQueryWindow or find call.
		/// </summary>
		void MarkAsSaved(TextWriter queryWindowWriter);
	}
}
