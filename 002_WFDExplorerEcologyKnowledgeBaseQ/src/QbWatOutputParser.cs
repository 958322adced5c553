/*
 * Reads the text output of the QBWAT program into one metric tree. Parse picks out the sample
 * header line, the optional measure point line, the line of the main metric for the chosen type,
 * and that metric's numbered submetric lines. The main line becomes a group score, submetrics are
 * nested into groups by the depth of their numbers, and the sample headers become sample objects
 * aligned with the score columns. Score cells are read in invariant culture, with "-", "-/-" and
 * empty cells stored as EcologyConstants.NoDataValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WFDExplorer.EcologyKnowledgeBase.QBWAT
{
    public static class QbWatOutputParser
    {
        public static IQbWatMetricScore Parse(string output, QbwatType qbwatType, int qbwatVersion)
        {
            // Blank lines are dropped, so the lookups below only see lines with content; a missing
            // monster or main metric line makes First throw.
            var lines = output.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // in qbwatVersion 4:                       the second line of the .csv file
            //                 monster,,,w_ws2,w_ws14,..
            var sampleLine = lines.First(l => l.StartsWith("monster"));
            // GetSamplesFromLine needs this line for any version other than 4.
            var measurePointLine = lines.FirstOrDefault(l => l.StartsWith("meetpunt"));  // only for versions 5, otherwise null

            //                - the line with metric
            var metricLine = lines.First(l => l.StartsWith(GetMetricName(qbwatType)));

            //                - the lines for submetrics
            var subMetricsLines = lines.Where(l => l.StartsWith(GetMetricNumber(qbwatType) + "."));

            // The main metric line is found by its name: "Vissen" for faunal or "Overige
            // waterflora" for floral output. Its submetric lines are those starting with "4." or
            // "2." respectively.
            var roughMetric = GetMetricScore<QbWatGroupMetricScore>(metricLine);
            roughMetric.Submetrics = GetSubMetrics(subMetricsLines).ToList();

            roughMetric.Samples = GetSamplesFromLine(sampleLine, measurePointLine, qbwatVersion);
            
            return roughMetric;

        }

        /// <summary>
        /// Builds two levels from lines such as "2.1 ..." and "2.1.3 ...". The dots before the
        /// first space give the depth, so "2.1" with one dot starts a new group and "2.1.3" with
        /// two dots is added to the latest group. Leaf lines before any group, and lines with other
        /// dot counts, are skipped.
        /// </summary>
        private static IEnumerable<IQbWatMetricScore> GetSubMetrics(IEnumerable<string> subMetricLines)
        {
            QbWatGroupMetricScore groupMetric = null;
            var result = new List<IQbWatMetricScore>();

            foreach (var line in subMetricLines)
            {
                // count number of '.' between with and metric number
                int numDots = line.Substring(0, line.IndexOf(' ')).Count(c => c == '.');
                if (numDots == 1)
                {
                    groupMetric = GetMetricScore<QbWatGroupMetricScore>(line);
                    result.Add(groupMetric);
                }
                if ((numDots == 2) && (groupMetric != null))
                {
                    var metric = GetMetricScore<QbWatMetricScore>(line);
                    groupMetric.Submetrics.Add(metric);
                } 
            }
            return result;
        }

        private static string GetMetricName(QbwatType qbwatType)
        {
            switch (qbwatType)
            {
                case QbwatType.Faunal:
                    return "Vissen";
                case QbwatType.Floral:
                    return "Overige waterflora";
                default:
                    throw new ArgumentOutOfRangeException("qbwatType");
            }
        }

        private static int GetMetricNumber(QbwatType qbwatType)
        {
            switch (qbwatType)
            {
                case QbwatType.Faunal:
                    return 4;
                case QbwatType.Floral:
                    return 2;
                default:
                    throw new ArgumentOutOfRangeException("qbwatType");
            }
        }

        // determines type of monstername for version 4 and 5 (5 does not contain monstertype) + ad measurepointname when version 5
        private static List<IQbWatSample> GetSamplesFromLine(string monsterLine, string measurePointLine, int qbwatVersion)
        {
            // The first cell holds the "monster" label and is removed, so names[i] lines up with
            // score column i.
            var names = monsterLine.Split(new[] { ',' }).ToList();
            names.RemoveAt(0);
            var inputSamples = new List<IQbWatSample>();

            if (qbwatVersion == 4)
            {
                foreach (var name in names)
                {
                    var inputSample = new IQbWatSample();
                    // Version 4 encodes the sample kind in a prefix: "w_ws2" becomes Water sample
                    // "ws2", and "s_" marks a Macrophytes sample. Any other non-empty name throws.
                    if (name.StartsWith("w_"))
                    {
                        inputSample.Name = name.Substring(2, name.Length - 2);
                        inputSample.MonsterType = QbWatMonsterType.Water;
                    }
                    else if (name.StartsWith("s_"))
                    {
                        inputSample.Name = name.Substring(2, name.Length - 2);
                        inputSample.MonsterType = QbWatMonsterType.Macrophytes;
                    }
                    else if (name == "")
                    {
                        // An empty column before the samples, as in the example above, keeps its
                        // place so that each sample stays in line with its scores.
                        inputSample.Name = name;
                    }
                    else
                    {
                        throw new Exception("Unexpected sample name in QBWAT output file");
                    }
                    inputSamples.Add(inputSample);
                }
            }
            else
            {
                // Measure point names are matched to samples by index after the label cell is
                // removed, so the meetpunt line needs at least as many cells as the monster line.
                var measurePointNames = measurePointLine.Split(new[] { ',' }).ToList();
                measurePointNames.RemoveAt(0);
                
                // add measure point name (version 5) for each sample
                for (int i = 0; i < names.Count; i++)
                {
                    var inputSample = new IQbWatSample();
                    inputSample.Name = names[i];
                    inputSample.MeasurePointName = measurePointNames[i];
                    // Version 5 names carry no prefix, so every sample is marked as both kinds.
                    inputSample.MonsterType = QbWatMonsterType.BothMacrophyteAndWater;
                    inputSamples.Add(inputSample);
                }
            }
            return inputSamples;
        }

        private static TMetricType GetMetricScore<TMetricType>(string metricLine) where TMetricType : IQbWatMetricScore, new()
        {
            // For example, "2.1 abc eqr:,0.45,-" gives the name "abc" and the scores 0.45 and
            // NoDataValue. Any other non-numeric cell makes Convert.ToSingle throw.
            var scores = metricLine.Split(new[] { ',' }).ToList();
            var metricName = GetMetricName(scores[0]);
            scores.RemoveAt(0);
            var values = scores.Select(f =>
                                       f != "-" && f != "-/-" && f != ""
                                           ? Convert.ToSingle(f, CultureInfo.InvariantCulture)
                                           : EcologyConstants.NoDataValue).ToArray();
            var metric = new TMetricType
                            {
                                Name=metricName,
                                ScoreValues = values
                            };
            return metric;
        }

        private static string GetMetricName(string metricName)
        {
            int dummy;
            // Only the first character is tested: a leading digit means an id such as "2.1" comes
            // before the name, and it is cut at the first space. "eqr" and ":" are then removed
            // anywhere in the name, so "Overige waterflora eqr:" becomes "Overige waterflora".
            var hasId = int.TryParse(metricName[0].ToString(), out dummy);
            var result = hasId ? metricName.Substring(metricName.IndexOf(' ') + 1) : metricName; // remove id before metricname (if any)
            return result.Replace("eqr", "").Replace(":", "").Trim();
        }
    }
}
