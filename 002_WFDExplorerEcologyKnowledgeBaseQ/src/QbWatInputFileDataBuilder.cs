/*
 * Turns a set of QBWAT samples into the comma-separated text of a model input file. Species
 * abundances from all samples are first pivoted into one row per species with one column per
 * sample, and for floral input a row per known value code is gathered the same way. Header rows
 * describing the samples are then put before those rows, with more header rows for any version
 * other than 4. Every row leads with three columns, so sample values line up under the sample
 * headers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WFDExplorer.EcologyKnowledgeBase;

namespace WFDExplorer.EcologyKnowledgeBase.QBWAT
{
    public static class QbWatInputFileDataBuilder
    {
        public static string CreateInputFileData(IQbwatSampleInput qbwatSampleInput, int qbwVersion)
        {
            // These maps are keyed by MainName. The first sample in which a species appears
            // supplies its name, ext and unit, and later entries with the same MainName only fill
            // in abundances.
            var speciesNames = new Dictionary<string, string>();
            var speciesExt = new Dictionary<string, string>();
            var speciesUnit = new Dictionary<string, string>();
            var speciesAbundances = new Dictionary<string, float[]>();
            var speciesValues = new Dictionary<string, float[]>();
            for (var sampleNr = 0; sampleNr < qbwatSampleInput.Samples.Count; sampleNr++)
            {
                foreach (var speciesAbundance in qbwatSampleInput.Samples[sampleNr].SpeciesAbundances)
                {
                    if (!speciesAbundances.ContainsKey(speciesAbundance.MainName))
                    {
                        var abundances = new float[qbwatSampleInput.Samples.Count];
                        for (var i = 0; i < qbwatSampleInput.Samples.Count; i++)
                        {
                            // -1 marks a species that is absent from a sample and is written as an
                            // empty cell by FloatToString. For example, a species found only in
                            // samples 0 and 2 of three, with 3 and 2.5, is written as "3,,2.5".
                            abundances[i] = -1f;
                        }

                        speciesAbundances[speciesAbundance.MainName] = abundances;
                        speciesNames[speciesAbundance.MainName] = speciesAbundance.SpeciesName;
                        speciesExt[speciesAbundance.MainName] = speciesAbundance.Ext;
                        speciesUnit[speciesAbundance.MainName] = speciesAbundance.Unt;
                    }
                    // A second entry with the same MainName in one sample overwrites the earlier
                    // abundance.
                    speciesAbundances[speciesAbundance.MainName][sampleNr] = speciesAbundance.Abundance;
                }
            }

            var codes = EcologyConstants.QbwatAbundanceCodes;
            // Only codes listed in QbwatAbundanceCodes are taken, and for each sample only the
            // first value entry matching each code is used.
            for (int codeNr = 0; codeNr < codes.Count(); codeNr++)
            {
                for (var sampleNr = 0; sampleNr < qbwatSampleInput.Samples.Count; sampleNr++)
                {
                    var vas = qbwatSampleInput.Samples[sampleNr].ValuesAbundances;
                    var va = vas.FirstOrDefault(v => v.MainName == codes[codeNr]);
                    if (va != null)
                    {
                        if (!speciesValues.ContainsKey(va.MainName))
                        {
                            var values = new float[qbwatSampleInput.Samples.Count];
                            for (var i = 0; i < qbwatSampleInput.Samples.Count; i++)
                            {
                                values[i] = -1f;
                            }

                            speciesValues[va.MainName] = values;
                        }
                        speciesValues[va.MainName][sampleNr] = va.Abundance;
                    }
                }
            }

            string valueLines = "";

            // Value-code rows are written only for floral input; for faunal input they are
            // gathered but left out.
            if (qbwatSampleInput.QbwatType == QbwatType.Floral)
            {
                valueLines = speciesValues.Aggregate("", (current, pv) => current + pv.Key + ",,," + FloatToString(pv.Value, false) + "\r\n");
            }
            
            string abundanceLines = "";
            // Each species row holds the name, ext and unit columns, then one abundance per
            // sample.
            foreach (var speciesName in speciesAbundances.Keys)
            {
                abundanceLines += speciesNames[speciesName] + "," + speciesExt[speciesName] + "," + speciesUnit[speciesName] + "," + FloatToString(speciesAbundances[speciesName],false) + "\r\n";
            }
            abundanceLines.TrimEnd("\r\n".ToCharArray());

            // The label plus ",," fills the same three leading columns as name, ext and unit, and
            // TrimEnd drops the trailing separator. For example, samples "a" and "b" give
            // "monster,,,a,b".
            var monsterLine = qbwatSampleInput.Samples.Aggregate("monster,,,", (current, sample) => current + (sample.SampleName + ",")).TrimEnd(',');
            var typeLine = qbwatSampleInput.Samples.Aggregate("type,,,", (current, sample) => current + (sample.Type + ",")).TrimEnd(',');

            // Version 4 files start with only the sample and type headers. Any other version
            // number gets the measure point header first, and atype and zone headers after type.
            if (qbwVersion == 4)
            {
                return monsterLine + "\r\n" + typeLine + "\r\n" + valueLines + abundanceLines;
            }
            else
            {
                var meetPuntLine = qbwatSampleInput.Samples.Aggregate("meetpunt,,,", (current, sample) => current + (sample.MeasurePointName + ",")).TrimEnd(',');

                var atypeLine = qbwatSampleInput.Samples.Aggregate("atype,,,", (current, sample) => current + (sample.AType + ",")); // last comma in following lines is removed below
                // Remove drops only the final comma, so an empty atype on the last sample still
                // keeps its column, which TrimEnd would strip.
                atypeLine = atypeLine.Remove(atypeLine.Length - 1);
                
                var zoneLine = qbwatSampleInput.Samples.Aggregate("zone,,,", (current, sample) => current + (sample.Zone + ",")); // last comma in following lines is removed below
                zoneLine = zoneLine.Remove(zoneLine.Length - 1);

                return meetPuntLine + "\r\n" + monsterLine + "\r\n" + typeLine + "\r\n" + atypeLine + "\r\n" + zoneLine + "\r\n" + valueLines + abundanceLines;
            }
        }

        /// <summary>
        /// Joins the values with commas in invariant culture, so decimals always use a point. With
        /// writeNoDataValue false, -1 is written as an empty cell. Substring drops the comma added
        /// after the last value.
        /// </summary>
        private static string FloatToString(IEnumerable<float> floats, bool writeNoDataValue)
        {
            if (writeNoDataValue)
            {
                var inputNumbers = floats.Aggregate("", (current, floatValue) => current + (floatValue.ToString(CultureInfo.InvariantCulture) + ","));
                return inputNumbers.Substring(0, inputNumbers.Length - 1);
            }
            else
            {
                var inputNumbers = floats.Aggregate("", (current, floatValue) => current + ((floatValue != -1f ? floatValue.ToString(CultureInfo.InvariantCulture) : "") + ","));
                return inputNumbers.Substring(0, inputNumbers.Length - 1);
            }
        }
    }
}
