// Stand-in for DOSBox and for QBW.EXE, the DOS program of the QBWAT assessment, which can't be had
// here. The build copies it as DOSBox\DOSBox.exe and as QBWAT\4\QBW.EXE and QBWAT\5\QBW.EXE.
// As DOSBox (given a .bat file) it runs the QBW.EXE line of that file in the file's folder. As QBW.EXE
// (given input, output and log file) it scores each sample column of the input from its species
// abundances and writes the scores in the layout of the real output: a plain stand-in, not the QBWAT
// method.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Qbwat
{
    public static class Program
    {
        private static readonly string[] ValueCodes = { "submers", "oever", "flab", "kroos", "emers", "drijvend", "ge2", "ge3", "sd", "ob", "ol" };
        private static readonly string[] HeaderRows = { "meetpunt", "monster", "type", "atype", "zone" };

        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0].EndsWith(".bat", StringComparison.OrdinalIgnoreCase))
            {
                return RunBatch(LocalPath(args[0]));
            }
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: QBW.EXE input output log [switches]");
                return 2;
            }
            var floral = args.Contains("/BIPV", StringComparer.OrdinalIgnoreCase);
            Score(args[0], args[1], args[2], floral);
            return 0;
        }

        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static int RunBatch(string batchFile)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(batchFile));
            var line = File.ReadAllLines(batchFile).First(l => l.TrimStart().StartsWith("QBW.EXE", StringComparison.OrdinalIgnoreCase));
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var process = Process.Start(new ProcessStartInfo(Path.Combine(folder, "QBW.EXE"), string.Join(" ", words.Skip(1)))
            {
                WorkingDirectory = folder,
                UseShellExecute = false
            });
            process.WaitForExit();
            return process.ExitCode;
        }

        private static void Score(string inputFile, string outputFile, string logFile, bool floral)
        {
            var rows = File.ReadAllLines(inputFile).Where(l => l.Length > 0).Select(l => l.Split(',')).ToList();
            var samples = rows.First(r => r[0] == "monster").Skip(3).ToArray();
            var measurePoints = rows.FirstOrDefault(r => r[0] == "meetpunt");
            var values = rows.Where(r => ValueCodes.Contains(r[0])).ToList();
            var species = rows.Where(r => !ValueCodes.Contains(r[0]) && !HeaderRows.Contains(r[0])).ToList();

            var number = floral ? "2" : "4";
            var output = new List<string>();
            if (measurePoints != null)
            {
                output.Add("meetpunt," + string.Join(",", measurePoints.Skip(3)));
                output.Add("monster," + string.Join(",", samples));
            }
            else
            {
                output.Add("monster," + string.Join(",", samples.Select(s => (floral ? "s_" : "w_") + s)));
            }

            var scores = Enumerable.Range(0, samples.Length).Select(i => ScoreSample(species, values, i + 3)).ToList();
            output.Add((floral ? "Overige waterflora" : "Vissen") + " eqr:," + Join(scores, s => s[0]));
            output.Add(number + ".1 Soortensamenstelling eqr:," + Join(scores, s => s[1]));
            output.Add(number + ".1.1 Soorten:," + Join(scores, s => s[2]));
            output.Add(number + ".1.2 Abundantie:," + Join(scores, s => s[3]));
            output.Add(number + (floral ? ".2 Abundantie groeivormen eqr:," : ".2 Abundantie eqr:,") + Join(scores, s => floral ? s[4] : s[3]));
            File.WriteAllText(outputFile, string.Join("\r\n", output) + "\r\n");
            File.WriteAllText(logFile, string.Format("QBWAT stand-in: {0} samples and {1} species read from {2}, scores written to {3}\r\n",
                samples.Length, species.Count, inputFile, outputFile));
        }

        /// <summary>
        /// Total, species composition, number of species (10 or more scores 1), abundance (a total of
        /// 100 or more scores 1) and growth forms (mean cover / 100); null where the sample has no data.
        /// </summary>
        private static double?[] ScoreSample(List<string[]> species, List<string[]> values, int column)
        {
            var abundances = species.Select(r => Number(r, column)).Where(a => a > 0).ToList();
            if (abundances.Count == 0)
            {
                return new double?[5];
            }
            var count = Math.Min(1, abundances.Count / 10.0);
            var abundance = Math.Min(1, abundances.Sum() / 100.0);
            var covers = values.Select(r => Number(r, column)).Where(c => c >= 0).ToList();
            double? growthForms = covers.Count > 0 ? Math.Min(1, covers.Average() / 100.0) : (double?)null;
            var composition = (count + abundance) / 2;
            var total = growthForms.HasValue ? (composition + growthForms.Value) / 2 : (composition + abundance) / 2;
            return new double?[] { total, composition, count, abundance, growthForms };
        }

        private static double Number(string[] row, int column)
        {
            double value;
            return column < row.Length && double.TryParse(row[column], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        private static string Join(IEnumerable<double?[]> scores, Func<double?[], double?> select)
        {
            return string.Join(",", scores.Select(s => select(s).HasValue ? Math.Round(select(s).Value, 2).ToString(CultureInfo.InvariantCulture) : "-"));
        }
    }
}
