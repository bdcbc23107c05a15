/*
 * Adapts a query window to a TextWriter. The constructor fixes an edit point at the end of the
 * document's text, and each Write inserts at that point. EditPoint.Insert leaves the point after
 * what it inserted, so successive writes come out in order after the text that was already there.
 */
using System.IO;
using System.Text;
using EnvDTE;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Writes into a query window's text, from where its text ended when the writer was made.
    /// </summary>
    internal sealed class QueryWindowWriter : TextWriter
    {
        private readonly Document m_Document;
        private readonly EditPoint m_EditPoint;

        public QueryWindowWriter(Document document)
        {
            m_Document = document;
            // The point is anchored to where the text ends at construction. Later writes land
            // here, not at wherever the end is by then.
            m_EditPoint = QueryWindowManager.TextOf(document).EndPoint.CreateEditPoint();
        }

        public Document Document
        {
            get { return m_Document; }
        }

        public override Encoding Encoding
        {
            // Unicode is only reported here: nothing is encoded to bytes, because the text goes
            // into the buffer as strings.
            get { return Encoding.Unicode; }
        }

        public override void Write(char value)
        {
            // Overloads that TextWriter provides and this class does not override, such as
            // Write(char[], int, int), reach the buffer through this method, one character per
            // Insert.
            m_EditPoint.Insert(value.ToString());
        }

        public override void Write(string value)
        {
            m_EditPoint.Insert(value);
        }
    }
}
