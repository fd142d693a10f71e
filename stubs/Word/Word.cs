// Stand-in for Word automation (Microsoft.Office.Interop.Word), which is not to be had here.
// Documents.Add reads the file's text; PrintOut prints that text through the system's printing.
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2
    }

    public interface _Application
    {
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface _Document
    {
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Application : _Application
    {
        public Documents Documents { get; } = new Documents();

        /// <summary>
        /// Does nothing; Word's Quit closes the application.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        /// <summary>
        /// Reads the template path as plain text; Word opens it as a formatted document.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return new Document(File.ReadAllText((string)Template));
        }
    }

    public class Document : _Document
    {
        private readonly string text;

        public Document(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Ignores every argument and prints one page of plain text, unlike Word's PrintOut.
        /// </summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint,
            ref object PrintZoomColumn, ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            using (PrintDocument document = new PrintDocument())
            using (Font font = new Font("Arial", 10f))
            {
                document.PrintPage += (sender, e) => e.Graphics.DrawString(this.text, font, Brushes.Black, e.MarginBounds);
                document.Print();
            }
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }
}
