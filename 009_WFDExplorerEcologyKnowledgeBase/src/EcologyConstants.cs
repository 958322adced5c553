/*
 * Holds the shared identifier strings and sentinel values for the ecology knowledge base: control
 * variable keys, metric keys, a no-data marker and two code lists for QBWAT abundance data.
 * Because the values are const or static readonly, changing one changes every key built from it.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public class EcologyConstants
    {
        public static class ControlVariableConstants
        {
            /// <summary>
            /// The constant name and its string differ, so code keyed on the string sees "BOD", not
            /// "BZV".
            /// </summary>
            public const string BZV = "BOD";
            public const string Chloride = "Chloride";
            public const string TotalP = "P";
            public const string TotalN = "N";
            public const string WaterlevelDynamics = "WaterlevelDynamics";
            public const string Connectivity = "Connectivity";
            public const string Meandering = "Meandering";
            public const string Shadow = "Shadow";
            public const string Shore = "Shore";
            public const string Shipping = "Shipping";
            public const string Weir = "Weir";
            public const string Maintenance = "Maintenance";
        }

        public static class MetricConstants
        {
            public const string Macrofauna = "BENTINV";
            public const string Fish = "FISH";
            public const string Macrophytes = "AQFLORA";
            public const string Phytoplankton = "PHYTOPL";
            public const string Total = "ECOLT";
        }

        /// <summary>
        /// Marks missing data. IWFDVariable.IsValid is documented to always accept this value.
        /// </summary>
        public const float NoDataValue = -999.9f;

        public readonly static string[] QbwatAbundanceCodes = new string[] {"submers", "oever", "flab", "kroos",
                                                                            "emers",   "drijvend", "ge2", "ge3",
                                                                            "sd", "ob", "ol"};

        /// <summary>
        /// Zone codes are kept apart from the abundance codes above and use a key=value form.
        /// </summary>
        public readonly static string[] QbwatAbundanceCodesZone = new string[] {"zone=w", "zone=o"};
    }
}
