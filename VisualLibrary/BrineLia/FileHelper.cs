/*
 * File-system helpers that work independently of each other: GrantAccess adds an
 * allow-full-control rule for the Everyone group to a directory or file, walking its entries when
 * asked; DirWriteAccessEnable tests writability by actually creating a throw-away file; Combine
 * joins paths while dropping nulls; and the two Get*Recurcive methods list files or directories
 * through every subfolder. GrantAccess and DirWriteAccessEnable turn errors into false, and
 * GrantAccess rethrows only when isThrowException is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BrineLia
{
    public static class FileHelper
    {
        /// <summary>
        /// Gives every user full control over a directory or file (and, when recursive, over what it holds).
        /// Returns false when the rights could not be set; an error is thrown only when asked.
        /// </summary>
        public static bool GrantAccess(string path, bool isRecurcive = false, bool isThrowException = false, bool isTraceError = true)
        {
            try
            {
                // The group is named by its well-known SID rather than by its account name, which
                // differs between Windows languages.
                var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                if (Directory.Exists(path))
                {
                    var info = new DirectoryInfo(path);
                    var security = info.GetAccessControl();
                    // The inherit flags pass the rule on to files and subdirectories that inherit
                    // from this directory, including ones created later; PropagationFlags.None
                    // keeps the rule on the directory itself as well.
                    security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                        InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None,
                        AccessControlType.Allow));
                    info.SetAccessControl(security);
                    // Recursion also gives each existing entry an explicit rule of its own, which
                    // reaches entries that do not inherit. A child's failure is traced or thrown
                    // according to the flags, but its false result is ignored and this call still
                    // returns true.
                    if (isRecurcive)
                    {
                        foreach (var entry in Directory.GetFileSystemEntries(path))
                            GrantAccess(entry, true, isThrowException, isTraceError);
                    }
                    return true;
                }
                if (File.Exists(path))
                {
                    var info = new FileInfo(path);
                    var security = info.GetAccessControl();
                    security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                    info.SetAccessControl(security);
                    return true;
                }
                // A path that exists as neither a directory nor a file gives false, with no trace
                // message.
                return false;
            }
            catch (Exception ex)
            {
                if (isTraceError) System.Diagnostics.Trace.TraceWarning("GrantAccess({0}): {1}", path, ex.Message);
                if (isThrowException) throw;
                return false;
            }
        }

        /// <summary>True when a file can be written in the directory.</summary>
        public static bool DirWriteAccessEnable(string dirPath)
        {
            try
            {
                if (!Directory.Exists(dirPath)) return false;
                var probe = Path.Combine(dirPath, Path.GetRandomFileName());
                // DeleteOnClose removes the probe file when the using block closes its handle, and
                // the random name keeps it from clashing with an existing file. Any error while
                // creating it counts as no write access.
                using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string Combine(params string[] paths)
        {
            // Path.Combine throws on a null element, so nulls are dropped first: ("C:\\a", null,
            // "b") gives "C:\\a\\b".
            return Path.Combine(paths.Where(p => p != null).ToArray());
        }

        public static string[] GetFilesRecurcive(string path, string searchPattern = null)
        {
            // A missing directory gives an empty array rather than an exception, and a null or
            // empty pattern matches everything.
            if (!Directory.Exists(path)) return new string[0];
            return Directory.GetFiles(path, string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern, SearchOption.AllDirectories);
        }

        public static string[] GetDirectoryesRecurcive(string path, string searchPattern = null)
        {
            if (!Directory.Exists(path)) return new string[0];
            return Directory.GetDirectories(path, string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern, SearchOption.AllDirectories);
        }
    }
}
