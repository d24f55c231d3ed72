/*
 * Parses the program's command-line arguments into three static fields that other code reads:
 * FileName, GoToTC and Live. The first argument becomes FileName when Generic.IsXtMedia accepts it
 * or a file exists at its trimmed path. Later arguments are switches starting with '/': g sets a
 * timecode to go to, and l selects live mode. Each step is logged, and an invalid argument is
 * logged and skipped rather than stopping the parse.
 */
using System.IO;

namespace Xviewer.CommandLine
{
	using Xviewer.Helper;
	using static Xviewer.Log.CLog;

	public class Args
	{
		/// <summary>
		/// This is the length a timecode must have once the switch text, a leading colon and any
		/// trailing dots are stripped.
		/// </summary>
		private const int TCLENGTHWITHOUTTRAILINGDOT = 11;

		public static void ParseCommandLine(string[] args)
		{
			if (args == null
  				|| args.Length == 0
				)
			{
				Log.AddLog("No command line arguments...");
				return;
			}

			Log.AddLog("{0} command line argument{1}...", args.Length, args.Length == 1 ? string.Empty : "s");

			for (int i = 0; i < args.Length; i++)
			{
				Log.AddLog("Argument {0} is \"{1}\"", i+1, args[i]);
			}
			Log.DoWriteLog();

			// A first argument starting with '/' is not treated as a file. The switch loop starts
			// at index 1, so it is not parsed as a switch either.
			if (args[0].StartsWith("/"))
			{
				Log.AddLog("Error. First argument of command line is invalid. (starts with a slash). Ignoring. Argument is \"{0}\"", args[0]);
			}
			else if (args[0].Trim().Length == 0)
			{
				Log.AddLog("Error. First argument of command line is invalid. (empty String). Ignoring. Argument is \"{0}\"", args[0]);
			}
			else if (Generic.IsXtMedia(args[0])
					|| File.Exists(args[0].Trim())
				)
			{
				FileName = args[0].Trim();
				Log.AddLog("Found command line argument: OpenFile \"{0}\"", FileName);
			}
			else
			{
				Log.AddLog("Error. First argument of command line is invalid. (file not found or not accessible). Ignoring. Argument is \"{0}\"", args[0]);
			}

			for (int i = 1; i < args.Length; i++)
			{
				if (args.Length >= 2
					&& args[i][0] == '/'
					)
				{
					switch (args[i][1])
					{
						case 'g':
						case 'G':
							Live = false;
							// Example: "/GOTO:10:00:00:00." becomes "/G:10:00:00:00.", then
							// ":10:00:00:00", and after the colon is trimmed it becomes
							// "10:00:00:00", which is 11 characters long.
							string TC = args[i].Trim().ToUpper().Replace("OTO", string.Empty).Replace("/G", string.Empty).TrimEnd('.');
							GoToTC = TC.TrimStart(':');

							if (GoToTC.Length == TCLENGTHWITHOUTTRAILINGDOT)
							{
								Log.AddLog("Found command line argument: GoTo TC \"{0}\"", GoToTC);
							}
							else if (GoToTC.Length > TCLENGTHWITHOUTTRAILINGDOT)
							{
								// A longer value keeps only its last 11 characters, so
								// "01:10:00:00:00" becomes "10:00:00:00".
								GoToTC = GoToTC.Substring(GoToTC.Length - TCLENGTHWITHOUTTRAILINGDOT, TCLENGTHWITHOUTTRAILINGDOT);
								Log.AddLog("Found Command Line Argument: GoTo TC \"{0}\"", GoToTC);
							}
							else
							{
								GoToTC = string.Empty;
								Log.AddLog("Error. Invalid TC in command line arguments: \"{0}\"", args[i]);
							}
							break;
						case 'L':
						case 'l':
							// /l clears any timecode set by an earlier /g, and a later /g sets
							// Live back to false, so the last switch wins.
							GoToTC = string.Empty;
							Live = true;
							break;
						default:
							Log.AddLog("Error. Cannot parse this argument from command line: \"{0}\"", args[i]);
							break;
					}
				}
			}
		}

		public static string FileName = string.Empty;
		public static string GoToTC = string.Empty;
		public static bool Live = false;
	}
}
