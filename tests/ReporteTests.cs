using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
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
    }
}
