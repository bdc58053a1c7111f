/*
 * These xUnit tests check that createTable puts a header row ahead of one row per input array, and
 * that generatePDF saves the report in the given folder. Each PDF test gets a fresh temporary
 * folder and sets XDG_OPEN_LOG to a path next to that folder. It then expects the saved file's
 * full path to show up in that log. File names follow "Reporte MM-dd-yyyy_N.pdf", where N is the
 * first number not already used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace Backup_GARMENIX
{
    public class ReporteTests
    {
        /// <summary>
        /// Takes the Content of the first Text in the cell's first Paragraph; the casts throw if a
        /// cell holds anything else first.
        /// </summary>
        static string Text(Cell cell)
        {
            return ((Text)((Paragraph)cell.Elements[0]).Elements[0]).Content;
        }

        [Fact]
        public void CreateTableHasHeaderAndOneRowPerArray()
        {
            Table table = Reporte.createTable(new List<string[]> {
                new[] { "Add", "ana", "a.txt", "10:00" },
                new[] { "Delete", "luis", "b.txt", "10:05" } });

            Assert.Equal("Table", table.Style);
            Assert.Equal(4, table.Columns.Count);
            // Three rows: the fixed header plus the two input arrays.
            Assert.Equal(3, table.Rows.Count);
            string[][] expected = {
                new[] { "Type", "User", "Path", "Date/Time" },
                new[] { "Add", "ana", "a.txt", "10:00" },
                new[] { "Delete", "luis", "b.txt", "10:05" } };
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    Assert.Equal(expected[r][c], Text(table.Rows[r].Cells[c]));
                }
            }
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The log path is a sibling of the folder, so it is not counted among the folder's
            // files.
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", folder + ".log");
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            return folder;
        }

        static void Generate(string folder)
        {
            Reporte.generatePDF(new List<Table> { Reporte.createTable(new List<string[]> { new[] { "Add", "ana", "a.txt", "10:00" } }) }, folder);
        }

        static string Today()
        {
            // Matches the name prefix, with a zero-padded two-digit month and day followed by a
            // four-digit year.
            return "Reporte " + DateTime.Now.ToString("MM-dd-yyyy");
        }

        [Fact]
        public void GeneratePDFSavesLandscapeReportAndOpensIt()
        {
            string folder = NewFolder();
            string log = folder + ".log";

            Generate(folder);

            // In an empty folder the first free suffix is 1.
            string fileName = folder + "/" + Today() + "_1.pdf";
            PdfDocument pdf = PdfReader.Open(fileName, PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            // A page wider than it is tall means landscape orientation.
            Assert.True(pdf.Pages[0].Width > pdf.Pages[0].Height);
            string handed = "";
            // Checks up to 50 times, 100 ms apart (about five seconds), and stops as soon as the
            // log has text; Trim drops a trailing newline.
            for (int i = 0; i < 50 && handed == ""; i++)
            {
                Thread.Sleep(100);
                handed = File.Exists(log) ? File.ReadAllText(log).Trim() : "";
            }
            Assert.Equal(fileName, handed);
        }

        [Fact]
        public void GeneratePDFTakesFirstFreeNumberAndKeepsOtherFiles()
        {
            string folder = NewFolder();
            // "notas.pdf" and the "_x" file do not match the numbered pattern, and suffixes 1 to
            // 10 are taken, so 11 is expected.
            List<string> names = new List<string> { "notas.pdf", Today() + "_x.pdf" };
            for (int n = 1; n <= 10; n++)
            {
                names.Add(Today() + "_" + n + ".pdf");
            }
            foreach (string name in names)
            {
                File.WriteAllText(Path.Combine(folder, name), name);
            }

            Generate(folder);

            Assert.True(File.Exists(Path.Combine(folder, Today() + "_11.pdf")));
            foreach (string name in names)
            {
                // Each file holds its own name as content, so an overwrite of any existing file
                // makes this fail.
                Assert.Equal(name, File.ReadAllText(Path.Combine(folder, name)));
            }
        }
    }
}
