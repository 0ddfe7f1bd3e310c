/*
 * Command-line entry point that runs one of two modes. After the arguments parse, any existing
 * output file is deleted, and then HasSpecifiedOutputFile picks the mode. Validation loads a
 * distribution description from DistributionFile, sets its trial flag and parsed placeholders, and
 * checks Directory against it. Any error items are written to the output file and the process
 * exits with code 1. Otherwise, a new description is built from Directory and serialized to
 * DistributionFile.
 */
using System;
using System.IO;
using CommandLine;
using DistributionValidator.DistributionClasses;
using DistributionValidator.HelperClasses;

namespace DistributionValidator
{
    class Program
    {
        /// <summary>
        /// Exit code for both argument-parse failure and found errors; normal completion of Main
        /// returns 0.
        /// </summary>
        private const int ErrorCode = 1;
        private const string NoErrorString = "No errors in the distribution were found!";
        private static Options options = new Options();
        private static Distribution distribution;

        static void Main(string[] args)
        {
            bool isOk = Parser.Default.ParseArguments(args, options);
            if(!isOk)
            {
                Environment.Exit(ErrorCode);
            }
            else
            {
                options.InitializePaths();

                // Deleting first stops a stale report from surviving a run that finds no errors,
                // since nothing is written then.
                if (!string.IsNullOrEmpty(options.OutputFile))
                {
                    if (File.Exists(options.OutputFile))
                    {
                        File.Delete(options.OutputFile);
                    }
                }

            }

            if (options.HasSpecifiedOutputFile())
            {
                distribution = Distribution.Deserialize(options.DistributionFile);
                distribution.IsTrial = options.TrialDistribution;
                var versionParser = new PlaceholdersParser(options.Versions);

                distribution.Placeholders = versionParser.Parse();

                distribution.ValidateDistribution(options.Directory);

                if (distribution.ErrorItems.Count > 0)
                {
                    Helpers.WriteErrorItemsToFile(options.OutputFile, distribution.ErrorItems);
                    Environment.Exit(ErrorCode);
                    return;
                }
                Console.WriteLine(NoErrorString);
                return;

            }
            else
            {
                distribution = new Distribution(options.Directory, oneToOneMatch: true);
                distribution.CompanyName = options.CompanyName;
                distribution.CopyrightString = options.CopyrightString;
                distribution.Serialize(options.DistributionFile, true);
            }
        }
    }
}
