/*
 * Splits CSV text into its cells, row after row and left to right; blank cells are skipped.
 */
using System;
using System.Collections.Generic;

namespace Hive.PellaVik
{
    public static class CSVReader
    {
        public static string[] SplitCsvGridByRows(string csvText)
        {
            var cells = new List<string>();
            foreach (var row in csvText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (var cell in row.Split(','))
                {
                    var value = cell.Trim().Trim('"');
                    if (value.Length > 0)
                        cells.Add(value);
                }
            }
            return cells.ToArray();
        }
    }
}
