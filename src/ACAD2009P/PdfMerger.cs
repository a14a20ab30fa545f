/*
 * An AutoCAD command reads a plot count, an output path and paired lists of PDF paths and bookmark
 * titles from an Xrecord stored under "Merge_Infor" in the drawing's named objects dictionary,
 * then merges those PDFs into one file. M_PDF_Merge allocates the arrays, calls
 * Merge_Information_Read to fill them, and stops if the count is not positive. MergePdfFiles
 * copies the pages of each source in order and adds one outline entry per page, titled with that
 * source's name.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.IO;
using iTextSharp.text.pdf;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using iTextSharp.text;

namespace ACAD2009P
{
    public class PdfMerger
    {
        /// <summary>
        /// Xrecord item 0 is the count and item 1 the output path, followed by alternating file and
        /// name items. If the dictionary has no "Merge_Infor" entry, the ref arguments keep the
        /// values they were passed with.
        /// </summary>
        public void Merge_Information_Read(ref int Plot_Num, ref string outputFile, string[] files, string[] names)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction myT = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = (DBDictionary)myT.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);

                if (nod.Contains("Merge_Infor"))
                {
                    DBDictionary n_Dict = myT.GetObject(nod.GetAt("Merge_Infor"), OpenMode.ForRead) as DBDictionary;
                    Xrecord n_Line = myT.GetObject(n_Dict.GetAt("Merge_Infor"), OpenMode.ForRead) as Xrecord;

                    int i = 0;
                    foreach (TypedValue v in n_Line.Data)
                    {
                        if (i == 0)
                        {
                            Plot_Num = Convert.ToInt32(v.Value);
                        }
                        else if (i == 1)
                        {
                            outputFile = Convert.ToString(v.Value);
                        }
                        else
                        {
                            // Integer division pairs the items. Item 2 gives 2/2-1 = 0, so it goes
                            // to files[0]. Item 3 gives 3/2-1 = 0, so it goes to names[0]. Item 4
                            // then goes to files[1].
                            if (i % 2 == 0)
                            {
                                files[i / 2 - 1] = Convert.ToString(v.Value);
                            }
                            else
                            {
                                names[i / 2 - 1] = Convert.ToString(v.Value);
                            }
                        }

                        i++;
                    }
                }
                myT.Commit();
            }
        }

        private static void MergePdfFiles(string[] sourcePdfs, string[] names, int Plot_Num, string outputPdf)
        {
            PdfReader reader = null;
            iTextSharp.text.Document sourceDocument = new iTextSharp.text.Document();
            PdfImportedPage importedPage = null;
            PdfCopy pdfCopyProvider = null;
            int pageCount = 0;
            List<Dictionary<string, object>> bookmarks = new List<Dictionary<string, object>>();


            // Only the first Plot_Num entries of each array are read, so the Xrecord must supply
            // at least that many file-name pairs.
            for (int i = 0; i < Plot_Num; i++)
            {
                try
                {
                    reader = new PdfReader(sourcePdfs[i]);
                }
                catch
                {
                    // A source that cannot be opened closes the document and deletes the output
                    // file. The method then shows a message and returns without writing outlines.
                    sourceDocument.Close();
                    File.Delete(outputPdf);
                    MessageBox.Show("文件< " + sourcePdfs[i] + " >出错，无法合并!\n\n可能原因：\n\n      1、该文件生成出错\n\n      2、电脑上装有加密软件，导致该文件被加密", "MPR2提示");

                    return;
                }

                reader.ConsolidateNamedDestinations();

                int numberOfPages = reader.NumberOfPages;

                // The first page of the first source sets the page size of the new document. The
                // writer is created only once, so every later source is appended through the same
                // PdfCopy.
                if (i == 0)
                {
                    sourceDocument = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
                    pdfCopyProvider = new PdfCopy(sourceDocument, new FileStream(outputPdf, FileMode.Create));
                    sourceDocument.Open();
                }
                for (int j = 1; j <= numberOfPages; j++)
                {
                    importedPage = pdfCopyProvider.GetImportedPage(reader, j);
                    pdfCopyProvider.AddPage(importedPage);
                    pageCount++;
                    // pageCount is the 1-based page number in the merged output. A 3-page source
                    // that follows a 2-page one yields "3 Fit", "4 Fit" and "5 Fit", all titled
                    // names[i].
                    Dictionary<string, object> book = new Dictionary<string, object>
                    {
                        {"Action", "GoTo"},
                        {"Title", names[i]},
                        {"Page", pageCount + " Fit" }
                    };
                    bookmarks.Add(book);
                }
                reader.Close();
            }
            pdfCopyProvider.Outlines = bookmarks;
            // Viewers open the merged file with the outline panel shown.
            pdfCopyProvider.ViewerPreferences = PdfWriter.PageModeUseOutlines;
            sourceDocument.Close();
        }

        [CommandMethod("M_PDF_Merge")]
        public void M_PDF_Merge()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            int Plot_Num = 0;
            string outputPdf = "";
            // Room for 2000 file-name pairs read from the Xrecord.
            string[] sourcePdf = new string[2000];
            string[] names = new string[2000];

            Merge_Information_Read(ref Plot_Num, ref outputPdf, sourcePdf, names);
            // Plot_Num stays 0 when the drawing holds no merge record, so the command ends here.
            if (Plot_Num <= 0)
            {
                ed.WriteMessage("\nPdf Page Num = 0 ! Quit！\n");
                return;
            }
            MergePdfFiles(sourcePdf, names, Plot_Num, outputPdf);
        }
    }
}
