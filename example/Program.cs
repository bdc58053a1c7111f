/*
 * Reads tab-separated lines from standard input until it ends, turns them into one report table
 * and hands it to generatePDF with the first command-line argument.
 */
using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel.Tables;

namespace Backup_GARMENIX
{
    class Program
    {
        static void Main(string[] args)
        {
            List<string[]> rows = new List<string[]>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                rows.Add(line.Split('\t'));
            }
            // With no command-line argument, args[0] throws before any PDF is written.
            Reporte.generatePDF(new List<Table> { Reporte.createTable(rows) }, args[0]);
        }
    }
}
