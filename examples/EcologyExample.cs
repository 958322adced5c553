/*
 * Runs the ecology knowledge model and the QBWAT model on hand-made inputs and prints their
 * results to the console. Evaluate looks up a water type by name and fills its control variables
 * from a name-to-value table. It then prints each metric's score, count and deviation with the
 * legend class the score falls in. The QBWAT part builds fauna and flora samples from the nested
 * input classes, runs one model instance three times and prints each nested score tree, indented
 * by level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WFDExplorer.EcologyKnowledgeBase;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees;
using WFDExplorer.EcologyKnowledgeBase.QBWAT;

namespace Examples
{
    /// <summary>
    /// Evaluates the knowledge model for two water bodies, and runs QBWAT for fauna and flora.
    /// </summary>
    public static class EcologyExample
    {
        public static void Run()
        {
            var model = new EcologyKnowledgeModel();
            // Entries the water type does not ask for are ignored, but every variable it does ask
            // for must be present.
            Evaluate(model, "R4", new Dictionary<string, float> { { "P", 0.2f }, { "N", 1.0f }, { "Shadow", 3 } });
            Evaluate(model, "M14", new Dictionary<string, float> { { "P", 0.05f }, { "N", 2.0f } });

            var folder = Path.Combine(Path.GetTempPath(), "qbwat-example");
            // Both folders lie under one folder in the temp directory, and the same instance
            // serves all three runs.
            var qbwat = new QbWatModel { ModelDirectory = Path.Combine(folder, "model"), ProjectCaseFolder = Path.Combine(folder, "case"), TimeOut = 60000 };
            var fauna = new[]
            {
                new Sample("ws2", "MP1", new Species("Perca fluviatilis", 12), new Species("Rutilus rutilus", 40), new Species("Esox lucius", 2)),
                new Sample("ws14", "MP2", new Species("Rutilus rutilus", 5))
            };
            var flora = new[]
            {
                new Sample("ws2", "MP1", new Species("Chara globularis", 5), new Species("Nuphar lutea", 0.5f)) { ValuesAbundances = { new Species("submers", 20) } },
                new Sample("ws14", "MP2", new Species("Nuphar lutea", 3), new Species("Elodea nuttallii", 30), new Species("Lemna minor", 1)) { ValuesAbundances = { new Species("submers", 10), new Species("oever", 40) } }
            };
            Print("fauna, version 5", qbwat.Run(new SampleInput(QbwatType.Faunal, fauna)));
            Print("flora, version 5", qbwat.Run(new SampleInput(QbwatType.Floral, flora)));
            // The version stays set on the instance, so it applies to the third run and any later
            // run.
            qbwat.QbwatVersion = 4;
            Print("fauna, version 4", qbwat.Run(new SampleInput(QbwatType.Faunal, fauna)));
        }

        private static void Evaluate(EcologyKnowledgeModel model, string waterTypeName, Dictionary<string, float> values)
        {
            // Single throws unless exactly one supported water type has this name.
            var waterType = model.SupportedWaterTypes.Single(w => w.Name == waterTypeName);
            // Throws KeyNotFoundException when a control variable's name is missing from values.
            var controlValues = model.GetControlVariablesForWaterType(waterType).ToDictionary(v => v, v => values[v.Name]);
            Console.WriteLine("{0} ({1}), {2}", waterType.Name, waterType.Description,
                string.Join(", ", controlValues.Select(v => v.Key.Name + " = " + v.Value)));
            foreach (var result in model.CalculateMetrics(waterType, controlValues))
            {
                // Legend ranges include both ends, so a score on a shared boundary goes to the
                // earlier legend. A score outside every range prints "no class" with no colour.
                var legend = result.Key.EcoLegend.FirstOrDefault(l => result.Value.Score >= l.Min && result.Value.Score <= l.Max);
                Console.WriteLine("  {0,-15} EQR {1,6:0.00}  n {2,2}  dev {3,5:0.00}  {4} ({5})", result.Key.DisplayName, result.Value.Score,
                    result.Value.Number, result.Value.Dev, legend == null ? "no class" : legend.Name, legend == null ? "" : legend.Color.Name);
            }
        }

        private static void Print(string title, IQbWatMetricScore score)
        {
            // The root score must be a group score, or the cast throws.
            var root = (QbWatGroupMetricScore)score;
            Console.WriteLine("QBWAT {0}: samples {1}", title, string.Join(", ", root.Samples.Select(s => s.Name + " " + s.MonsterType)));
            Print(root, "  ");
        }

        private static void Print(IQbWatMetricScore score, string indent)
        {
            Console.WriteLine("{0}{1,-30} {2}", indent, score.Name, string.Join("  ", score.ScoreValues.Select(v => v.ToString("0.00"))));
            var group = score as QbWatGroupMetricScore;
            // Leaf scores have no children. The submetrics are copied to an array before
            // recursing, and each level adds two spaces of indent.
            foreach (var submetric in group == null ? new IQbWatMetricScore[0] : group.Submetrics.ToArray())
            {
                Print(submetric, indent + "  ");
            }
        }

        private class SampleInput : IQbwatSampleInput
        {
            public SampleInput(QbwatType type, IList<ISampleInput> samples)
            {
                QbwatType = type;
                Samples = samples;
            }

            public QbwatType QbwatType { get; private set; }

            public IList<ISampleInput> Samples { get; private set; }
        }

        private class Sample : ISampleInput
        {
            /// <summary>
            /// The species are copied into a new list. Type, AType and Zone below are fixed, so
            /// every sample reports the same type and zone whatever its name.
            /// </summary>
            public Sample(string name, string measurePoint, params ISpeciesAbundance[] species)
            {
                SampleName = name;
                MeasurePointName = measurePoint;
                SpeciesAbundances = species.ToList();
                ValuesAbundances = new List<ISpeciesAbundance>();
            }

            public string SampleName { get; private set; }
            public string MeasurePointName { get; private set; }
            public string Type { get { return "M14"; } }
            public string AType { get { return "M14a"; } }
            public string Zone { get { return "w"; } }
            public IList<ISpeciesAbundance> SpeciesAbundances { get; private set; }
            public IList<ISpeciesAbundance> ValuesAbundances { get; private set; }
        }

        private class Species : ISpeciesAbundance
        {
            public Species(string name, float abundance)
            {
                // Both names hold the same string; Ext is always empty and Unt always "%".
                MainName = SpeciesName = name;
                Abundance = abundance;
            }

            public string MainName { get; private set; }
            public string SpeciesName { get; private set; }
            public string Ext { get { return ""; } }
            public string Unt { get { return "%"; } }
            public float Abundance { get; private set; }
        }
    }
}
