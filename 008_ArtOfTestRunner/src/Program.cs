/*
 * Entry point for a console test runner that either hands control to a RemoteRunner or runs a
 * single test or a test list named on the command line. Main sends a lone controller flag or a
 * lone lastStepToRun=... argument to the remote path. Every other input goes to
 * CommandLineExecution. That method parses name=value options through ParseArguments and requires
 * exactly one of a test file or a list. It can load publishing settings into the CommandLineRunner
 * before running. Exit codes are 0 for the remote path, 1 for an exception caught in Main, 2 for
 * help, 3 for bad arguments, and otherwise the runner's own result.
 */
using System;
using ArtOfTest.WebAii.Design.Execution;


namespace ArtOfTest.Runner
{
	class Program
	{
		/// <summary>
		/// Names compared without regard to case by IdentifyArgument, except CONTROLLER and
		/// LAST_STEP_TO_RUN, which Main compares exactly.
		/// </summary>
		private const string HELP = "help";
		private const string CONTROLLER = "controller";
		private const string LAST_STEP_TO_RUN = "lastStepToRun";
		private const string AII = "aii";
		private const string TEST = "test";
		private const string LIST = "list";
		private const string OUT = "out";
		private const string ROOT = "root";
		private const string SERVER = "server";
		private const string BUILD = "build";
		private const string PROJECT = "project";		
		private const string PLATFORM = "platform";	
		private const string FLAVOR = "flavor";
		private const string SERVER_PUBLISH = "serverPublish";
		private const string NOTIFY = "notifyOption";
		private const string MAILS = "mails";

		/// <summary>
		/// MultiDomain loading lets assemblies be shared across the application domains the process
		/// creates.
		/// </summary>
		[LoaderOptimization(LoaderOptimization.MultiDomain)]
		static int Main(string[] args)
		{
			try
			{
				// The handler only prints the exception type and does not keep the process alive.
				// Exceptions thrown inside this try are caught below and never reach it.
				AppDomain.CurrentDomain.UnhandledException +=
                    new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

				// Have yellow foreground color when printing this test
				Console.ForegroundColor = System.ConsoleColor.Yellow;
				Console.Title = "Test Studio Test Runner";

				// The remote path is checked only for a single argument. "controller" must match
				// exactly, with no slash, dash or '='. "lastStepToRun=5" matches because
				// ParseArgument returns the text before '=', and the value after it is not read
				// here.
				if (args.Length == 1)
				{
					// Check if this is a controller tool execution 
					if (CONTROLLER.Equals(args[0]) ||
						LAST_STEP_TO_RUN.Equals(ParseArgument(args[0])))
					{
						RemoteRunner runner = new RemoteRunner();
						// Main returns 0 once Connect returns; no runner result is passed back as
						// the exit code.
						runner.Connect(60000);
						return 0;
					}
				}
				
				return CommandLineExecution(args);
			}
			catch (Exception ex)
			{
				// Message and stack trace are printed in red, and the same error is reported to
				// the trace log before exit code 1.
				Console.ForegroundColor = ConsoleColor.Red;
				Console.WriteLine(ex.Message);
				Console.Write(ex.StackTrace);
				
				ArtOfTest.Common.TraceInfo.Error.ReportException(ex,
					"Unexpected error on execution has been thrown!");

				return 1;
			}
			finally
			{
				// Runs on every path, so the console is always left gray, whatever color it had
				// before.
				Console.ForegroundColor = ConsoleColor.Gray;
			}
		}


		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Console.WriteLine("Unexpected Exception: " + e.ExceptionObject.GetType().ToString());
		}


