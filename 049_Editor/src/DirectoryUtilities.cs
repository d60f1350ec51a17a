/*
 * Walks, copies and changes permissions on Windows folders. The two recursive listers go
 * depth-first. They log and skip any folder whose contents cannot be read, so they return partial
 * results instead of throwing. CopyDirectory recurses through the same tree and calls
 * SetUserAccess on each newly created folder and on each copied file, which adds allow rules for
 * the current user, Everyone or both. HasFullWriteAccess reads a folder's access list back and
 * reports whether the current user or Everyone is granted write with no matching deny.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Diagnostics;
using System.Security.Principal;

public static class DirectoryUtilities
{
    /// <summary>
    /// Returns every file under path whose name matches searchPattern: the path's own files first,
    /// then each subdirectory's results in the order GetDirectories gives them. A blank or
    /// whitespace pattern lists all files. A missing path yields an empty array, never null.
    /// </summary>
    public static string[] GetFilesRecursive(string path, string searchPattern)
    {
        string[] returnVal = new string[0];
        if (Directory.Exists(path))
        {
            // A failure listing this folder's files is only logged, so returnVal stays empty and
            // the subfolders are still searched.
            try
            {
                returnVal = string.IsNullOrWhiteSpace(searchPattern) ? Directory.GetFiles(path) : Directory.GetFiles(path, searchPattern);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }

            string[] subDirectories = null;
            try
            {
                subDirectories = Directory.GetDirectories(path);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }

            if (null != subDirectories && subDirectories.Length > 0)
            {
                string[] subDirectoryFiles;
                foreach (string subDirectory in subDirectories)
                {
                    subDirectoryFiles = GetFilesRecursive(subDirectory, searchPattern);
                    // Union appends the child's files and drops any path already present, and
                    // ToArray builds a new array for each merge. For example, with pattern *.txt,
                    // folder a holding x.txt and a\b holding y.txt gives a\x.txt, a\b\y.txt.
                    if (null != subDirectoryFiles && subDirectoryFiles.Length > 0)
                        returnVal = System.Linq.Enumerable.ToArray(returnVal.Union(subDirectoryFiles));
                }
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Lists every folder below path in pre-order, adding each child before its own descendants. If
    /// a contains b, which contains c, the result is a\b, a\b\c. The path itself is not included,
    /// and a missing path gives an empty array.
    /// </summary>
    public static string[] GetSubdirectoriesRecursive(string path)
    {
        List<string> returnVal = new List<string>();
        if (Directory.Exists(path))
        {
            string[] subDirectories = null;
            // A folder whose children cannot be read is logged and treated as having none.
            try
            {
                subDirectories = Directory.GetDirectories(path);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }

            if (null != subDirectories && subDirectories.Length > 0)
            {
                string[] subDirectoryFiles;
                foreach (string subDirectory in subDirectories)
                {
                    returnVal.Add(subDirectory);
                    subDirectoryFiles = GetSubdirectoriesRecursive(subDirectory);
                    if (null != subDirectoryFiles && subDirectoryFiles.Length > 0)
                        returnVal.AddRange(subDirectoryFiles);
                }
            }
        }
        return returnVal.ToArray();
    }

    /// <summary>
    /// Copies the files of folderLocation into folderDestination. When recursiveCopy is set, it
    /// also copies each subfolder into a folder of the same name. It returns false on the first
    /// failure and leaves in place whatever was copied before it. With recursiveCopy false,
    /// subfolders are neither copied nor created.
    /// </summary>
    public static bool CopyDirectory(string folderLocation, string folderDestination, bool recursiveCopy)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(folderLocation);

        try
        {
            if (!directoryInfo.Exists)
            {
                Trace.TraceError("Directory not found [" + folderLocation);
                return false;
            }
            DirectoryInfo[] subDirectories = directoryInfo.GetDirectories();
            // Only a folder created here gets the Everyone allow rule (full is true); an existing
            // destination keeps its permissions.
            if (!Directory.Exists(folderDestination))
            {
                Directory.CreateDirectory(folderDestination);
                SetUserAccess(folderDestination, true, false, false);
            }

            FileInfo[] files = directoryInfo.GetFiles();
            string fileDestination;
            foreach (FileInfo file in files)
            {
                fileDestination = Path.Combine(folderDestination, file.Name);
                // Overwrite is false, so an existing file of the same name throws, and the catch
                // turns that into a false result. Each copied file then gets the Everyone allow
                // rule.
                file.CopyTo(fileDestination, false);
                SetUserAccess(fileDestination, true, false, false);
            }

            string destinationSubDir;
            if (recursiveCopy)
            {
                foreach (DirectoryInfo subDirectory in subDirectories)
                {
                    destinationSubDir = Path.Combine(folderDestination, subDirectory.Name);
                    // A false result from a child stops the loop at once, so later sibling folders
                    // are not copied.
                    if (!CopyDirectory(subDirectory.FullName, destinationSubDir, recursiveCopy))
                        return false;
                }
            }
        }
        catch (Exception ex)
        {
            Trace.TraceError(ex.Message);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds allow rules to a file's or folder's access list. full picks who gets them: false means
    /// only the current user, true only Everyone, null both. fullControl chooses FullControl over
    /// Modify. Unless removeDeny is set, any existing rule for an identity suppresses the new rule
    /// for it, whether allow or deny, explicit or inherited. A path that is neither a file nor a
    /// folder is left alone, errors are only logged, and the result is true in every case.
    /// </summary>
    public static bool SetUserAccess(string path, bool? full, bool fullControl, bool removeDeny)
    {
        try
        {
            if (File.Exists(path))
            {
                // get some info about the file
                FileInfo fileInfo = new FileInfo(path);

                // get the access control from the file
                FileSecurity fileSecurity = fileInfo.GetAccessControl();

                // get all access rules that match the file
                AuthorizationRuleCollection acl = fileSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

                bool userAllow = true;
                bool everyOneAllow = true;
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // With removeDeny set the scan is skipped, so both flags stay true and rules are
                // added even when the identities already have entries.
                if (!removeDeny)
                {
                    foreach (FileSystemAccessRule rule in acl)
                    {
                        // The user is checked only when full is false or null. continue skips the
                        // Everyone test for a rule that already matched the user.
                        if (!full.HasValue || !full.Value)
                        {
                            if (rule.IdentityReference == WindowsIdentity.GetCurrent().User)
                            {
                                userAllow = false;
                                continue;
                            }
                        }
                        if (!full.HasValue || full.Value)
                        {
                            if (rule.IdentityReference == everyone)
                            {
                                everyOneAllow = false;
                            }
                        }
                    }
                }

                // When full is true the user is never checked, so userAllow stays true and this
                // block is always entered. The inner tests still add only the Everyone rule, and
                // only if Everyone had no entry. For example, full true and fullControl false on a
                // file with no Everyone entry adds Everyone with Modify.
                if (userAllow || everyOneAllow)
                {
                    if (!full.HasValue || !full.Value)
                    {
                        if (userAllow)
                        {
                            // add a new rule to allow the current user access to file
                            fileSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User,
                                (fullControl ? FileSystemRights.FullControl : FileSystemRights.Modify),
                                InheritanceFlags.None,
                                PropagationFlags.None,
                                AccessControlType.Allow));
                            // With full null, the list is written here with the user rule and
                            // written again below with both rules.
                            fileInfo.SetAccessControl(fileSecurity);
                        }
                    }
                    if (!full.HasValue || full.Value)
                    {
                        if (everyOneAllow)
                        {
                            // add a new rule to allow everyone access to file
                            fileSecurity.AddAccessRule(new FileSystemAccessRule(everyone,
                                (fullControl ? FileSystemRights.FullControl : FileSystemRights.Modify),
                                InheritanceFlags.None,
                                PropagationFlags.None,
                                AccessControlType.Allow));     
                        }
                    }
                    fileInfo.SetAccessControl(fileSecurity);
                }
            }
            else if (Directory.Exists(path))
            {
                // get some info about the directory
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                
                // get the access control from the folder
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
                
                // get all access rules that match the folder
                AuthorizationRuleCollection acl = directorySecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

                bool userAllow = true;
                bool everyOneAllow = true;
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // The current user's SID is read once and reused for the scan, the deny removal
                // and the allow rule.
                SecurityIdentifier user = WindowsIdentity.GetCurrent().User;
                if (!removeDeny)
                {
                    foreach (AuthorizationRule rule in acl)
                    {
                        if (!full.HasValue || !full.Value)
                        {
                            if (rule.IdentityReference == user)
                            {
                                userAllow = false;
                                continue;
                            }
                        }
                        if (!full.HasValue || full.Value)
                        {
                            if (rule.IdentityReference == everyone)
                            {
                                everyOneAllow = false;
                            }
                        }
                    }
                }

                if (userAllow || everyOneAllow)
                {
                    // Removes inheritable FullControl deny rules for Everyone and the user before
                    // allowing them. Any failure here is ignored, so the allow rules are still
                    // applied.
                    try
                    {
                        // remove any existing deny rules
                        directorySecurity.RemoveAccessRule(new FileSystemAccessRule(everyone,
                                FileSystemRights.FullControl,
                                InheritanceFlags.ContainerInherit |
                                InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Deny));        // Deny access
                        directorySecurity.RemoveAccessRule(new FileSystemAccessRule(user,
                                FileSystemRights.FullControl,
                                InheritanceFlags.ContainerInherit |
                                InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Deny));        // Deny access
                    }
                    catch (Exception) { }
                    

                    if (!full.HasValue || !full.Value) 
                    {
                        // Folder rules carry ContainerInherit and ObjectInherit, so they pass to
                        // files and subfolders beneath. Without fullControl the right is Modify
                        // plus DeleteSubdirectoriesAndFiles.
                        if (userAllow)
                        {
                            // add a new rule to allow the current user access to directory
                            directorySecurity.AddAccessRule(new FileSystemAccessRule(user,
                                (fullControl ? FileSystemRights.FullControl : (FileSystemRights.Modify | FileSystemRights.DeleteSubdirectoriesAndFiles)),
                                InheritanceFlags.ContainerInherit |
                                InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Allow));       // Explicit allow
                            directoryInfo.SetAccessControl(directorySecurity);
                        }
                    }
                    if (!full.HasValue || full.Value)
                    {
                        if (everyOneAllow)
                        {
                            // add a new rule to allow everyone access to directory
                            directorySecurity.AddAccessRule(new FileSystemAccessRule(everyone,
                                (fullControl ? FileSystemRights.FullControl : (FileSystemRights.Modify | FileSystemRights.DeleteSubdirectoriesAndFiles)),
                                InheritanceFlags.ContainerInherit |
                                InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Allow));       // Explicit allow
                        }
                    }
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }
        }
        catch (Exception exception)
        {
            Trace.TraceError("Unabled to propagate folder access for [{0}]", exception.Message);
        }
        return true;
    }

    /// <summary>
    /// Reports whether the folder at path grants write to the current user or Everyone. Only rules
    /// naming one of those two identities and granting FullControl, or every Write bit, count. One
    /// such allow sets the result, but a matching deny returns false at once wherever it appears.
    /// Rules for other groups are ignored, and a missing folder or any error gives false.
    /// </summary>
    public static bool HasFullWriteAccess(string path)
    {
        bool hasWrite = false;
        try
        {
            if (!Directory.Exists(path))
                return false;
            AuthorizationRuleCollection acl = Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));
            foreach (FileSystemAccessRule rule in acl)
            {
                // verify the rule is definitely applied to this user or any user
                if (rule.IdentityReference == WindowsIdentity.GetCurrent().User ||
                    rule.IdentityReference == new SecurityIdentifier(WellKnownSidType.WorldSid, null))
                {
                    // verify there is at least write or classic full control permission on the directory
                    if (rule.FileSystemRights == FileSystemRights.FullControl ||
                        ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write))
                    {
                        // For instance, Everyone allowed Modify, which contains all Write bits,
                        // returns true. Everyone allowed Modify plus the user denied Write returns
                        // false.
                        hasWrite |= rule.AccessControlType == AccessControlType.Allow;
                        if (rule.AccessControlType == AccessControlType.Deny)
                            return false;
                    }
                }
            }
        }
        catch (UnauthorizedAccessException exception)
        {
            Trace.TraceError("Directory.IsWritable Unauthorized Access: {0}", exception.Message);
            return false;
        }
        catch (Exception exception)
        {
            Trace.TraceError("Directory.IsWritable Unknown Exception: {0}", exception.Message);
            return false;
        }
        return hasWrite;
    }

}
