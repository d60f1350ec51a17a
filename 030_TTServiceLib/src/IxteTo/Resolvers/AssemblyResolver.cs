/*
 * Installs, once per process, an AssemblyResolve handler that the runtime calls when it cannot
 * find an assembly. The handler first looks among this assembly's manifest resources for a name
 * ending in the requested simple name plus ".dll" and loads that resource from its bytes. Failing
 * that, for three fixed module names it loads the DLL from a folder derived from this assembly's
 * location. Callers only need to call Resolve before they touch types that depend on those
 * modules.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace IxteTo.Resolvers
{
	public static class AssemblyResolver
	{
		private static string bugSlayerResolveName = @"BugSlayerNETClient";
		private static string bugSlayerResolveModule = @"BugSlayerNETClient4.dll";

		private static string productPIResolveName = @"ProductPathInfo";
		private static string productPIResolveModule = @"ProductPathInfo.dll";

		private static string atpluginIfaceName = @"ATPluginInterfaceInterop";
		private static string atpluginIfaceModule = @"ATPluginInterfaceInterop.dll";

		/// <summary>
		/// A static constructor runs at most once, on first use of the class, so the handler is
		/// attached a single time.
		/// </summary>
		static AssemblyResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve +=
				(sender, args) =>
				{
					var embedded = Assembly.GetExecutingAssembly().GetManifestResourceNames();

					// load from embedded resourses
					try
					{
						var finalname = args.Name.Substring(0, args.Name.IndexOf(@",")) + @".dll";
						if (embedded.Any(n => n.EndsWith(finalname)))
						{
							using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embedded.FirstOrDefault(n => n.EndsWith(finalname))))
							{
								var bytes = new byte[(int)stream.Length];
								stream.Read(bytes, 0, bytes.Length);
								// Ignore any load error
								return Assembly.Load(bytes);
							}
						}
					}
					catch (Exception)
					{
					}

					//if not in resource dll - try to load from file folder
					try
					{
						if (args.Name.IndexOf(bugSlayerResolveName) >= 0 || args.Name.IndexOf(productPIResolveName) >= 0 ||
						    args.Name.IndexOf(atpluginIfaceName) >= 0)
						{
							var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
							// Keeps the directory text before its last "TT", e.g. C:\App\TTLib
							// becomes C:\App\, where the three modules are looked for.
							path = path.Substring(0, path.LastIndexOf(@"TT"));

							//!!Very important!!
							string envpath = Environment.GetEnvironmentVariable(@"PATH");
							// Appending the folder to PATH lets the process search path find
							// native libraries that the loaded modules depend on.
							Environment.SetEnvironmentVariable(@"PATH", envpath + @";" + path);

							return Assembly.LoadFrom(path + (args.Name.IndexOf(bugSlayerResolveName) >= 0
							                                	? bugSlayerResolveModule
							                                	: args.Name.IndexOf(atpluginIfaceName) >= 0
							                                		? atpluginIfaceModule
							                                		: productPIResolveModule));
						}

						// Any other name is left unresolved for the runtime to report.
						return null;
					}
					catch (ArgumentException)
					{
						System.Diagnostics.Trace.Assert(false, string.Format("ArgumentException. args.Name = {0}, reqAssembly = {1}", args.Name, args.RequestingAssembly));
					}
					catch (Exception ex)
					{
						System.Diagnostics.Trace.Assert(false, ex.Message);
					}
					return null;
				};
		}

		/// <summary>
		/// Has no body; calling it forces the static constructor, and with it the handler
		/// registration, to run first.
		/// </summary>
		public static void Resolve()
		{
		}
	}
}
