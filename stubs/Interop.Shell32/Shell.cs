// Stand-in for the Windows shell's COM objects (Shell32.Shell, Folder, FolderItems, FolderItem) as
// 058's ShellFileZip uses them: a zip file opened as a folder, its entries listed with the zip's
// path before theirs (zip\dir\file), and entries copied into a folder on disk. The work is done by
// System.IO.Compression.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Shell32
{
    public class Shell
    {
        /// <summary>A folder on disk, or a zip file seen as a folder.</summary>
        public Folder NameSpace(object vDir)
        {
            string path = Convert.ToString(vDir);
            if (File.Exists(path))
                return new Folder(path, string.Empty);
            if (Directory.Exists(path))
                return new Folder(null, path);
            return null;
        }
    }

    public class Folder
    {
        private readonly string m_zip;   // the zip file, null for a folder on disk
        private readonly string m_path;  // the folder inside the zip ("a/b/") or on disk

        internal Folder(string zip, string path)
        {
            m_zip = zip;
            m_path = path;
        }

        public FolderItems Items()
        {
            var items = new List<FolderItem>();
            if (m_zip == null)
            {
                items.AddRange(Directory.GetDirectories(m_path).Select(d => new FolderItem(null, d, true)));
                items.AddRange(Directory.GetFiles(m_path).Select(f => new FolderItem(null, f, false)));
                return new FolderItems(items);
            }

            using (var archive = ZipFile.OpenRead(m_zip))
            {
                var seen = new HashSet<string>();
                foreach (var entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    if (!name.StartsWith(m_path, StringComparison.Ordinal) || name.Length == m_path.Length)
                        continue;
                    string rest = name.Substring(m_path.Length);
                    int slash = rest.IndexOf('/');
                    string child = slash < 0 ? rest : rest.Substring(0, slash + 1);
                    if (seen.Add(child))
                        items.Add(new FolderItem(m_zip, m_path + child, slash >= 0));
                }
            }
            return new FolderItems(items);
        }

        /// <summary>Copies a zip entry (a file, or a folder with all it holds) into this folder on disk.</summary>
        public void CopyHere(object vItem, object vOptions)
        {
            var item = vItem as FolderItem;
            if (m_zip != null || item == null || item.Zip == null)
                throw new NotSupportedException("Only zip entries can be copied, into a folder on disk");

            using (var archive = ZipFile.OpenRead(item.Zip))
            {
                string root = item.EntryName.Substring(0, item.EntryName.TrimEnd('/').LastIndexOf('/') + 1);
                foreach (var entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    bool inside = item.IsFolder ? name.StartsWith(item.EntryName, StringComparison.Ordinal) : name == item.EntryName;
                    if (!inside || name.EndsWith("/"))
                        continue;
                    string target = Path.Combine(m_path, name.Substring(root.Length).Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }

    public class FolderItems : IEnumerable
    {
        private readonly List<FolderItem> m_items;

        internal FolderItems(List<FolderItem> items)
        {
            m_items = items;
        }

        public int Count { get { return m_items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    public class FolderItem
    {
        internal readonly string Zip;
        internal readonly string EntryName;

        internal FolderItem(string zip, string entryOrPath, bool isFolder)
        {
            Zip = zip;
            EntryName = entryOrPath;
            IsFolder = isFolder;
            if (zip == null)
            {
                Path = entryOrPath;
                Name = System.IO.Path.GetFileName(entryOrPath);
            }
            else
            {
                // As the shell shows it: the zip's path, then the entry with backslashes.
                Path = zip + "\\" + entryOrPath.TrimEnd('/').Replace('/', '\\');
                Name = entryOrPath.TrimEnd('/').Split('/').Last();
            }
        }

        public string Path { get; }
        public string Name { get; }
        public bool IsFolder { get; }

        public Folder GetFolder
        {
            get { return IsFolder ? (Zip == null ? new Folder(null, Path) : new Folder(Zip, EntryName)) : null; }
        }
    }
}