		/// <summary>
		/// Executes tests based on command line arguments.
		/// </summary>
		/// <param name="args"></param>
		private static int CommandLineExecution(string[] args)
		{
			// Help is shown for no arguments or one help argument. IdentifyArgument needs a
			// name=value form, so help must be written as help= or /help=, while /? and /h are
			// exact matches.
			if (args.Length == 0 ||
				(args.Length == 1 &&
				(IdentifyArgument(args[0], HELP) ||
				args[0].Equals("/?") ||
				args[0].Equals("/h"))))
			{
				ShowUsageHelp();
				return 2; // Wrong parameters
			}

			string outFolder = null;
			string rootFolder = null;
			string aii = null;
			string list = null;
			System.Collections.Generic.Dictionary<string, string> publishArgs = null;

			// On false, ParseArguments has already printed the offending argument, and the help
			// text follows it.
			if (ParseArguments(args, out aii, out list, out outFolder, out rootFolder, out publishArgs))
			{
				// Check which case is this in order to execute the proper method
				if (string.IsNullOrEmpty(aii))
				{
					// Neither a test nor a list was given.
					if (string.IsNullOrEmpty(list))
					{
						Console.WriteLine(String.Format("Error: unrecognized or incomplete command line. Expected either a {0} or .aiilist to execute!", ".tstest"));
						ShowUsageHelp();
						return 3; // Wrong parameters
					}

					CommandLineRunner runner = new CommandLineRunner(outFolder, null, rootFolder);
					// publishArgs is never null here, because ParseArguments creates it before
					// parsing. Load runs only when at least one publishing option was supplied.
					// Both branches then execute the same way.
					if (publishArgs.Count > 0)
					{
						runner.TfsPublish.Load(publishArgs);
						return runner.ExecuteTestList(list);
					}
					else
					{
						return runner.ExecuteTestList(list);
					}
				}
				else
				{
					// A test and a list together are rejected, so exactly one target is ever
					// executed.
					if (!string.IsNullOrEmpty(list))
					{
						Console.WriteLine(String.Format("Error: unrecognized or incomplete command line. Pass either the {0} or the .aiilist to execute!", ".tstest"));
						ShowUsageHelp();
						return 3; // Wrong parameters
					}

					CommandLineRunner runner = new CommandLineRunner(outFolder, null, rootFolder);
					if (publishArgs.Count > 0)
					{
						runner.TfsPublish.Load(publishArgs);
						return runner.ExecuteTest(aii);
					}
					else
					{
						return runner.ExecuteTest(aii);
					}
				}
			}
			else
			{
				ShowUsageHelp();
				return 3; // Wrong parameters
			}
		}

