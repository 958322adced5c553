/*
 * Tests the ecology knowledge base in two parts. The first part walks the decision trees of
 * EcologyKnowledgeModel from control-variable values to per-metric scores, and checks the water
 * types, legends and validity checks around them. The second part covers the QBWAT path from end
 * to end: QbWatInputFileDataBuilder turns the nested Input, Sample and Species test classes into
 * CSV rows, QbWatModel runs in a scratch folder, and QbWatOutputParser reads the score rows back
 * into a tree of group scores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WFDExplorer.EcologyKnowledgeBase;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees;
using WFDExplorer.EcologyKnowledgeBase.QBWAT;
using Xunit;

namespace Tests.Ecology
{
    public class EcologyTests
    {
        private readonly EcologyKnowledgeModel model = new EcologyKnowledgeModel();

        /// <summary>
        /// Single throws unless exactly one water type has the name. Only the variables the water
        /// type asks for are looked up, so a variable other than P, N or Shadow would throw
        /// KeyNotFoundException. The result is flattened to metric name → score.
        /// </summary>
        private Dictionary<string, float> Calculate(string waterTypeName, float p, float n, float shadow)
        {
            var waterType = model.SupportedWaterTypes.Single(w => w.Name == waterTypeName);
            var values = new Dictionary<string, float> { { "P", p }, { "N", n }, { "Shadow", shadow } };
            var controlValues = model.GetControlVariablesForWaterType(waterType).ToDictionary(v => v, v => values[v.Name]);
            return model.CalculateMetrics(waterType, controlValues).ToDictionary(r => r.Key.Name, r => r.Value.Score);
        }

        [Fact]
        public void KnowledgeModelWalksTheTreesToEndNodeScores()
        {
            var scores = Calculate("R4", 0.2f, 1, 3);

            // ECOLT equals the lowest of the other three scores: min(0.3, 0.68, 0.35) = 0.3.
            Assert.Equal(new Dictionary<string, float> { { "FISH", 0.3f }, { "BENTINV", 0.68f }, { "AQFLORA", 0.35f }, { "ECOLT", 0.3f } }, scores);
            // The cast shows that SupportedWaterTypes hands out DataObjects.WaterType instances,
            // which carry a cluster code.
            Assert.Equal("C1", ((WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects.WaterType)model.SupportedWaterTypes.First()).Cluster);
            // Exactly one legend entry may span 0.7, and the second word of its name is "good".
            Assert.Equal("good", model.TotalMetric.EcoLegend.Single(l => l.Min <= 0.7f && 0.7f <= l.Max).Name.Split(' ')[1]);
        }

        [Fact]
        public void ThresholdsSendLowerValuesDownAndEqualValuesUpAndTheTotalIsTheMinimum()
        {
            // With N and Shadow at 1, P values of 0.15 and 0.1 end in different nodes (FISH 0.3
            // and 0.72). At P 0.1, raising Shadow from 1 to 2 moves FISH to 0.55, so both
            // variables steer the tree.
            Assert.Equal(0.3f, Calculate("R4", 0.15f, 1, 1)["FISH"]);
            Assert.Equal(0.72f, Calculate("R4", 0.1f, 1, 1)["FISH"]);
            Assert.Equal(0.55f, Calculate("R4", 0.1f, 1, 2)["FISH"]);
            // M14 asks only for P and N, so the Shadow of 0 is never read.
            var lake = Calculate("M14", 0.05f, 2, 0);
            Assert.Equal(lake.Where(s => s.Key != "ECOLT").Min(s => s.Value), lake["ECOLT"]);
        }

        [Fact]
        public void WaterTypesListTheirControlVariablesAndValuesAreChecked()
        {
            var lake = model.SupportedWaterTypes.Single(w => w.Name == "M14");
            // The order P then N is part of the assertion.
            Assert.Equal(new[] { "P", "N" }, model.GetControlVariablesForWaterType(lake).Select(v => v.Name));
            Assert.True(model.IsControlVariableValid("P", 0.3f));
            Assert.False(model.IsControlVariableValid("Shadow", 2.5f));
            // An unknown variable name gives false rather than an exception, while a null water
            // type does throw.
            Assert.False(model.IsControlVariableValid("Unknown", 1));
            Assert.Throws<ArgumentNullException>(() => model.GetControlVariablesForWaterType(null));
        }

        [Fact]
        public void QbwatRunWritesTheInputRunsTheModelAndParsesTheScores()
        {
            // The GUID keeps each run in its own folder, and the finally block deletes it
            // recursively even when an assertion fails.
            var folder = Path.Combine(Path.GetTempPath(), "qbwat-" + Guid.NewGuid().ToString("N"));
            var qbwat = new QbWatModel { ModelDirectory = Path.Combine(folder, "model"), ProjectCaseFolder = Path.Combine(folder, "case"), TimeOut = 60000 };
            try
            {
                // Run returns the root of the score tree, which here is a group holding the
                // samples and submetrics.
                var root = (QbWatGroupMetricScore)qbwat.Run(Flora());

                Assert.Equal("Overige waterflora", root.Name);
                // Samples keep the order in which Flora lists them.
                Assert.Equal(new[] { "ws2", "ws14" }, root.Samples.Select(s => s.Name));
                Assert.Equal(new[] { "Soortensamenstelling", "Abundantie groeivormen" }, root.Submetrics.Select(m => m.Name));
                // The last submetric scores ws2 at 0.2 and ws14 at 0.1.
                Assert.Equal(new[] { 0.2f, 0.1f }, root.Submetrics.Last().ScoreValues);
                Assert.True(root.ScoreValues[0] > root.ScoreValues[1]);
                // Both files remain in the case folder after the run.
                Assert.True(File.Exists(Path.Combine(folder, "case", "oFloral.csv")));
                Assert.True(File.Exists(Path.Combine(folder, "case", "gFloral.txt")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void InputRowsFollowTheVersionAndType()
        {
            var version5 = QbWatInputFileDataBuilder.CreateInputFileData(Flora(), 5);
            // Each row has three label columns and then one column per sample. The version 5
            // header rows (meetpunt, monster, type, atype, zone) come first, then the growth-form
            // row submers, then one row per species. A species row holds the name, Ext (empty),
            // Unt (%) and the sample values, so Chara globularis, which only ws2 has, ends with an
            // empty cell.
            Assert.Equal("meetpunt,,,MP1,MP2\r\nmonster,,,ws2,ws14\r\ntype,,,M14,M14\r\natype,,,M14a,M14a\r\nzone,,,w,w\r\nsubmers,,,20,10\r\n" +
                         "Chara globularis,,%,25,\r\nNuphar lutea,,%,5,10\r\n", version5);
            // For this version 4 Faunal input, the meetpunt, atype, zone and submers rows are all
            // absent from the output.
            var version4 = QbWatInputFileDataBuilder.CreateInputFileData(new Input(QbwatType.Faunal, Flora().Samples), 4);
            Assert.Equal("monster,,,ws2,ws14\r\ntype,,,M14,M14\r\nChara globularis,,%,25,\r\nNuphar lutea,,%,5,10\r\n", version4);
        }

        [Fact]
        public void ParserReadsSampleKindsMeasurePointsAndMissingValues()
        {
            // The w_ and s_ prefixes on sample names set the monster type and are stripped. The
            // scores "-", "-/-" and empty all read as -999.9. Numbered labels nest: "4.1.1
            // Aantal:" becomes a child of "4.1 Soorten eqr:", keeping only the name "Aantal".
            var version4 = (QbWatGroupMetricScore)QbWatOutputParser.Parse("monster,w_ws2,s_ws14\r\nVissen eqr:,0.45,-\r\n4.1 Soorten eqr:,-/-,\r\n4.1.1 Aantal:,0.4,0.2\r\n", QbwatType.Faunal, 4);
            Assert.Equal(new[] { QbWatMonsterType.Water, QbWatMonsterType.Macrophytes }, version4.Samples.Select(s => s.MonsterType).ToArray());
            Assert.Equal(new[] { 0.45f, -999.9f }, version4.ScoreValues);
            Assert.Equal(new[] { -999.9f, -999.9f }, version4.Submetrics.Single().ScoreValues);
            Assert.Equal("Aantal", ((QbWatGroupMetricScore)version4.Submetrics.Single()).Submetrics.Single().Name);
            // Empty leading columns still count as samples with empty names, so the score lands at
            // index 2.
            var padded = (QbWatGroupMetricScore)QbWatOutputParser.Parse("monster,,,w_ws2\r\nVissen eqr:,,,0.45\r\n", QbwatType.Faunal, 4);
            Assert.Equal(new[] { "", "", "ws2" }, padded.Samples.Select(s => s.Name).ToArray());
            Assert.Equal(0.45f, padded.ScoreValues[2]);

            // In version 5 the meetpunt row supplies each sample's measure point.
            var version5 = (QbWatGroupMetricScore)QbWatOutputParser.Parse("meetpunt,MP1\r\nmonster,ws2\r\nOverige waterflora eqr:,0.5\r\n", QbwatType.Floral, 5);
            Assert.Equal("MP1", version5.Samples.Single().MeasurePointName);
            // This version 4 input has a bare sample name without the w_ or s_ prefix and makes
            // the parser throw. xUnit's Assert.Throws passes only for exactly System.Exception,
            // not for a subclass.
            Assert.Throws<Exception>(() => QbWatOutputParser.Parse("monster,ws2\r\nVissen eqr:,0.5\r\n", QbwatType.Faunal, 4));
        }

        /// <summary>
        /// ws14 has no Chara globularis, which is what produces the empty cells in the input rows.
        /// </summary>
        private static Input Flora()
        {
            return new Input(QbwatType.Floral, new ISampleInput[]
            {
                new Sample("ws2", "MP1", new Species("submers", 20), new Species("Chara globularis", 25), new Species("Nuphar lutea", 5)),
                new Sample("ws14", "MP2", new Species("submers", 10), new Species("Nuphar lutea", 10))
            });
        }

        private class Input : IQbwatSampleInput
        {
            public Input(QbwatType type, IList<ISampleInput> samples)
            {
                QbwatType = type;
                Samples = samples;
            }

            public QbwatType QbwatType { get; private set; }
            public IList<ISampleInput> Samples { get; private set; }
        }

        /// <summary>Abundances named after a growth-form code count as values, the others as species.</summary>
        private class Sample : ISampleInput
        {
            public Sample(string name, string measurePoint, params Species[] abundances)
            {
                SampleName = name;
                MeasurePointName = measurePoint;
                // Species does not override Equals, so Except removes by reference, and each
                // abundance ends up in exactly one of the two lists.
                ValuesAbundances = abundances.Where(a => EcologyConstants.QbwatAbundanceCodes.Contains(a.MainName)).ToList<ISpeciesAbundance>();
                SpeciesAbundances = abundances.Except(ValuesAbundances).ToList();
            }

            public string SampleName { get; private set; }
            public string MeasurePointName { get; private set; }
            /// <summary>
            /// These fixed values fill the type, atype and zone rows of both samples.
            /// </summary>
            public string Type => "M14";
            public string AType => "M14a";
            public string Zone => "w";
            public IList<ISpeciesAbundance> SpeciesAbundances { get; private set; }
            public IList<ISpeciesAbundance> ValuesAbundances { get; private set; }
        }

        private class Species : ISpeciesAbundance
        {
            public Species(string name, float abundance)
            {
                // The same string serves as the key for the growth-form check and as the row
                // label.
                MainName = SpeciesName = name;
                Abundance = abundance;
            }

            public string MainName { get; private set; }
            public string SpeciesName { get; private set; }
            public string Ext => "";
            public string Unt => "%";
            public float Abundance { get; private set; }
        }
    }
}
