/*
 * Runs Example.Program.Main end to end on small PDFs written to the temp folder. The first test
 * expects three pages, a title for each bookmark and outline page mode. The second passes only an
 * output path, so the stored pair count is 0, and expects the message and no file.
 */
using System;
using System.IO;
using iTextSharp.text.pdf;
using NUnit.Framework;

namespace Tests
{
    public class MergeTests
    {
        private static string WritePdf(string name, int pages)
        {
            string kids = "", objects = "";
            // Objects 1 and 2 are the catalog and the page tree, so pages start at 3; for pages =
            // 2 the kids are 3 0 R 4 0 R.
            for (int i = 3; i < 3 + pages; i++)
            {
                kids += i + " 0 R ";
                objects += i + " 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 200 100]>>endobj\n";
            }
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Count "
                + pages + "/Kids[" + kids + "]>>endobj\n" + objects + "trailer<</Root 1 0 R>>\n%%EOF\n");
            return path;
        }

        [Test]
        public void MergesWithABookmarkForEachPage()
        {
            string output = Path.Combine(Path.GetTempPath(), "merged.pdf");
            Example.Program.Main(new[] { output, WritePdf("a.pdf", 1), "First", WritePdf("b.pdf", 2), "Second" });

            Assert.AreEqual(3, new PdfReader(output).NumberOfPages);
            string text = File.ReadAllText(output);
            StringAssert.Contains("/Title(First)", text);
            StringAssert.Contains("/Title(Second)", text);
            StringAssert.Contains("/PageMode/UseOutlines", text);
        }

        [Test]
        public void NoPairsWritesTheMessageAndNoFile()
        {
            string output = Path.Combine(Path.GetTempPath(), "none.pdf");
            File.Delete(output);
            StringWriter console = new StringWriter();
            Console.SetOut(console);

            Example.Program.Main(new[] { output });

            StringAssert.Contains("Pdf Page Num = 0 ! Quit！", console.ToString());
            Assert.IsFalse(File.Exists(output));
        }
    }
}
