// A stand-in for the iTextSharp 5 members that PdfMerger calls: NuGet serves no iTextSharp here,
// so each hands on to iTextSharp.LGPLv2.Core, a port of iTextSharp 4.1.6.
extern alias lgpl;
using System.Collections.Generic;
using System.IO;
using lgpl::System.util;

namespace iTextSharp.text
{
    public class Rectangle
    {
        internal lgpl::iTextSharp.text.Rectangle Inner;
    }

    public class Document
    {
        internal readonly lgpl::iTextSharp.text.Document Inner;

        public Document() => Inner = new lgpl::iTextSharp.text.Document();
        public Document(Rectangle pageSize) => Inner = new lgpl::iTextSharp.text.Document(pageSize.Inner);
        public void Open() => Inner.Open();
        public void Close() => Inner.Close();
    }
}

namespace iTextSharp.text.pdf
{
    /// <summary>
    /// Only the page-mode constant is kept, in a static class, whereas in iTextSharp PdfWriter is
    /// the writer class that PdfCopy derives from.
    /// </summary>
    public static class PdfWriter
    {
        public const int PageModeUseOutlines = lgpl::iTextSharp.text.pdf.PdfWriter.PageModeUseOutlines;
    }

    public class PdfImportedPage
    {
        internal lgpl::iTextSharp.text.pdf.PdfImportedPage Inner;
    }

    public class PdfReader
    {
        internal readonly lgpl::iTextSharp.text.pdf.PdfReader Inner;

        public PdfReader(string filename) => Inner = new lgpl::iTextSharp.text.pdf.PdfReader(filename);
        public int NumberOfPages => Inner.NumberOfPages;
        public void ConsolidateNamedDestinations() => Inner.ConsolidateNamedDestinations();
        public Rectangle GetPageSizeWithRotation(int index) => new Rectangle { Inner = Inner.GetPageSizeWithRotation(index) };
        public void Close() => Inner.Close();
    }

    public class PdfCopy
    {
        private readonly lgpl::iTextSharp.text.pdf.PdfCopy inner;

        public PdfCopy(Document document, Stream os) => inner = new lgpl::iTextSharp.text.pdf.PdfCopy(document.Inner, os);
        public PdfImportedPage GetImportedPage(PdfReader reader, int pageNumber) => new PdfImportedPage { Inner = inner.GetImportedPage(reader.Inner, pageNumber) };
        public void AddPage(PdfImportedPage page) => inner.AddPage(page.Inner);

        public List<Dictionary<string, object>> Outlines
        {
            set => inner.Outlines = value.ConvertAll<INullValueDictionary<string, object>>(b => new NullValueDictionary<string, object>(b));
        }

        public int ViewerPreferences
        {
            set => inner.ViewerPreferences = value;
        }
    }
}
