/*
 * Builds landscape PDF reports with MigraDocCore. createTable turns rows of strings into a
 * four-column table with a header row. generatePDF puts the given tables into one section, renders
 * them, saves the result under a date-stamped, numbered name in the given folder and then opens
 * it. The tables use a "Table" style that generatePDF defines on the document, so createTable
 * output only gets that style when it is laid out through generatePDF. Errors from scanning the
 * folder or saving are shown in a message box rather than thrown.
 */
using MigraDocCore.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Policy;
using System.Text.RegularExpressions;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Orientation = MigraDocCore.DocumentObjectModel.Orientation;
using System.Windows.Forms;

namespace Backup_GARMENIX
{
    public class Reporte
    {
        public static Table createTable(List<string[]> listOfValues)
        {
            Table table = new Table();

            // The style is looked up by name in the document the table ends up in; generatePDF
            // defines "Table" as Verdana 8.
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = 0.25;
            table.Borders.Left.Width = 0.5;
            table.Borders.Right.Width = 0.5;
         
       

            // The four widths add up to 29.2cm, which suits the landscape page set in generatePDF.
            Column column = table.AddColumn("1.5cm");

            Column column2 = table.AddColumn("2cm");

            Column column3 = table.AddColumn("22.2cm");

            Column column4 = table.AddColumn("3.5cm");

            Row row = table.AddRow();
            row.Cells[0].AddParagraph("Type");
            row.Cells[1].AddParagraph("User");
            row.Cells[2].AddParagraph("Path");
            row.Cells[3].AddParagraph("Date/Time");
            row.Format.Alignment = ParagraphAlignment.Center;

            foreach (string[] listaDatos in listOfValues)
            {
                Row row1 = table.AddRow();
                row1.Format.Alignment = ParagraphAlignment.Center;
                row1.VerticalAlignment = VerticalAlignment.Center;

                // Cells are filled by position, so each array may hold at most four values, one
                // per column; a shorter array leaves its trailing cells empty.
                for(int x = 0; x < listaDatos.Length; x++)
                {

                    row1.Cells[x].AddParagraph(listaDatos[x]);
                }
               
            }

            return table;
        }

        public static void generatePDF(List<Table> listOfTables, String path)
        {
            // The string is in the current culture's format, and the split on spaces keeps only
            // the date part in date_time[0]; it is used in both the header and the file name.
            string dateTime = DateTime.Now.ToString();

            string[] date_time = dateTime.Split(' ');
            ///Creacion de estructura del pdf
            ////////////////////////////////////////////////////////////

            Document document = new Document();

            document.DefaultPageSetup.LeftMargin = 10;
            document.DefaultPageSetup.Orientation = Orientation.Landscape;

            //encabezado
            string header = "Reporte " + date_time[0];
            Style style = document.Styles["Normal"];
            style.Font.Name = "Arial Unicode MS";

            // Table based on Normal
            style = document.Styles.AddStyle("Table", "Normal");
            style.Font.Name = "Verdana";
            style.Font.Size = 8;




            Section section = document.AddSection();
        

            Paragraph header2 = section.Headers.Primary.AddParagraph();
            header2.AddText(header);
            header2.Format.Alignment = ParagraphAlignment.Center;

            // The style is referenced by name here and defined just below; both happen before
            // RenderDocument, so the header gets it when the document is laid out.
            header2.Style = "Titulo";

            style = document.Styles.AddStyle("Titulo", "Normal");
            style.Font.Name = "Verdana";
            style.Font.Size = 15;
            style.Font.Color = Colors.DarkBlue;



            //Declaracion de tabla
            ///////////////////////////////////////////////
            foreach (Table table in listOfTables)
            {
                section.Add(table);
            }

            // Create a renderer and prepare (=layout) the document
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
            // The PDF is laid out in memory here, before a file name is chosen; Save further down
            // writes it.
            renderer.Document = document;
            renderer.RenderDocument();


            ///Impresion y guardado de documento
            ///////////////////////////////////////////////////////

            string Pattern = "[:*()/ ]+";
            // Each run of colons, asterisks, parentheses, slashes or spaces in the date becomes
            // one hyphen, so a slash-separated date can be used in a file name.
            string replacement = "-";

            //reemplaza los caracteres no requeridos
            var resultString = Regex.Replace(date_time[0], Pattern, replacement);

            string[] existente;
            string[] nombreExt;
            short siguiente = 1;

            //declaracion de directorio inicial

            var root = new DirectoryInfo(path);

            try
            {

                //busca todos los archivos con extension pdf y busca el siguiente nombre de pdf disponible

                FileInfo[] filesPDF = root.GetFiles("*.pdf");
                // GetFiles returns names in directory order; sorting by length, then by name, puts _2 before _10.
                Array.Sort(filesPDF, (a, b) => a.Name.Length == b.Name.Length ? string.CompareOrdinal(a.Name, b.Name) : a.Name.Length - b.Name.Length);

                foreach (FileInfo file in filesPDF)
                {
                    // For a name such as "Reporte D_2.pdf", existente[0] is "Reporte D" and
                    // existente[1] is "2.pdf"; names with no underscore are skipped below.
                    existente = file.Name.Split('_');
                    if (existente.Length < 2)
                    {
                        continue;
                    }
                    nombreExt = existente[1].Split('.');
                    short numero;
                    // The number advances only when a file carries exactly the current candidate;
                    // in sorted order, files _1 and _2 for today give 3.
                    if (existente[0] == "Reporte " + resultString && short.TryParse(nombreExt[0], out numero) && numero == siguiente)
                    {
                        siguiente++;
                    }

                }



            }
            catch (Exception e)
            {
                // The exception is not rethrown, so siguiente keeps whatever value it had reached
                // (1 if listing failed at once), and saving is still attempted.
                MessageBox.Show(e.Message);
            }

            //guardado y abertura automatica de archivo generado

            string fileName = string.Format("{0}/Reporte {1}_{2}.pdf", path, resultString, siguiente);
            try
            {
                
                // The name has the form "Reporte <date>_<n>.pdf" inside path; if saving fails, the
                // message is shown and the method returns before trying to open the file.
                renderer.Save(fileName);
            }
            catch(Exception e1)
            {
                MessageBox.Show(e1.Message);
                return;
            }


            // This opens the file with the system's default PDF viewer (through xdg-open on Unix).
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + fileName + "\"");
            }
            else
            {
                Process.Start(fileName);
            }


        }
    }
}
