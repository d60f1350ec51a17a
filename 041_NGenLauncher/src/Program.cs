/*
 * Runs the .NET native image generator on each assembly named on the command line. The static
 * constructor reads the framework install root from the registry once, builds the ngen.exe path
 * for a fixed runtime version, and records the launcher's own folder. Main hands each argument to
 * run_ngen, which builds install arguments with MakeCmdArgs, starts ngen hidden with redirected
 * streams, waits, then prints the arguments, errors and output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace NGenLauncher
{
	static class Program
	{
		private const string PreferredRoot = "v2.0.50727";

		static private readonly string s_ngen_path;
		static private readonly string s_current_root;

		/// <summary>
		/// A throw here fails type initialization, so Main never runs.
		/// </summary>
		static Program()
		{
			RegistryKey _keyNet = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\.NETFramework\");

			if (_keyNet == null)
				throw new DirectoryNotFoundException("Can't loacete path to NGen.exe");

			// No separator goes between root and version, so InstallRoot must end with a
			// backslash.
			s_ngen_path = string.Format("{0}{1}\\{2}", _keyNet.GetValue("InstallRoot"), PreferredRoot, "ngen.exe");
			s_current_root = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
		}

		/// <summary>
		/// Makes the CMD args.
		/// </summary>
		/// <param name="_app_name">Name of the _app.</param>
		static private string MakeCmdArgs(string _app_name)
		{
			var _app_info = new FileInfo(_app_name);

			// Names not found from the working directory are taken relative to the launcher's
			// folder, e.g. "App.exe" becomes "<launcher folder>\App.exe".
			_app_name = _app_info.Exists
				                 ? _app_info.FullName
				                 : string.Format("{0}\\{1}", s_current_root, _app_name);

			// Rebuilt so /AppBase uses the resolved file's folder.
			_app_info = new FileInfo(_app_name);

			//ngen install C:\pathtoapp\MyApp.exe /AppBase:c:\PathToApp
			return string.Format(" install \"{0}\" /AppBase:\"{1}\"", _app_name, _app_info.Directory.FullName);
		}

		/// <summary>
		/// Defines the entry point of the application.
		/// </summary>
		/// <param name="args">The arguments.</param>
		static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("Usage example:\nNGenLauncher.exe <<AssemblyName>>");
				Console.ReadKey();
				return;
			}

			foreach (var _app_name in args)
				run_ngen(_app_name);
		}

		static private void run_ngen(string _app_name)
		{
			try
			{
				string _cmd_args = MakeCmdArgs(_app_name);

				var _info = new ProcessStartInfo(s_ngen_path, _cmd_args)
					            {
						            CreateNoWindow = true,
						            RedirectStandardError = true,
						            RedirectStandardInput = true,
						            RedirectStandardOutput = true,
						            UseShellExecute = false
					            };

				Process _ngen = Process.Start(_info);

				var _error = new System.Text.StringBuilder();
				// Errors are read asynchronously while output is read synchronously, so neither
				// pipe can fill and stall ngen.
				_ngen.ErrorDataReceived += (s, e) => { if (e.Data != null) _error.AppendLine(e.Data); };
				_ngen.BeginErrorReadLine();
				string _output = _ngen.StandardOutput.ReadToEnd();

				_ngen.WaitForExit();

				Console.WriteLine(@"Command args:{0}", _cmd_args);
				Console.WriteLine(_error.ToString());
				Console.WriteLine(_output);
			}
			catch (System.Exception _ex)
			{
				// A failure for one assembly is printed, and Main goes on to the next argument.
				Console.WriteLine(@"error occured during run ngen for {0}: {1}", _app_name, _ex);
			}
		}
	}
}
