/*
 * Runs the external QBWAT program on one sample set and reads back its metric scores. Run prepares
 * the model directory and writes the input file built by QbWatInputFileDataBuilder. It also writes
 * a Run.bat that calls QBW.EXE, then starts DOSBox on that batch file and waits within the
 * time-out. Afterwards the input, output and log files are copied into the project case folder
 * when one is set. The output file, if produced, is parsed by QbWatOutputParser. Files live in a
 * per-version folder under ModelDirectory, so the version setting decides both the folder and the
 * file layout.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DelftTools.Utils.IO;

namespace WFDExplorer.EcologyKnowledgeBase.QBWAT
{
    public class QbWatModel
    {
        private string modelDirectory;
        private int qbwatVersion;
        private int timeout;

        public string ModelDirectory
        {
            get
            {
                // An unset or empty directory falls back to the folder holding this assembly.
                return String.IsNullOrEmpty(modelDirectory)
                        ? Path.GetDirectoryName(typeof(QbWatModel).Assembly.Location)
                        : modelDirectory;
            }
            set
            {
                modelDirectory = value;
            }
        }

        public int QbwatVersion
        {
            get
            {
                // Only 4 is kept as stored; any other value, including the unset 0, reads as
                // version 5.
                return (qbwatVersion == 4) ? qbwatVersion : 5; // default
            }
            set
            {
                qbwatVersion = value;
            }
        }

        public string ProjectCaseFolder { get; set; }

        public int TimeOut
        {
            private get
            {
                return timeout;
            }
            set
            {
                // Negative values are clamped to 0, which RunProcess treats as waiting without
                // limit.
                timeout = value < 0 ? 0 : value;
            }
        }

        public IQbWatMetricScore Run(IQbwatSampleInput input)        
        {
            PrepareWorkingDirectory();
            var outputFile = GetMetricFileName(input.QbwatType, "o");
            var inputFile = GetMetricFileName(input.QbwatType, "i");
            var logFile = GetMetricLogFileName(input.QbwatType);

            // For the default version this is ModelDirectory plus QBWAT\5\. The path ends with a
            // separator, so file names are appended by plain concatenation.
            var workingDirectory = Path.Combine(Path.Combine(ModelDirectory, @"QBWAT\"), QbwatVersion + @"\");
            var outputFilePath = workingDirectory + outputFile;
            // The old output is removed before the run, so a run that writes no output makes Run
            // return null rather than parse an earlier result.
            FileUtils.DeleteIfExists(outputFilePath);
            var excludeParameters = GetExcludeParameters(input.QbwatType); // to exclude the irrelevant qbwatType
            // Run.bat is rewritten on each call with the file names for this type, so the batch
            // file always matches the input file written next.
            File.WriteAllText(workingDirectory + "Run.bat", String.Format("QBW.EXE {0} {1} {2} /Q /F /D /Z {3} ", inputFile, outputFile, logFile, excludeParameters));
            File.WriteAllText(workingDirectory + inputFile, QbWatInputFileDataBuilder.CreateInputFileData(input, QbwatVersion));
            // DOSBox is started on the batch file with the config file from the DOSBox folder, and
            // -exit closes it when the batch ends. A time-out throws from RunProcess, in which
            // case the files are neither copied nor parsed.
            RunProcess(Path.Combine(ModelDirectory, @"DOSBox\DOSBox.exe"), String.Format("\"{0}\" -exit -noconsole -conf \"{1}\"", (workingDirectory + "Run.bat"),  Path.Combine(ModelDirectory, @"DOSBox\dosbox-0.74.config")), TimeOut);

            CopyQBWatInputAndOutputFiles(workingDirectory, ProjectCaseFolder, input.QbwatType);

            // A null result means the program left no output file.
            return File.Exists(outputFilePath) ? QbWatOutputParser.Parse(File.ReadAllText(outputFilePath), input.QbwatType, QbwatVersion): null;
        }

        private static string GetMetricFileName(QbwatType qbwatType, string prefix) // maximaal 8 characters plus .csv
        {
            // "i" plus "Faunal" gives iFaunal.csv, and "o" plus "Floral" gives oFloral.csv. Longer
            // type names would be cut to 8 characters.
            var metricFileName = prefix + Enum.GetName(typeof(QbwatType), qbwatType);
            metricFileName = metricFileName.Substring(0, Math.Min(metricFileName.Length, 8));
            return string.Format("{0}.csv", metricFileName);
        }

        private static string GetMetricLogFileName(QbwatType qbwatType) // maximaal 8 characters plus .txt
        {
            // The "g" prefix gives log names such as gFaunal.txt.
            var metricLogFileName = "g" + Enum.GetName(typeof(QbwatType), qbwatType);
            metricLogFileName = metricLogFileName.Substring(0, Math.Min(metricLogFileName.Length, 8));

            return string.Format("{0}.txt", metricLogFileName);
        }

        private static string GetExcludeParameters(QbwatType qbwatType)
        {
            // Faunal and Floral are the only handled types; any other value throws.
            switch (qbwatType)
            {
                case QbwatType.Faunal:
                    return "/BIPA";
                case QbwatType.Floral:
                    return "/BIPV";
                default:
                    throw new ArgumentOutOfRangeException("qbwatType");
            }
        }

        private static void RunProcess(string exePath, string parameters, int timeOut)
        {
            using (var process = new Process
                                   {
                                       StartInfo =
                                           {
                                               FileName = exePath,
                                               Arguments = parameters,
                                               CreateNoWindow = true,
                                               WindowStyle = ProcessWindowStyle.Hidden,
                                               UseShellExecute = false,
                                           }
                                   })
            {
                process.Start();
                // A time-out of 0 waits for the process without limit.
                if (timeOut == 0)
                {
                    process.WaitForExit();
                }
                else if (!process.WaitForExit(timeOut))
                {
                    // Once the time-out passes, the process is killed and given 200 ms to end
                    // before the exception is raised.
                    process.Kill();
                    Thread.Sleep(200);
                    throw new TimeoutException(String.Format("The model has run for {0} milliseconds without response", timeOut));
                }
            }
        }

        public void PrepareWorkingDirectory()
        {
            var workingDirectory = ModelDirectory;

            FileUtils.CreateDirectoryIfNotExists(workingDirectory, false);
            // Copies the QBWAT folder next to the assembly into ModelDirectory with FileUtils,
            // after the target folder has been made sure to exist.
            FileUtils.CopyDirectory(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), @"QBWAT\"), ModelDirectory, "");
        }

        private static void CopyQBWatInputAndOutputFiles(string workingDirectory, string projectCaseFolder, QbwatType qbwatType)
        {
            // Nothing is copied when no project case folder is set.
            if (!string.IsNullOrEmpty(projectCaseFolder))
            {
                var inputFile = GetMetricFileName(qbwatType, "i");
                var outputFile = GetMetricFileName(qbwatType, "o");
                var logFile = GetMetricLogFileName(qbwatType);

                var sourceInputFileName = workingDirectory + @"\" + inputFile;
                var sourceOutputFileName = workingDirectory + @"\" + outputFile;
                var sourceLogFileName = workingDirectory + @"\" + logFile;
                var destInputFileName = projectCaseFolder + @"\" + inputFile;
                var destOutputFileName = projectCaseFolder + @"\" + outputFile;
                var destLogFileName = projectCaseFolder + @"\" + logFile;

                // Each of the three files is copied only if present. The target folder is created
                // as needed, and an earlier copy is overwritten.
                if (File.Exists(sourceInputFileName))
                {
                    var directoryName = Path.GetDirectoryName(destInputFileName);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    File.Copy(sourceInputFileName, destInputFileName, true);
                }

                if (File.Exists(sourceOutputFileName))
                {
                    var directoryName = Path.GetDirectoryName(destOutputFileName);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    File.Copy(sourceOutputFileName, destOutputFileName, true);
                }

                if (File.Exists(sourceLogFileName))
                {
                    var directoryName = Path.GetDirectoryName(destLogFileName);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    File.Copy(sourceLogFileName, destLogFileName, true);
                }
            }
        }
    }
}
