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

        [Fact]
        public void GeneratePDFSavesLandscapeReportAndOpensIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string log = folder + ".log";
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Reporte.generatePDF(new List<Table> { Reporte.createTable(new List<string[]> { new[] { "Add", "ana", "a.txt", "10:00" } }) }, folder);

            string fileName = folder + "/Reporte " + DateTime.Now.ToString("MM-dd-yyyy") + "_1.pdf";
            PdfDocument pdf = PdfReader.Open(fileName, PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            Assert.True(pdf.Pages[0].Width > pdf.Pages[0].Height);
            string handed = "";
            for (int i = 0; i < 50 && handed == ""; i++)
            {
                Thread.Sleep(100);
                handed = File.Exists(log) ? File.ReadAllText(log).Trim() : "";
            }
            Assert.Equal(fileName, handed);
        }
    }
}
