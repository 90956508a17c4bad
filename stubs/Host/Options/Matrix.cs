// Stand-in for the host program's numeric matrix and its text import (CalroVex.CommonComponents.General
// TAMatrix, MatrixFromFile): a table of numbers read from a text file or from the clipboard, one
// row a line, the columns separated by tabs, commas, semicolons or spaces; lines that are not all
// numbers (headings) are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CalroVex.CommonComponents.General
{
    /// <summary>A table of numbers.</summary>
    public class TAMatrix
    {
        private readonly double[,] values;

        public TAMatrix(int rows, int columns)
        {
            values = new double[rows, columns];
        }

        public int RowCount => values.GetLength(0);

        public int ColumnCount => values.GetLength(1);

        public double this[int row, int column]
        {
            get { return values[row, column]; }
            set { values[row, column] = value; }
        }
    }

    /// <summary>Reads a matrix of a given number of columns from a text file or from the clipboard.</summary>
    public class MatrixFromFile
    {
        private static readonly char[] Separators = { '\t', ',', ';', ' ' };

        /// <summary>Reads the file's rows of <paramref name="columns"/> numbers.</summary>
        public MatrixFromFile(string fileName, int columns)
        {
            Matrix = Parse(File.ReadAllLines(fileName), columns);
        }

        /// <summary>Reads the clipboard's text.</summary>
        public MatrixFromFile(int columns)
        {
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
            Matrix = Parse(text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None), columns);
        }

        /// <summary>The rows read; with no rows it is a 0-row matrix.</summary>
        public TAMatrix Matrix { get; }

        /// <summary>True when at least one row was read.</summary>
        public bool IsValid => Matrix.RowCount > 0;

        private static TAMatrix Parse(IEnumerable<string> lines, int columns)
        {
            List<double[]> rows = new List<double[]>();
            foreach (string line in lines)
            {
                string[] fields = line.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != columns)
                {
                    continue;
                }
                double[] row = new double[columns];
                bool numbers = true;
                for (int c = 0; c < columns && numbers; c++)
                {
                    numbers = double.TryParse(fields[c], NumberStyles.Float, CultureInfo.InvariantCulture, out row[c])
                        || double.TryParse(fields[c], NumberStyles.Float, CultureInfo.CurrentCulture, out row[c]);
                }
                if (numbers)
                {
                    rows.Add(row);
                }
            }
            TAMatrix matrix = new TAMatrix(rows.Count, columns);
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    matrix[r, c] = rows[r][c];
                }
            }
            return matrix;
        }
    }
}
