/*
 * Builds an EcologyKnowledgeModelData from six semicolon-separated text tables embedded as
 * resources in the assembly. Import passes each file name and a row handler to the generic
 * ReadCSVFile, which loads the lines through ResourceHelper.LoadData, skips the header, splits
 * each row on ';' and lets the handler turn the fields into an object appended to the list being
 * built. Each handler drops rows whose field count differs from its ArgCount constant and reads
 * fields by the column indexes held in the nested constant classes. Numbers are parsed with en-US
 * formatting, while for ecological variables the Dutch or English text columns are picked by the
 * current thread culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using DelftTools.Utils.Collections.Extensions;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.Importer
{
    /// <summary>
    /// Class that holds the import methods for the EcologyKnowledgeModel
    /// </summary>
    public static class EcologyModelImporter
    {
        #region Import

        /// <summary>
        /// Creates the ecology model from text files the files are corresponding with the structure from the CSVImportTable
        /// </summary>
        /// <param name="fileNameWaterType">The file name water type.</param>
        /// <param name="fileNameEcoRules">The file name eco rules.</param>
        /// <param name="fileNameEkr">The file name ekr.</param>
        /// <param name="fileNameControlVar">The file name control var.</param>
        /// <param name="fileNameMetrics">The file name metrics.</param>
        /// <param name="fileNameSupControlVar">The supported control variables</param>
        /// <returns>Fully filler Ecologymodel from text File</returns>
        public static EcologyKnowledgeModelData Import(string fileNameWaterType, string fileNameEcoRules, string fileNameEkr, string fileNameControlVar, string fileNameMetrics, string fileNameSupControlVar)
        {
            // Each table is read on its own; LoadData returns no lines for a resource name it
            // cannot find, so a missing file leaves that collection of the model empty instead of
            // failing the import.
            IList<IWaterType> waterTypes = ReadCSVFile<IWaterType>(fileNameWaterType, AddImportedWaterType);
            IList<KnowledgeRule> knowledgeRules = ReadCSVFile<KnowledgeRule>(fileNameEcoRules, AddImportedKnowledgeRule);
            IList<EndNodeRule> endNodeRules = ReadCSVFile<EndNodeRule>(fileNameEkr, AddImportedEndNodeRule);
            // Control variables and metrics use the same handler and column layout; only the
            // IsMetric flag set below tells them apart.
            IList<IEcologicalVariable> controlVariables = ReadCSVFile<IEcologicalVariable>(fileNameControlVar, AddEcologicalVariable);
            IList<IEcologicalVariable> metrics = ReadCSVFile<IEcologicalVariable>(fileNameMetrics, AddEcologicalVariable);
            IList<ControlVariableClusterCombination> controlVariablesPerCluster = ReadCSVFile<ControlVariableClusterCombination>(fileNameSupControlVar, AddSupportedControlVariable);
            foreach (IEcologicalVariable variable in metrics)
            {
                // The flag is set after parsing because the metric rows carry nothing that marks
                // them as metrics.
                variable.IsMetric = true;
            }
            // The flow variable Q is not read from any file; it is created here with unit m3/s and
            // a zero reference concentration.
            var model = new EcologyKnowledgeModelData
                       {
                           WaterSubstance =
                               new EcologicalSubstanceVariable {Name = "Q", Unit = "m3/s", Description = "Flow", ReferenceConcentration = 0},
                       };
            // Lists are added only after all files are parsed, so the metrics added here are the
            // same instances whose IsMetric was set above.
            model.KnowledgeRules.AddRange(knowledgeRules);
            model.EndNodeRules.AddRange(endNodeRules);
            model.WaterTypes.AddRange(waterTypes);
            model.Metrics.AddRange(metrics);
            model.ControlVariables.AddRange(controlVariables);
            model.ControlVariablesPerCluster.AddRange(controlVariablesPerCluster);
            return model;
        }

        /// <summary>
        /// T only types the returned list; the handler receives it as a non-generic IList, so
        /// whatever it adds must be assignable to T, otherwise List&lt;T&gt; rejects it through
        /// IList.Add with an ArgumentException.
        /// </summary>
        private static IList<T> ReadCSVFile<T>(string fileName, AddListItemFunction addListItemFunction)
        {
            bool first = true;
            IEnumerable<string> lines = ReadCsvFile(fileName);
            var list = new List<T>();
            foreach (string line in lines)
            {
                // Splitting has no quote handling, so a field containing ';' raises the field
                // count and the row is then dropped by the handler's ArgCount check.
                string[] args = line.Split(';');
                // The first line is taken as a header and skipped whatever it holds; an empty
                // resource gives an empty list.
                if (first)
                {
                    first = false;
                    continue;
                }
                addListItemFunction(list, args);
            }
            return list;
        }

        /// <summary>
        /// Adds an EcologicalVariable to the list.
        /// If the variable being added already contains a legend, a legend item is added to the already existing legend instead to prevent an exception
        /// </summary>
        /// <param name="list">The list to add the variable to.</param>
        /// <param name="args">The items being added.</param>
        private static void AddEcologicalVariable(IList list, string[] args)
        {
            // Rows with any other field count are silently ignored, e.g. a row of 25 fields that
            // lacks the decay column.
            if (args.Length != VariableImportConstants.ArgCount)
            {
                return;
            }
            // Several rows can share the name in column 0, one per legend class; the name match is
            // exact and case-sensitive. The first row creates the variable and later rows only
            // append a legend item, so their names, units and substance settings are not used.
            var ecologicalVariable = list.OfType<IEcologicalVariable>().FirstOrDefault(v => v.Name == args[VariableImportConstants.VariableArgNo]);
            if (ecologicalVariable != null)
            {
                ecologicalVariable.EcoLegend.Add(CreateEcoLegendItem(args));
            }
            else
            {
                // A non-empty reference concentration makes the variable an
                // EcologicalSubstanceVariable; an empty one gives a plain EcologicalVariable, and
                // the decay and waste-load columns are then not read.
                string referenceConcentration = args[VariableImportConstants.ReferenceConcentration];
                string useDecay = args[VariableImportConstants.UseDecay];
                // Only the exact culture name nl-NL selects the Dutch columns; any other culture,
                // including nl-BE, gets the English ones.
                bool isDutch = Thread.CurrentThread.CurrentCulture.ToString() == "nl-NL";
                // UseDecay is true only for the text "true" in any casing; decay starts at 0 and
                // the temperature coefficient is fixed here rather than taken from the file.
                EcologicalVariable variable = String.IsNullOrEmpty(referenceConcentration)
                                                  ? new EcologicalVariable()
                                                  : new EcologicalSubstanceVariable
                                                        {
                                                            UseDecay = useDecay.Equals("true", StringComparison.InvariantCultureIgnoreCase),
                                                            Decay = 0,
                                                            TemperatureCoefficient = 1.047f,
                                                            ReferenceConcentration = StringToFloat(referenceConcentration),
                                                            WasteLoadUnit = isDutch ? args[VariableImportConstants.WasteLoadUnitNLArgNo] : args[VariableImportConstants.WasteLoadUnitENArgNo]
                                                        };
                variable.Name = args[VariableImportConstants.VariableArgNo];
                variable.Group = args[VariableImportConstants.GroupArgNo];
                variable.AttributeName = args[VariableImportConstants.AttributeNameArgNo];
                variable.Format = args[VariableImportConstants.FormatArgNo];
                variable.DisplayName = isDutch ? args[VariableImportConstants.NameNLArgNo] : args[VariableImportConstants.NameENArgNo];
                variable.Description = isDutch ? args[VariableImportConstants.DescriptionNLArgNo] : args[VariableImportConstants.DescriptionENArgNo];
                variable.GroupName = isDutch ? args[VariableImportConstants.GroupNameNLArgNo] : args[VariableImportConstants.GroupNameENArgNo];
                variable.Unit = isDutch ? args[VariableImportConstants.UnitNLArgNo] : args[VariableImportConstants.UnitENArgNo];
                // The creating row's class becomes the first legend item, so legend order follows
                // row order in the file.
                variable.EcoLegend.Add(CreateEcoLegendItem(args));
                list.Add(variable);
            }
        }

        /// <summary>
        /// The legend name joins the English class label and first English description with a
        /// space, e.g. "A" and "good" give "A good"; Dutch class texts and the class number are not
        /// used, and an empty limit becomes NaN.
        /// </summary>
        private static EcoLegendItem CreateEcoLegendItem(string[] args)
        {
            float low = StringToFloat(args[VariableImportConstants.LowerLimitArgNo]);
            float high = StringToFloat(args[VariableImportConstants.UpperLimitArgNo]);
            return new EcoLegendItem
                       {
                           Name = args[VariableImportConstants.ClassLabelENArgNo] + " " + args[VariableImportConstants.ClassDescription1ENArgNo],
                           Color = ConvertColor(args[VariableImportConstants.ClassColorArgNo]),
                           Min = low,
                           Max = high,
                       };
        }

        /// <summary>
        /// Only the English description and cluster name are read; the Dutch columns count toward
        /// ArgCount but are ignored.
        /// </summary>
        private static void AddImportedWaterType(IList list, string[] args)
        {
            if (args.Length != WatertypeImportConstants.ArgCount)
            {
                return;
            }
            var type = new WaterType
                           {
                               Name = args[WatertypeImportConstants.NameArgNo], 
                               Cluster = args[WatertypeImportConstants.ClusterArgNo], 
                               Description = args[WatertypeImportConstants.DescriptionENArgNo],
                               ClusterName = args[WatertypeImportConstants.ClusterNameENArgNo],
                               ClusterLink = args[WatertypeImportConstants.ClusterLinkArgNo],
                           };
            list.Add(type);
        }

        /// <summary>
        /// ControlValue goes through StringToFloat, so an empty field gives NaN and non-numeric
        /// text makes float.Parse throw a FormatException, which aborts the whole import.
        /// </summary>
        private static void AddImportedKnowledgeRule(IList list, string[] args)
        {
            if (args.Length != KnowledgeRuleImportConstants.ArgCount)
            {
                return;
            }
            var rule = new KnowledgeRule
                           {
                               ClusterName = args[KnowledgeRuleImportConstants.ClusterNameArgNo],
                               MetricName = args[KnowledgeRuleImportConstants.MetricNameArgNo],
                               DecisionNode = args[KnowledgeRuleImportConstants.DecisionNodeArgNo],
                               ControlVariable = args[KnowledgeRuleImportConstants.ControlVariableArgNo],
                               ControlValue = StringToFloat(args[KnowledgeRuleImportConstants.ControlValueArgNo]),
                               LowerNode = args[KnowledgeRuleImportConstants.LowerNodeArgNo],
                               HigherNode = args[KnowledgeRuleImportConstants.HigherNodeArgNo]
                           };
            list.Add(rule);
        }

        private static void AddImportedEndNodeRule(IList list, string[] args)
        {
            if (args.Length != EndNodeImportConstants.ArgCount)
            {
                return;
            }
            // An empty N field becomes 0 while empty Ekr or Dev fields become NaN, because the two
            // parsing helpers treat empty text differently.
            var rule = new EndNodeRule
                           {
                               NodeId = args[EndNodeImportConstants.IdArgNo], 
                               Ekr = StringToFloat(args[EndNodeImportConstants.EkrArgNo]), 
                               N = StringToInteger(args[EndNodeImportConstants.NumberArgNo]), 
                               Dev = StringToFloat(args[EndNodeImportConstants.DevArgNo])
                           };
            list.Add(rule);
        }

        /// <summary>
        /// Each row links one cluster to one control variable name; repeated pairs are kept as
        /// separate entries.
        /// </summary>
        private static void AddSupportedControlVariable(IList list, string[] args)
        {
            if (args.Length != SupportedControlVariableImportConstants.ArgCount)
            {
                return;
            }
            var combination = new ControlVariableClusterCombination
                           {
                               ClusterName = args[SupportedControlVariableImportConstants.ClusterNameArgNo],
                               ControlVariableName = args[SupportedControlVariableImportConstants.ControlVariableArgNo]
                           };
            list.Add(combination);
        }

        private static float StringToFloat(string stringValue)
        {
            if (!string.IsNullOrEmpty(stringValue))
            {
                // A fresh en-US culture without user overrides fixes '.' as the decimal separator
                // on any machine; ',' is read as a thousands separator, so "1,5" gives 15 rather
                // than 1.5.
                return float.Parse(stringValue, (new CultureInfo("en-US", false)).NumberFormat);
            }
            // Empty or null text gives NaN instead of throwing, so blank numeric cells survive the
            // import.
            return float.NaN;
        }

        private static int StringToInteger(string stringValue)
        {
            // Empty or null text gives 0; otherwise the same en-US number format applies and
            // non-numeric text throws.
            return string.IsNullOrEmpty(stringValue) ? 0 : int.Parse(stringValue, (new CultureInfo("en-US", false)).NumberFormat);
        }

        private static IEnumerable<string> ReadCsvFile(string fileName)
        {
            // The name is looked up among the assembly's embedded resources under this namespace's
            // Resources folder, ignoring case.
            return ResourceHelper.LoadData(fileName);
        }

        private static Color ConvertColor(string colorName)
        {
            // The name is trimmed and lowercased first; an unknown name does not throw but yields
            // a color whose ARGB components are all zero.
            return Color.FromName(colorName.Trim().ToLower());
        }

        /// <summary>
        /// Row handler: receives the list being built and the split fields of one data row, and
        /// adds at most one item.
        /// </summary>
        private delegate void AddListItemFunction(IList list, string[] args);

        #region Constants for CSV Import

        /// <summary>
        /// Column positions in the end-node table; ArgCount is the exact number of fields a row
        /// must have.
        /// </summary>
        private static class EndNodeImportConstants
        {
            public const int IdArgNo = 0;
            public const int EkrArgNo = 1;
            public const int NumberArgNo = 2;
            public const int DevArgNo = 3;
            public const int ArgCount = 4;
        }

        /// <summary>
        /// Column positions in the decision rule table; a row needs exactly seven fields.
        /// </summary>
        private static class KnowledgeRuleImportConstants
        {
            public const int ClusterNameArgNo = 0;
            public const int MetricNameArgNo = 1;
            public const int DecisionNodeArgNo = 2;
            public const int ControlVariableArgNo = 3;
            public const int ControlValueArgNo = 4;
            public const int LowerNodeArgNo = 5;
            public const int HigherNodeArgNo = 6;
            public const int ArgCount = 7;
        }

        private static class SupportedControlVariableImportConstants
        {
            public const int ClusterNameArgNo = 0;
            public const int ControlVariableArgNo = 1;
            public const int ArgCount = 2;
        }

        /// <summary>
        /// Shared column layout of the control-variable and metric tables; the class number, the
        /// Dutch class texts and both second descriptions are only counted, never read.
        /// </summary>
        private static class VariableImportConstants
        {
            public const int VariableArgNo = 0;
            public const int NameENArgNo = 1;
            public const int NameNLArgNo = 2;
            public const int DescriptionENArgNo = 3;
            public const int DescriptionNLArgNo = 4;
            public const int GroupArgNo = 5;
            public const int GroupNameENArgNo = 6;
            public const int GroupNameNLArgNo = 7;
            public const int UnitENArgNo = 8;
            public const int UnitNLArgNo = 9;
            public const int WasteLoadUnitENArgNo = 10;
            public const int WasteLoadUnitNLArgNo = 11;
            public const int AttributeNameArgNo = 12;
            public const int FormatArgNo = 13;
            public const int ClassNumberArgNo = 14;
            public const int ClassColorArgNo = 15;
            public const int ClassDescription1ENArgNo = 16;
            public const int ClassDescription1NLArgNo = 17;
            public const int ClassDescription2ENArgNo = 18;
            public const int ClassDescription2NLArgNo = 19;
            public const int ClassLabelENArgNo = 20;
            public const int ClassLabelNLArgNo = 21;
            public const int LowerLimitArgNo = 22;
            public const int UpperLimitArgNo = 23;
            public const int ReferenceConcentration = 24;
            public const int UseDecay = 25;

            /// <summary>
            /// A row must have exactly 26 fields, indexes 0 through 25.
            /// </summary>
            public const int ArgCount = 26;
        }

        /// <summary>
        /// Column positions in the water type table; the Dutch description and cluster name columns
        /// are present but unused.
        /// </summary>
        private static class WatertypeImportConstants
        {
            public const int NameArgNo = 0;
            public const int ClusterArgNo = 1;
            public const int DescriptionENArgNo = 2;
            public const int DescriptionNLArgNo = 3;
            public const int ClusterNameENArgNo = 4;
            public const int ClusterNameNLArgNo = 5;
            public const int ClusterLinkArgNo = 6;
            public const int ArgCount = 7;
        }
        #endregion

        #endregion
    }
}