		/// <summary>
		/// Scans the arguments in order and returns false at the first one that matches no known
		/// name. Any values parsed before that point are left set. test and aii fill the same
		/// output, so the later one wins. Publishing options go into the dictionary under keys that
		/// differ from some option names: build becomes buildId, serverPublish becomes schedule and
		/// notifyOption becomes notification. A repeated publishing option makes Dictionary.Add
		/// throw, and Main turns that into exit code 1. An argument without '=' never matches.
		/// </summary>
		private static bool ParseArguments(string[] args, out string aii, out string list, out string outFolder, out string rootFolder, out System.Collections.Generic.Dictionary<string, string> publishArgs)
		{
			aii = null;
			list = null;
			outFolder = null;
			rootFolder = null;
			// Created before the loop so callers get an empty dictionary, not null, even on
			// failure.
			publishArgs = new System.Collections.Generic.Dictionary<string, string>();

			for (int i = 0; i < args.Length; i++)
			{
				string currentArgument = args[i];

				if (IdentifyArgument(currentArgument, LIST))
				{
					list = ParseValue(currentArgument);
					continue;
				}

				if (IdentifyArgument(currentArgument, AII))
				{
					aii = ParseValue(currentArgument);
					continue;
				}

				if (IdentifyArgument(currentArgument, TEST))
				{
					aii = ParseValue(currentArgument);
					continue;
				}

				if (IdentifyArgument(currentArgument, OUT))
				{
					outFolder = ParseValue(currentArgument);
					continue;
				}


				if (IdentifyArgument(currentArgument, ROOT))
				{
					rootFolder = ParseValue(currentArgument);
					continue;
				}

				if (IdentifyArgument(currentArgument, SERVER))
				{
					publishArgs.Add(SERVER, ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, BUILD))
				{
					publishArgs.Add("buildId", ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, PROJECT))
				{
					publishArgs.Add(PROJECT, ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, PLATFORM))
				{
					publishArgs.Add(PLATFORM, ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, FLAVOR))
				{
					publishArgs.Add(FLAVOR, ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, SERVER_PUBLISH))
				{
					publishArgs.Add("schedule", ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, NOTIFY))
				{
					publishArgs.Add("notification", ParseValue(currentArgument));
					continue;
				}

				if (IdentifyArgument(currentArgument, MAILS))
				{
					publishArgs.Add(MAILS, ParseValue(currentArgument));
					continue;
				}
				Console.WriteLine("Error: unrecognized or incomplete command line.");
				Console.WriteLine("Unsupported argument '" + currentArgument + "'!");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Strips one leading '/' or '-', takes the name before the first '=', and compares it with
		/// type, ignoring case. For example, "/OUT=c:\r" becomes "OUT=c:\r", then "OUT", which
		/// matches "out". "=x" gives an empty name and returns false.
		/// </summary>
		private static bool IdentifyArgument(string argument, string type)
		{
			// clean -
			if (argument.StartsWith("/") || argument.StartsWith("-"))
			{
				argument = argument.Substring(1);
			}

			// Now we should have an argument in the form of 'agr=value'
			string argToChek = ParseArgument(argument);
			if (String.IsNullOrEmpty(argToChek))
			{
				return false;
			}
			return argToChek.ToLowerInvariant().Equals(type.ToLowerInvariant());
		}

		/// <summary>
		/// Returns the text before the first '=', so "a=b=c" gives "a". It returns null when there
		/// is no '='.
		/// </summary>
		private static string ParseArgument(string argument)
		{
			// Find the '=' sign
			int index = argument.IndexOf('=');
			if (index != -1)
			{
				return argument.Substring(0, index);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns everything after the first '=', so "/out=c:\r" gives "c:\r" and "out=" gives an
		/// empty string. Without '=', the index goes from -1 to 0 and the whole argument comes
		/// back. Callers only reach this after IdentifyArgument has confirmed an '=' is present.
		/// </summary>
		private static string ParseValue(string argument)
		{
			// Find the '=' sign
			int index = argument.IndexOf('=');
			index++;
			return argument.Substring(index);
		}

		/// <summary>
		/// Prints the option reference. notifyOption values are listed as numbers here but passed
		/// on as raw text, with no check in this class.
		/// </summary>
		private static void ShowUsageHelp()
		{
			Console.WriteLine("Telerik Test Studio Command Line Runner");
			Console.WriteLine();
			Console.WriteLine("USAGE:                                Runner.exe [options].");
			Console.WriteLine();
			Console.WriteLine("Description:                          Executes test or test list.");
			Console.WriteLine();
			Console.WriteLine("General Options:");
			Console.WriteLine();
			Console.WriteLine("	help                          Display this usage message.");
			Console.WriteLine("                                      (Short form: /? /h)");
			Console.WriteLine();
			Console.WriteLine(String.Format("	test|aii=[file path]          The full path to the {0} test to run.", ".tstest"));
			Console.WriteLine();
			Console.WriteLine("	list=[file path]              The full path to the .aiilist (test list)");
			Console.WriteLine("                                      to run.");
			Console.WriteLine();		
			Console.WriteLine("	out=[folder path]             The alternative output run result path.");
			Console.WriteLine();		
			Console.WriteLine("	root=[folder path]            The path to the project root folder.");
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("Result publishing (TFS) options:");
			Console.WriteLine();
			Console.WriteLine("	server=[name]                 The name of the server.");
			Console.WriteLine();
			Console.WriteLine("	build=[build name]            The build identifier to be used to publish");
			Console.WriteLine("                                      test results.");
			Console.WriteLine();
			Console.WriteLine("	project=[project name]        The name of the team project to which");
			Console.WriteLine("                                      the build belongs. Specify this when");
			Console.WriteLine("                                      publishing test results.");
			Console.WriteLine();			
			Console.WriteLine("	platform=[platform]           The platform of the build against which");
			Console.WriteLine("                                      to publish test results.");
			Console.WriteLine();			
			Console.WriteLine("	flavor=[flavor]               The flavor of the build against which");
			Console.WriteLine("                                      to publish test results.");
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("Result publishing (Scheduler Server) options:");
			Console.WriteLine();
			Console.WriteLine("	serverPublish=[true]          Set to 'true' to enable result publishing");
			Console.WriteLine("                                      to scheduling server.");
			Console.WriteLine();			
			Console.WriteLine("	notifyOption=[option]         The notify option, set:  ");
			Console.WriteLine("                                      1 - OnCompleteOrFailure,");
			Console.WriteLine("                                      2 - OnExecutionFailure, ");
			Console.WriteLine("                                      3 - OnTestFailure.");
			Console.WriteLine();			
			Console.WriteLine("	mails=[list of emails]        Comma delimited emails to send");
			Console.WriteLine("                                      notificaton to.");
			Console.WriteLine();
			Console.WriteLine();
		}
	}
}
