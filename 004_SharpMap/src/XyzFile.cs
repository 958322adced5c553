/*
 * Converts between text files of points and point-value objects, one X, Y and value per line
 * separated by spaces or tabs. Read parses lazily, yielding a point per line and failing on the
 * first malformed line; Write emits fixed-width lines with round-trip formatting so Read recovers
 * the same doubles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DelftTools.Utils;
using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Coverages;

namespace SharpMap
{
    /// <summary>
    /// Reads and writes points with values as XYZ file.
    /// </summary>
    public class XyzFile
    {
        public const string Extension = "xyz";

        /// <summary>
        /// Runs as an iterator: the file is opened only when enumeration starts and errors surface
        /// during enumeration, not at this call; stopping early still disposes the reader.
        /// </summary>
        public IEnumerable<IPointValue> Read(string xyzFilePath)
        {
            int currentLine=0;
            using (var reader = new StreamReader(xyzFilePath))
            {
                string currentRowString = null;
                using (CultureUtils.SwitchToInvariantCulture())
                {
                    while ((currentRowString = reader.ReadLine()) != null)
                    {
                        currentLine++;
                        var strings = currentRowString.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        // Blank or whitespace-only lines split into zero fields and are rejected
                        // too; fields after the third are ignored.
                        if (strings.Length < 3)
                        {
                            throw new FormatException(string.Format("Invalid point row on line {0} in file {1}", currentLine, xyzFilePath));
                        }
                        double x;
                        double y;
                        double value;
                        // Float style accepts signs, a decimal point and exponents such as 1.5e3,
                        // but a comma, as in 1,5, makes parsing fail.
                        if (double.TryParse(strings[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) &&
                            double.TryParse(strings[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) &&
                            double.TryParse(strings[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        {
                            yield return new PointValue
                                             {
                                                 X = x,
                                                 Y = y,
                                                 Value = value
                                             };
                        }
                        else
                        {
                            throw new FormatException(string.Format(
                                                                "Invalid point row on line {0} in file {1}",
                                                                currentLine, xyzFilePath));
                        }
                    }
                }
                reader.Close();
            }
        }

        public void Write(string xyzFilePath, IEnumerable<IPointValue> xyValuePoints)
        {
            using (CultureUtils.SwitchToInvariantCulture())
            {
                var sw = new StreamWriter(xyzFilePath);
                try
                {
                    foreach (var pv in xyValuePoints)
                    {
                        // Each coordinate is right-aligned in 24 characters, so X = 1.5 becomes 21
                        // spaces then 1.5; R keeps enough digits to parse back the same double,
                        // and with no provider passed the current culture formats the numbers.
                        sw.WriteLine("{0,24:R}{1,24:R}    {2:R}", pv.X, pv.Y, pv.Value);
                    }
                }
                finally
                {
                    // Closing in finally flushes and releases the file even when enumerating the
                    // points throws, keeping the lines written so far.
                    sw.Close();
                }
            }
        }
    }
}
