/*
 * Stores the command-line arguments as an Xrecord named Merge_Infor, inside a dictionary of the
 * same name in the drawing's named objects dictionary, commits it, then runs
 * PdfMerger.M_PDF_Merge.
 */
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using ACAD2009P;

namespace Example
{
    // Does AutoCAD's part: Example <output.pdf> [<file.pdf> <bookmark name>]...
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The count of file and bookmark pairs comes first, under group code 90, followed by
            // every argument under group code 1; five arguments give (5 - 1) / 2 = 2 pairs, and
            // one gives 0.
            TypedValue[] values = args.Select(arg => new TypedValue(1, arg)).Prepend(new TypedValue(90, (args.Length - 1) / 2)).ToArray();

            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction myT = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = (DBDictionary)myT.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                DBDictionary n_Dict = new DBDictionary();
                n_Dict.SetAt("Merge_Infor", new Xrecord { Data = new ResultBuffer(values) });
                nod.SetAt("Merge_Infor", n_Dict);
                myT.Commit();
            }

            new PdfMerger().M_PDF_Merge();
        }
    }
}
