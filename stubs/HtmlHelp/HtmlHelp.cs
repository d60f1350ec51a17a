// Stand-in for the HtmlHelp library: the help system, its file list and table of contents, and the
// TocTree control that shows it. Decoding the compiled help (CHM) format is not rebuilt: an opened
// file is listed with an empty table of contents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HtmlHelp.ChmDecoding;

namespace HtmlHelp
{
    public class TOCItem
    {
        public TOCItem(string name, string local, string chmFile)
        {
            Name = name; Local = local ?? string.Empty; ChmFile = chmFile;
            Children = new ArrayList();
        }
        public string Name { get; private set; }
        public string Local { get; private set; }
        public string ChmFile { get; private set; }
        public ArrayList Children { get; private set; }
        public string Url { get { return HtmlHelpSystem.UrlPrefix + ChmFile + "::/" + Local; } }
    }

    public class InfoTypeCategoryFilter { }

    public class HtmlHelpSystem
    {
        public static string UrlPrefix = string.Empty;

        public HtmlHelpSystem()
        {
            FileList = new List<CHMFile>();
            TableOfContents = new TableOfContents();
        }

        public List<CHMFile> FileList { get; private set; }
        public TableOfContents TableOfContents { get; private set; }
        /// <summary>
        /// This is always false in this stub, because OpenFile adds nothing to TableOfContents,
        /// whereas the library reads the table of contents out of the opened CHM file.
        /// </summary>
        public bool HasTableOfContents { get { return TableOfContents.TOC.Count > 0; } }

        public void OpenFile(string chmFile)
        {
            if (!File.Exists(chmFile)) throw new FileNotFoundException(chmFile);
            FileList.Clear();
            FileList.Add(new CHMFile(chmFile));
        }
    }
}

namespace HtmlHelp.ChmDecoding
{
    public class CHMFile
    {
        public CHMFile(string fileName) { ChmFilePath = fileName; }
        public string ChmFilePath { get; private set; }
    }

    public class TableOfContents
    {
        public ArrayList TOC { get; } = new ArrayList();
    }
}

namespace HtmlHelp.UIComponents
{
    public class TocEventArgs : EventArgs
    {
        public TocEventArgs(TOCItem item) { Item = item; }
        public TOCItem Item { get; private set; }
    }

    public delegate void TocSelectedEventHandler(object sender, TocEventArgs e);

    public class TocTree : UserControl
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public TocTree()
        {
            Controls.Add(_tree);
            _tree.AfterSelect += (s, e) => TocSelected?.Invoke(this, new TocEventArgs((TOCItem)e.Node.Tag));
        }

        public event TocSelectedEventHandler TocSelected;

        public void ClearContents() { _tree.Nodes.Clear(); }

        /// <summary>
        /// The filter is ignored here; the library's control uses it to leave out entries of
        /// filtered information types.
        /// </summary>
        public void BuildTOC(TableOfContents toc, InfoTypeCategoryFilter filter)
        {
            _tree.BeginUpdate();
            ClearContents();
            Add(_tree.Nodes, toc.TOC);
            _tree.EndUpdate();
        }

        public void Synchronize(string url)
        {
            TreeNode node = Find(_tree.Nodes, url);
            if (node != null) _tree.SelectedNode = node;
        }

        private static void Add(TreeNodeCollection nodes, ArrayList items)
        {
            foreach (TOCItem item in items)
            {
                TreeNode node = nodes.Add(item.Name);
                node.Tag = item;
                Add(node.Nodes, item.Children);
            }
        }

        private static TreeNode Find(TreeNodeCollection nodes, string url)
        {
            foreach (TreeNode node in nodes)
            {
                if (((TOCItem)node.Tag).Url == url) return node;
                TreeNode found = Find(node.Nodes, url);
                if (found != null) return found;
            }
            return null;
        }
    }
}
