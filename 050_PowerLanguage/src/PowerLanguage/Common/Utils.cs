/*
 * Resolves and creates the folder layout for studies, reads and writes the studies root in the
 * current user's registry hive, and provides small file helpers. The static constructor runs once
 * per process. It reads the root from the registry, falling back to the application-data default,
 * and creates data, bin, export and code subfolders that grant Everyone full control. It then
 * derives fixed paths under the code folder and builds three solution templates from them. Later
 * property reads return these cached values, so a changed registry path only takes effect in a new
 * process.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using IStudy = PowerLanguage.Common.IStudy;
using IxteTo.GuidsDefinitions;
using System.Threading;
using ProductPathInfo;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace PowerLanguage.Common {
	public static class Utils {
		#region Folders,files
		private static readonly string GetDataRoot;
		private static readonly DirectorySecurity DirSecValue;
		private static readonly DirectoryInfo CommonData;
		private static readonly DirectoryInfo CommonDataAssemblies;
		private static readonly DirectoryInfo CommonDataAssembliesExport;
		private static readonly DirectoryInfo SourceFilesFolder;
		private static readonly String TechSrcFilesDataPathValue;
		private static readonly String MSVDPValue;
		private static readonly String TestDataPathValue;
		private static readonly String SsDataPathValue;
		private static readonly String VssSourceSafeDataPathValue;
		private static readonly String TFExePath;
		private static readonly String ExporterExprPath;
		public static readonly String SSlnFullName;
		public static readonly String SSln2010FullName;
		public static readonly String SSln2010ExprFullName;
		public static readonly String MCExePath;
		private static readonly StudyTemplate SSlnInfoValue;
		private static readonly StudyTemplate SSln2010InfoValue;
		private static readonly StudyTemplate SSln2010ExprInfoValue;

		/// <summary>
		/// Order matters here because each property used below just returns a field assigned above.
		/// DirSecValue must exist before CommonRoot and CreateSubdirectory read DirSec. CommonData
		/// must exist before its subfolders, and SourceFilesFolder before TechSrcFilesDataPath is
		/// read. Any exception here fails the type initializer, and every later use of Utils
		/// throws.
		/// </summary>
		static Utils()
        {
			GetDataRoot = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
			DirSecValue = new DirectorySecurity();
			// WorldSid is the Everyone group, so folders created with DirSec are fully accessible
			// to any account on the machine.
			DirSec.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
			CommonData = CommonRoot.CreateSubdirectory("data", DirSec);
			CommonDataAssemblies = CommonData.CreateSubdirectory("bin", DirSec);
			CommonDataAssembliesExport = CommonData.CreateSubdirectory("export", DirSec);
			SourceFilesFolder = CommonData.CreateSubdirectory("code", DirSec);
			// Fixed names inside the code folder; the first two end with a backslash and the rest
			// do not, so callers must concatenate accordingly.
			TechSrcFilesDataPathValue = TechSrcFilesDataPath + @"\files\";
			MSVDPValue = TechSrcFilesDataPath + @"\bin\";
			TestDataPathValue = TechSrcFilesDataPath + @"\test";
			SsDataPathValue = TechSrcFilesDataPath + @"\sources";
			VssSourceSafeDataPathValue = TechSrcFilesDataPath + @"\vss";
			TFExePath = TechSrcFilesDataPath + @"\tf.exe";
			ExporterExprPath = SsDataPathValue + @"\SLExporter_2010_exp.dll";
			SSlnFullName = TechSrcFilesDataPath + @"\SL.sln";
			SSln2010FullName = TechSrcFilesDataPath + @"\SL.2010.sln";
			SSln2010ExprFullName = TechSrcFilesDataPath + @"\SL.2010.Expr.sln";
			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so the chosen
			// executable, located beside this assembly, matches the running process.
			MCExePath = RootPath + (4 == IntPtr.Size ? @"\MC.x86.exe" : @"\MC.x64.exe");
			// Each template takes a solution path with a resource string, then four more
			// path/resource pairs. The Expr template fills only the first pair after the solution
			// and the final pair, the latter with the exporter assembly path.
			SSlnInfoValue = new StudyTemplate(SSlnFullName, ResourceStrings.SdkMSBuildVersion3_5(),
				TechSrcFilesDataPathValue, ResourceStrings.VDPUnmanaged(), 
				MSVDPValue, ResourceStrings.WhenReady(), 
				TestDataPathValue, ResourceStrings.VDPWrapperNet(),
				string.Empty, string.Empty);
			SSln2010InfoValue = new StudyTemplate(SSln2010FullName, ResourceStrings.SdkMSBuildVersion4_0(),
				SsDataPathValue, ResourceStrings.VDPUnmanaged_2010(),
				VssSourceSafeDataPathValue, ResourceStrings.WhenReady_2010(),
				TFExePath, ResourceStrings.VDPWrapperNet_2010(),
				string.Empty, string.Empty);
			SSln2010ExprInfoValue = new StudyTemplate(SSln2010ExprFullName, ResourceStrings.SdkMSBuildVersion4_0_Expr(),
				SsDataPathValue, ResourceStrings.VDPUnmanaged_2010(),
				string.Empty, string.Empty,
				string.Empty, string.Empty,
				ExporterExprPath,
				ResourceStrings.SLExporter_2010_exp());
        }

		/// <summary>The start of a compiled studies assembly's file name in the assemblies folder.</summary>
		public static readonly string StudyAssemblyPrefix = Path.DirectorySeparatorChar + "PLStudies_";
		public const string LibraryExtension = "dll";

		/// <summary>
		/// Path.GetTempFileName creates a uniquely named empty file, which is then overwritten with
		/// the content; the file stays on disk for the caller to delete.
		/// </summary>
		public static FileInfo CreateClientCfgFile(string _content)
        {
            string tempFilePath = Path.GetTempFileName();
            File.WriteAllText(tempFilePath, _content);
            var fi = new FileInfo(tempFilePath);
			return fi;
        }

		public static string RootPath
		{
			get { return GetDataRoot; }
		}
		public static string DefaultStudiesPath
		{
			get {
				return ProductPathInfo.ProductPathInfo.ApplicationData + @"\Studies\";
			}
		}
		/// <summary>
		/// Registry.GetValue returns null when the key is missing and the empty default when only
		/// the value is missing. A non-string value makes the cast throw, and the exception is
		/// swallowed. In each case the default path results. The registry is read on every access.
		/// </summary>
		public static string StudiesPathFromRegistry
		{
			get {
				string val = string.Empty;
				try {
					string rpath = ProductPathInfo.ProductPathInfo.RegisterPath;
					val = (string) Registry.GetValue(@"HKEY_CURRENT_USER\" + rpath, "UserDataDirectory", string.Empty);
				}
				catch {
				}
				if (string.IsNullOrEmpty(val)) {
					val = DefaultStudiesPath;
				}
				return val;
			}
		}
		/// <summary>
		/// String.Equals is ordinal and case-sensitive, so a stored path differing only in case or
		/// in the trailing backslash counts as non-default.
		/// </summary>
		public static bool IsDefaultStudiesPath
		{
			get {
				return StudiesPathFromRegistry.Equals(DefaultStudiesPath);
			}
		}
		/// <summary>
		/// Creates the key if needed and reports failure by returning false instead of throwing.
		/// </summary>
		public static bool SetDefaultStudiesPathToRegistry()
		{
			try {
				string rpath = ProductPathInfo.ProductPathInfo.RegisterPath;
				Registry.SetValue(@"HKEY_CURRENT_USER\" + rpath, "UserDataDirectory", DefaultStudiesPath, RegistryValueKind.String);
				return true;
			}
			catch {
			}
			return false;
		}
		/// <summary>
		/// Used only by the static constructor; creates the configured root with the Everyone rule
		/// when it does not exist yet.
		/// </summary>
		private static DirectoryInfo CommonRoot
		{
			get {
				string rootdir = StudiesPathFromRegistry;
				DirectoryInfo root = new DirectoryInfo(rootdir);
				if (!root.Exists) {
					root.Create(DirSec);
				}
				return root;
			}
		}
		public static string CommonAppDataPath
		{
			get { return CommonData.FullName; }
		}
		public static string CompiledAssembliesDataPath
		{
			get { return CommonDataAssemblies.FullName; }
		}
		public static string ExportCompiledAssembliesDataPath
		{
			get { return CommonDataAssembliesExport.FullName; }
		}
		/// <summary>
		/// Deletes each export subfolder with its contents but leaves files lying directly in the
		/// export folder; the first failure silently ends the loop, leaving the remaining folders.
		/// </summary>
		public static void ClearExportDirectory()
		{
			try {
				foreach (DirectoryInfo subd in CommonDataAssembliesExport.GetDirectories()) {
					subd.Delete(true);
				}
			}
			catch { }
		}
		public static string TechSrcFilesDataPath
		{
			get { return SourceFilesFolder.FullName; }
		}
		public static DirectorySecurity DirSec
		{
			get { return DirSecValue; }
		}
		#endregion
		/// <summary>
		/// The trailing dot lets a type name follow directly: a _type printing as X gives
		/// PowerLanguage.X.
		/// </summary>
		internal static string GetRootNamespace(StudyType _type)
		{
			return PureRootNamespaceName(_type) + ".";
		}
		public static string PureRootNamespaceName(StudyType _type)
		{
			return string.Format(@"PowerLanguage.{0}", _type);
		}
		private static bool ValidateTechNameChar(Char c)
		{
			if (Char.IsLetterOrDigit(c)) {
				return true;
			}
			else if ('_' == c) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts Unicode letters, digits and underscores: My_Study1 passes, My-Study fails at the
		/// hyphen. An empty string passes, and null throws.
		/// </summary>
		public static bool ValidateTechName(string _tech_name)
		{
			foreach (Char c in _tech_name.ToCharArray()) {
				if (!ValidateTechNameChar(c)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// A missing file yields an empty string. Otherwise up to five opens are tried, sleeping
		/// 100 ms after each IOException, so a persistent failure waits about 500 ms before the
		/// last IOException is thrown. Other exception types propagate at once.
		/// </summary>
		public static string ReadFile(string _file_path)
		{
			if (!File.Exists(_file_path)) {
				return string.Empty;
			}
			Exception exc = null;
			for (int i = 0; i < 5; ++i) {
				try {
					// FileShare.Read admits other readers but fails while a writer holds the file,
					// which triggers the retry.
					using (StreamReader reader = new StreamReader(new FileStream(_file_path, FileMode.Open, FileAccess.Read, FileShare.Read))) {
						return reader.ReadToEnd();
					}
				}
				catch (IOException e) {
					exc = e;
				}
				Thread.Sleep(100);
			}
			throw exc;
		}
		/// <summary>
		/// Creates the file, or truncates an existing one to zero length, and closes it at once.
		/// </summary>
		public static void CreateFileForEveryone(string _fname)
		{
			using (CreateFileStreamForEveryone(_fname)) {
			}
		}
		/// <summary>
		/// The rule is applied while the stream is still open; the caller owns the returned stream
		/// and must dispose it.
		/// </summary>
		public static FileStream CreateFileStreamForEveryone(string _fname)
		{
			FileStream stream = File.Create(_fname);
			SetFileAccssRuleForEveryone(_fname);
			return stream;
		}
		public static void SetFileAccssRuleForEveryone(string _fname)
		{
			// we need to set access rule so anySL users have access to
			// any other lX users files
			try {
				// Any failure to apply the rule is swallowed, so the file may keep its default
				// permissions.
				FileSecurity sec = new FileSecurity();
				sec.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
				File.SetAccessControl(_fname, sec);
			}
			catch {
			}
		}
		/// <summary>
		/// Hands the same collection to the 2010 template, then to the 2010 Expr template.
		/// </summary>
		public static void SyncProject(ICollection<PowerLanguage.Common.IStudy> studies)
		{
			SSln2010InfoValue.SyncSlnFiles(studies);
			SSln2010ExprInfoValue.SyncSlnFiles(studies);
		}
	}
}
