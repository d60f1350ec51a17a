/*
 * Works out which rights the current Windows user holds on a directory from its access rules, and
 * opens a named event given on the command line. CheckAccess gathers read, write, append and
 * delete-children rights from allow rules that name the user or one of the user's groups.
 * CheckDenied takes a starting value and drops it to NoAccess when a matching deny rule covers any
 * of those rights. GetHandle turns a GUID-shaped first argument into a manual-reset event of that
 * name.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

internal static partial class Launcher
	{
		#region Constants
		/// <summary>
		/// Holds the %ALLUSERSPROFILE% token unexpanded, and file APIs do not expand it, so it
		/// needs Environment.ExpandEnvironmentVariables before it can be used as a path.
		/// </summary>
		internal static readonly string FileName = @"%ALLUSERSPROFILE%\"+ProductPathInfo.ProductPathInfo.ProductName;
		internal static readonly string LogFileName = @"%ALLUSERSPROFILE%\"+ProductPathInfo.ProductPathInfo.ProductName;
		#endregion

		#region Methods
		private static DirectoryAccess CheckAccess(DirectorySecurity desurity)
		{
			System.Security.Principal.WindowsIdentity current =  System.Security.Principal.WindowsIdentity.GetCurrent();
			DirectoryAccess access = 0;
			// Reads both explicit and inherited rules, and ORs the flags of every matching rule
			// into the result.
			foreach (FileSystemAccessRule rule in desurity.GetAccessRules(true, true, typeof(SecurityIdentifier)))
			{
				SecurityIdentifier secId = (SecurityIdentifier)rule.IdentityReference;
				// Account SIDs match only the user's own SID; other SIDs, such as well-known
				// groups, match when the user's token holds them.
				if ((secId.IsAccountSid()&& current.User==secId)||(!secId.IsAccountSid()&&current.Groups.Contains(secId)))
					if (rule.AccessControlType == AccessControlType.Allow)
					{
						if ((rule.FileSystemRights & FileSystemRights.ReadData) == FileSystemRights.ReadData)
							access |= DirectoryAccess.CanRead;
						if ((rule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
							access |= DirectoryAccess.CanWrite;
						if ((rule.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData)
							access |= DirectoryAccess.CanAppend;
						if ((rule.FileSystemRights & FileSystemRights.DeleteSubdirectoriesAndFiles) == FileSystemRights.DeleteSubdirectoriesAndFiles)
							access |= DirectoryAccess.CanDeleteSubFilesAndDirectories;
					}
			}
			return access;
		}
		
		/// <summary>
		/// Deny wins over any start value: with start Full (15), a single deny of WriteData on a
		/// group the user belongs to returns 0.
		/// </summary>
		private static DirectoryAccess CheckDenied(DirectorySecurity desurity, DirectoryAccess start)
		{
			System.Security.Principal.WindowsIdentity current =  System.Security.Principal.WindowsIdentity.GetCurrent();
			DirectoryAccess access = start;
			foreach (FileSystemAccessRule rule in desurity.GetAccessRules(true, true, typeof(SecurityIdentifier)))
			{
				SecurityIdentifier secId = (SecurityIdentifier)rule.IdentityReference;
				if ((secId.IsAccountSid()&& current.User==secId)||(!secId.IsAccountSid()&&current.Groups.Contains(secId)))
					if (rule.AccessControlType == AccessControlType.Deny)
					{
						if ((rule.FileSystemRights & FileSystemRights.ReadData) == FileSystemRights.ReadData)
							access = DirectoryAccess.NoAccess;
						if ((rule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
							access = DirectoryAccess.NoAccess;
						if ((rule.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData)
							access = DirectoryAccess.NoAccess;
						if ((rule.FileSystemRights & FileSystemRights.DeleteSubdirectoriesAndFiles) == FileSystemRights.DeleteSubdirectoriesAndFiles)
							access = DirectoryAccess.NoAccess;
					}
			}
			return access;
		}
		
		/// <summary>
		/// Returns null when there is no argument, when the first one is not a GUID, or when
		/// opening or creating the event throws a SystemException.
		/// </summary>
		static EventWaitHandle GetHandle(string[] arguments)
		{
			if (0 < arguments.Length)
			{
				try
				{
					// Parses only to check the format; a bad or null argument throws here and
					// falls through to null.
					new Guid(arguments[0]);
					return new EventWaitHandle(false, EventResetMode.ManualReset, arguments[0]);
				}
				catch (System.SystemException)
				{
				}
			}
			return null;
		}
		#endregion
	}
