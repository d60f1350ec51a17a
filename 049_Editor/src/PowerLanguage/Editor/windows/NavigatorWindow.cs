/*
 * Shows the user's studies as a tree of folders and study nodes that the user can rearrange, and
 * keeps that tree in step with the study server. Model nodes are StudiesNode objects held in a
 * TreeModel wrapped by a SortedTreeModel, and each view node's Tag points back to its model node,
 * which nearly every handler casts. At construction the layout is rebuilt from a saved list of
 * NodePersist records, or else built as default folders from the server's study list. Server
 * change events then add, remove or re-icon study nodes. The user moves nodes by drag-and-drop or
 * by cut and paste through a shared cut buffer, creates, renames and deletes folders, and opens or
 * closes studies through the host form. SerializeGUI and DeserializeGUI store the tree as a flat
 * pre-order record list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

using ProductPathInfo;
using PowerLanguage.Editor.navigator;
using PowerLanguage.Editor.persist;

using PL = PowerLanguage.Common;
using System.Diagnostics;

namespace PowerLanguage.Editor.windows
{
	/// <summary>
	/// The right-click handlers store the clicked model node in
	/// contextMenuStripNavigatorFolder.Tag, and the folder menu actions read it from there.
	/// </summary>
	internal class NavigatorWindow : ResourceHolder, IDockablePanel
	{

		#region F'n'V

		private IContainer components;
		private StudyTreeView tree;
		private NodeNameTextBox nodeTextBox1;
		private NodeIcon nodeIcon1;
		private ContextMenuStrip contextMenuStripNavigatorFolder;
		private ToolStripMenuItem toolStripAddNewFolder;
		private ToolStripMenuItem toolStripMenuItemRename;
		private ContextMenuStrip contextMenuStripNavigatorTechnique;
		private ToolStripMenuItem toolStripMenuItemOpen;
		private ToolStripMenuItem toolStripMenuItemDelete;
		private ToolStripMenuItem toolStripMenuItemDeleteFolder;
		/// <summary>
		/// Presents siblings in NodeTextComparer order; new nodes are added to the inner
		/// TreeModel's Root, not to this wrapper.
		/// </summary>
		private readonly SortedTreeModel model;
		private readonly PowerLanguage.Server.ServerProxy manager;
		private readonly HostContext uIEnvironment;
		private ToolStripMenuItem toolStripMenuItemCut;
		private ToolStripMenuItem toolStripMenuItemCutFolder;
		private ToolStripMenuItem toolStripMenuItemPaste;
		/// <summary>
		/// View nodes marked by a Cut command; Paste reparents their Tag model nodes. It is cleared
		/// before each new cut, after a paste and after any node removal, so it never mixes two
		/// cuts or holds a removed node.
		/// </summary>
		private System.Collections.Generic.List<TreeNodeAdv> m_cutted_buffer = new List<TreeNodeAdv>();
		/// <summary>
		/// These names serve both as folder labels and as the lookup keys used to find the default
		/// folders again, since folders are matched by Text.
		/// </summary>
		private static readonly string studies_node_name = TechStatistics.studies_node_name;
		private static readonly string functions_node_name = TechStatistics.functions_node_name;
		private static readonly string indicators_node_name = TechStatistics.indicators_node_name;
		private static readonly string strrategies_node_name = TechStatistics.strrategies_node_name;

		/// <summary>
		/// Icons are fetched lazily by GetBitmapForStudy and then reused.
		/// </summary>
		private Bitmap m_built_in;
		private Bitmap m_compiled;
		private Bitmap m_uncompiled;
		#endregion

		#region ctor
		/// <summary>
		/// Builds only the controls; model, manager and uIEnvironment stay null, so handlers that
		/// use them cannot run on such an instance.
		/// </summary>
		public NavigatorWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must run before the tree gets its model and events, because it
		/// creates tree and nodeTextBox1; FillFolders comes last so nodes go into an attached
		/// model.
		/// </summary>
		public NavigatorWindow(MainForm _mainForm, PowerLanguage.Server.ServerProxy _man)
			: base(_mainForm)
		{
			m_cutted_buffer = new List<TreeNodeAdv>();
			manager = _man;
			uIEnvironment = _mainForm;
			InitializeComponent();
			model = new SortedTreeModel(new TreeModel()) { Comparer = new NodeTextComparer() };
			tree.Model = model;
			tree.ItemDrag += tree_ItemDrag;
			tree.DragOver += tree_DragOver;
			tree.DragDrop += tree_DragDrop;
			// Study changes on the server reach _EChanged, which keeps the tree in step.
			manager.EChanged += new PL.TStudyChanged(_EChanged);
			// Lets the navigator follow the study that is active in the editor.
			_mainForm.GetStudyHost().DocumentSelectionChanged().Register(FocusEventType.ACTIVE_STUDY, OnFocusChangeEvent);
			nodeTextBox1.IsEditEnabledValueNeeded += nodeTextBox1_IsEditEnabledValueNeeded;
			FillFolders(_mainForm);
		}
		#endregion        

		#region Gui

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tree = new StudyTreeView();
			this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeTextBox1 = new NodeNameTextBox(this.tree, this);
			this.contextMenuStripNavigatorFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripNavigatorTechnique = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCutFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripNavigatorFolder.SuspendLayout();
			this.contextMenuStripNavigatorTechnique.SuspendLayout();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.AllowDrop = true;
			this.tree.BackColor = System.Drawing.SystemColors.Window;
			this.tree.DefaultToolTipProvider = null;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.DragDropMarkColor = System.Drawing.Color.Black;
			this.tree.LineColor = System.Drawing.SystemColors.ControlDark;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Model = null;
			this.tree.Name = "tree";
			this.tree.NodeControls.Add(this.nodeIcon1);
			this.tree.NodeControls.Add(this.nodeTextBox1);
			this.tree.SelectedNode = null;
			this.tree.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.Multi;
			this.tree.Size = new System.Drawing.Size(292, 273);
			this.tree.TabIndex = 0;
			this.tree.Text = "treeViewAdv1";
			this.tree.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tree_NodeMouseDoubleClick);
			this.tree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewAdv1_MouseUp);
			this.tree.KeyDown += tree_KeyDown;
			this.tree.AutoRowHeight = true;
			// 
			// nodeIcon1
			// 
			this.nodeIcon1.DataPropertyName = "Icon";
			this.nodeIcon1.LeftMargin = 1;
			this.nodeIcon1.ParentColumn = null;
			// 
			// nodeTextBox1
			// 
			this.nodeTextBox1.DataPropertyName = "Text";
			this.nodeTextBox1.IncrementalSearchEnabled = true;
			this.nodeTextBox1.LeftMargin = 3;
			this.nodeTextBox1.ParentColumn = null;
			// 
			// contextMenuStripNavigatorFolder
			// 
			this.contextMenuStripNavigatorFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAddNewFolder,
            this.toolStripMenuItemRename,
			this.toolStripMenuItemCutFolder,
			this.toolStripMenuItemPaste,
            this.toolStripMenuItemDeleteFolder});
			this.contextMenuStripNavigatorFolder.Name = "contextMenuStripNavigatorFolder";
			this.contextMenuStripNavigatorFolder.Size = new System.Drawing.Size(162, 114);
			// 
			// toolStripAddNewFolder
			// 
			this.toolStripAddNewFolder.Name = "toolStripAddNewFolder";
			this.toolStripAddNewFolder.Size = new System.Drawing.Size(161, 22);
			this.toolStripAddNewFolder.Text = "Create Folder";
			this.toolStripAddNewFolder.Click += new System.EventHandler(this.toolStripAddNewFolder_Click);
			// 
			// toolStripMenuItemRename
			// 
			this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
			this.toolStripMenuItemRename.Size = new System.Drawing.Size(161, 22);
			this.toolStripMenuItemRename.Text = "Rename";
			this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripMenuItemRename_Click);
			// 
			// toolStripMenuItemDeleteFolder
			// 
			this.toolStripMenuItemDeleteFolder.Name = "toolStripMenuItemDeleteFolder";
			this.toolStripMenuItemDeleteFolder.Size = new System.Drawing.Size(161, 22);
			this.toolStripMenuItemDeleteFolder.Text = "Delete";
			this.toolStripMenuItemDeleteFolder.Click += new System.EventHandler(this.toolStripMenuItemDeleteFolder_Click);
			// 
			// contextMenuStripNavigatorTechnique
			// 
			this.contextMenuStripNavigatorTechnique.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
			this.toolStripMenuItemCut,
            this.toolStripMenuItemDelete});
			this.contextMenuStripNavigatorTechnique.Name = "contextMenuStrip1";
			this.contextMenuStripNavigatorTechnique.Size = new System.Drawing.Size(117, 70);
			// 
			// toolStripMenuItemOpen
			// 
			this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
			this.toolStripMenuItemOpen.Size = new System.Drawing.Size(116, 22);
			this.toolStripMenuItemOpen.Text = "Edit";
			this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(116, 22);
			this.toolStripMenuItemDelete.Text = "Delete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// toolStripMenuItemCut
			// 
			this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
			this.toolStripMenuItemCut.Size = new System.Drawing.Size(116, 22);
			this.toolStripMenuItemCut.Text = "Cut";
			this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
			// 
			// toolStripMenuItemCutFolder
			// 
			this.toolStripMenuItemCutFolder.Name = "toolStripMenuItemCutFolder";
			this.toolStripMenuItemCutFolder.Size = new System.Drawing.Size(116, 22);
			this.toolStripMenuItemCutFolder.Text = "Cut";
			this.toolStripMenuItemCutFolder.Click += new System.EventHandler(this.toolStripMenuItemCutFolder_Click);
			// 
			// toolStripMenuItemPaste
			// 
			this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
			this.toolStripMenuItemPaste.Size = new System.Drawing.Size(116, 22);
			this.toolStripMenuItemPaste.Text = "Paste";
			this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
			// 
			// NavigatorWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.tree);
			this.Name = "NavigatorWindow";
			this.TabText = PowerLanguage.Editor.Properties.Resources.PowerEditor_Navigator_Name;
			this.Text = PowerLanguage.Editor.Properties.Resources.PowerEditor_Navigator_Name;

			this.VisibleChanged += new System.EventHandler(this.NavigatorWindow_VisibleChanged);
			this.contextMenuStripNavigatorFolder.ResumeLayout(false);
			this.contextMenuStripNavigatorTechnique.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Selects and scrolls to the node of the active study. When it is already selected nothing
		/// happens, which avoids jumping the scroll position on repeated focus events. Exceptions
		/// are shown in a message box rather than passed back to the event source.
		/// </summary>
		protected void OnFocusChangeEvent(object data)
		{
			try
			{
				ActiveStudy doc = uIEnvironment.GetStudyWorkspace().GetActiveStudy();
				if (doc != null)
				{
					TreeNodeAdv adv = FindNodeByText(doc.GetStudy());
					if (adv != null)
					{
						if (tree.SelectedNode != adv)
						{
							tree.SelectedNode = adv;
							tree.ScrollTo(adv);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProductPathInfo.ProductPathInfo.MessageBox(ex.ToString());
			}
		}

		#region Event Handlers

		/// <summary>
		/// Handles one change type per call. Deleted removes each study's node and clears the cut
		/// buffer, which may hold it. Created files each study under the default folders.
		/// PropertiesChanged swaps the icon, so that compiled or built-in state shows, and then
		/// repaints.
		/// </summary>
		private void _EChanged(PL.IStudy[] _techs, PL.EStudyChangeAttributes _type)
		{
			if (_type == PL.EStudyChangeAttributes.Deleted)
			{
				foreach (var ch in _techs)
				{
					TreeNodeAdv adv = FindNodeByText(ch);
					if (adv != null)
					{
						StudiesNode node = NodeModelData(adv);
						node.Parent.Nodes.Remove(node);
						clear_cut_buffer();
					}
				}
				return;
			}
			if (_type == PL.EStudyChangeAttributes.Created)
			{
				foreach (var ch in _techs)
				{
					InsertTechniqueInDefaultFolder(ch);
				}
				return;
			}
			if (_type == PL.EStudyChangeAttributes.PropertiesChanged)
			{
				foreach (var ch in _techs)
				{
					TreeNodeAdv adv = FindNodeByText(ch);
					if (adv != null)
					{
						NodeModelData(adv).Icon = GetBitmapForStudy(ch);
					}
				}
				Refresh();
			}
		}


		/// <summary>
		/// Insertions go to the inner TreeModel root; the sorted wrapper only reorders what it
		/// exposes.
		/// </summary>
		private Node GetModelRoot()
		{
			return ((TreeModel)model.InnerModel).Root;
		}

		/// <summary>
		/// Places a study under the studies folder and its type subfolder, creating either one if
		/// no child of that name exists. Any type other than Function or Indicator goes to the
		/// strategies folder. The study node is added only when the study appears nowhere in the
		/// tree, so a study the user moved to another folder stays there.
		/// </summary>
		private void InsertTechniqueInDefaultFolder(PL.IStudy _tech)
		{
			StudiesNode foldernode = new StudiesNode(studies_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);

			Node root = InsertNodeIfNotExists(GetModelRoot(), foldernode);

			StudiesNode specific;
			if (_tech.Type == PL.StudyType.Function)
			{
				specific = new StudiesNode(functions_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);
			}
			else if (_tech.Type == PL.StudyType.Indicator)
			{
				specific = new StudiesNode(indicators_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);
			}
			else
			{
				specific = new StudiesNode(strrategies_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);
			}
			root = InsertNodeIfNotExists(root, specific);

			var newtechnode = new StudiesNode(_tech.Name, GetBitmapForStudy(_tech), StudiesNode.TechniqueType2ModelType(_tech.Type));
			InsertNodeIfNotExistsEx(root, newtechnode, _tech);
		}

		protected StudiesNode NodeModelData(TreeNodeAdv _adv)
		{
			return (StudiesNode)_adv.Tag;
		}

		/// <summary>
		/// Matches by Text among direct children only. If a match exists, the match is returned and
		/// _new is discarded, so a user folder with the same name is reused as the default folder.
		/// </summary>
		private Node InsertNodeIfNotExists(Node _parent, StudiesNode _new)
		{
			foreach (Node node in _parent.Nodes)
			{
				if (node.Text == _new.Text)
				{
					return node;
				}
			}
			_parent.Nodes.Add(_new);
			return _new;
		}

		/// <summary>
		/// Unlike InsertNodeIfNotExists, this checks the whole tree for the study, not just
		/// _parent.
		/// </summary>
		private void InsertNodeIfNotExistsEx(Node _parent, StudiesNode _new, PL.IStudy _tech)
		{
			TreeNodeAdv ret = FindNodeByText(_tech);
			if (ret == null)
			{
				_parent.Nodes.Add(_new);
			}
		}


		public TreeNodeAdv FindNodeByText(PL.IStudy _tech)
		{
			return FindNodeByText(tree.Root, _tech);
		}

		/// <summary>
		/// Depth-first, pre-order search that returns the first match. Only study nodes with equal
		/// name and study type match, so a folder named like a study, or a function and an
		/// indicator sharing a name, are kept apart.
		/// </summary>
		private TreeNodeAdv FindNodeByText(TreeNodeAdv root, PL.IStudy _tech)
		{
			foreach (TreeNodeAdv adv in root.Children)
			{
				if (((StudiesNode)adv.Tag).Text == _tech.Name && StudiesNode.IsTechique(((StudiesNode)adv.Tag).ModelNodeType) && ((StudiesNode)adv.Tag).Ttype == _tech.Type)
				{
					return adv;
				}
				TreeNodeAdv adv2 = FindNodeByText(adv, _tech);
				if (adv2 != null)
				{
					return adv2;
				}
			}
			return null;
		}

		/// <summary>
		/// Any failure while restoring, including the exception LoadExpandStates throws after it
		/// has built nodes, falls back to FillDefaultFolders. That call reuses folders it finds by
		/// name and adds only studies not already found in the tree.
		/// </summary>
		private void FillFolders(MainForm _mainForm)
		{
			try
			{
				if (_mainForm.GetGuiData().navigator_nodes != null)
				{
					DeserializeGUI(_mainForm.GetGuiData().navigator_nodes);
				}
				else
				{
					FillDefaultFolders();
				}
			}
			catch (Exception)
			{
				FillDefaultFolders();
			}
		}
		#endregion

		#region Tree

		public StudyTreeView Tree
		{
			get { return tree; }
		}

		#endregion

		/// <summary>
		/// Reacts only to a right-click on a node that is already selected. The folder menu's Tag
		/// receives the clicked node even when the study menu is shown.
		/// </summary>
		private void treeViewAdv1_MouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseClick(e);

			TreeNodeAdvMouseEventArgs ntodeadv = tree.CreateNodeMouseArgs(e);

			if (ntodeadv.Node != null && ntodeadv.Node.IsSelected)
			{
				if (ntodeadv.Button == MouseButtons.Right)
				{
					contextMenuStripNavigatorFolder.Tag = ntodeadv.Node.Tag;
					bool is_tech_context = StudiesNode.IsTechique(((StudiesNode)ntodeadv.Node.Tag).ModelNodeType);
					if (is_tech_context)
					{
						contextMenuStripNavigatorTechnique.Show(tree, new Point(e.X, e.Y));
					}
					else
					{
						if (ntodeadv.Node.Children.Count != 0)
						{
							// A folder with children cannot be deleted from the menu, so a folder
							// delete never drops studies or subfolders.
							toolStripMenuItemDeleteFolder.Enabled = false;
						}
						else
						{
							toolStripMenuItemDeleteFolder.Enabled = true;
						}
						contextMenuStripNavigatorFolder.Show(tree, new Point(e.X, e.Y));
					}
					check_cut_paste_operations_available(is_tech_context);
				}
			}
		}

		/// <summary>
		/// Folder Cut needs exactly one selected folder that is not top-level. Paste is offered
		/// only on folders with a non-empty buffer. A single cut folder also may not go into itself
		/// or its own subtree, nor beside a child with the same name. For example, after cutting A,
		/// right-clicking A/B gives CheckNodeParent(B, A), which walks B then A and returns false.
		/// </summary>
		private void check_cut_paste_operations_available(bool isTechContext)
		{
			//Folder menu
			toolStripMenuItemCutFolder.Enabled = !isTechContext && Tree.SelectedNodes.Count == 1 && Tree.SelectedNode.Parent != Tree.Root;

			toolStripMenuItemPaste.Enabled = !isTechContext && m_cutted_buffer.Count > 0;
			if (toolStripMenuItemPaste.Enabled && m_cutted_buffer.Count == 1 && !StudiesNode.IsTechique(((StudiesNode)m_cutted_buffer[0].Tag).ModelNodeType))
			{
				toolStripMenuItemPaste.Enabled = CheckNodeParent(this.tree.SelectedNode, this.m_cutted_buffer[0]);

				var children = Tree.SelectedNode.Children;
				if (children.Any(_1 => ((StudiesNode)_1.Tag).Text == ((StudiesNode)m_cutted_buffer[0].Tag).Text))
				{
					toolStripMenuItemPaste.Enabled = false;
				}
			}


			//Technique menu
			if (isTechContext)
			{
				// Study Cut is refused when a multi-selection includes any folder.
				toolStripMenuItemCut.Enabled = !(Tree.SelectedNodes.Count > 1 && Tree.SelectedNodes.ToList<TreeNodeAdv>().Exists(_1 => !StudiesNode.IsTechique(((StudiesNode)_1.Tag).ModelNodeType)));
			}


		}

		private void clear_cut_buffer()
		{
			m_cutted_buffer.Clear();
		}

		#region Drag&Drop

		/// <summary>
		/// Inside moves each dragged model node under the target and expands it. Before or After
		/// first detaches every dragged node, then finds the anchor's index and inserts the nodes
		/// one after another in drag order. Detaching first keeps the index right when a dragged
		/// node sat before the anchor. For example, with [A,B,C] and A dropped After B, the anchor
		/// is C: detaching A gives [B,C], C's index is 1, and inserting there gives [B,A,C]. An
		/// After drop on the last sibling has a null anchor, so IndexOf gives -1 and the nodes are
		/// appended.
		/// </summary>
		private void tree_DragDrop(object sender, DragEventArgs e)
		{
			tree.BeginUpdate();
			try
			{
				TreeNodeAdv[] dragNodes = (TreeNodeAdv[])e.Data.GetData(typeof(TreeNodeAdv[]));
				var target_node = (tree.DropPosition.Node.Tag as Node);
				if (tree.DropPosition.Position == NodePosition.Inside)
				{
					foreach (var node in dragNodes)
						(node.Tag as Node).Parent = target_node;
					tree.DropPosition.Node.IsExpanded = true;
				}
				else
				{
					Node parent = target_node.Parent;
					Node nextNode = target_node;
					if (tree.DropPosition.Position == NodePosition.After)
						nextNode = target_node.NextNode;
					foreach (TreeNodeAdv item in dragNodes)
						(item.Tag as Node).Parent = null;
					int index = -1;
					index = parent.Nodes.IndexOf(nextNode);
					foreach (TreeNodeAdv item in dragNodes)
					{
						Node node = item.Tag as Node;
						if (index == -1)
							parent.Nodes.Add(node);
						else
						{
							parent.Nodes.Insert(index, node);
							index++;
						}
					}
				}
			}
			finally
			{
				tree.EndUpdate();
			}
		}

		/// <summary>
		/// The prospective parent is the drop node for Inside and its parent otherwise. The drop is
		/// refused when a dragged node is that parent or one of its ancestors, which would create a
		/// cycle. It is also refused when a dragged folder's name already exists there; a null Tag
		/// means the invisible root. A drop inside a study node is refused as well. Without
		/// tree-node data or a drop node, Effect is left unchanged.
		/// </summary>
		private void tree_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TreeNodeAdv[])))
			{
				if (tree.DropPosition.Node != null)
				{
					TreeNodeAdv[] nodes = e.Data.GetData(typeof(TreeNodeAdv[])) as TreeNodeAdv[];
					TreeNodeAdv parentNode = tree.DropPosition.Node;
					if (tree.DropPosition.Position != NodePosition.Inside)
						parentNode = parentNode.Parent;

					for (int i = 0; i < nodes.Length; ++i)
					{
						TreeNodeAdv node = nodes[i];
						if (!CheckNodeParent(parentNode, node))
						{
							e.Effect = DragDropEffects.None;
							return;
						}
						TreeNodeAdv selected_adv;
						if (tree.DropPosition.Position == NodePosition.Inside)
							selected_adv = tree.DropPosition.Node;
						else
							selected_adv = tree.DropPosition.Node.Parent;

						if (((StudiesNode)node.Tag).ModelNodeType == StudiesNode.ModelType.Folder && (selected_adv.Tag == null || ((StudiesNode)selected_adv.Tag).ModelNodeType == StudiesNode.ModelType.Folder))
						{
							var children = selected_adv.Children;
							if (children.Any<TreeNodeAdv>(_1 => ((StudiesNode)_1.Tag).Text == ((StudiesNode)node.Tag).Text))
							{
								e.Effect = DragDropEffects.None;
								return;
							}
						}
					}


					if (((StudiesNode)tree.DropPosition.Node.Tag).ModelNodeType == StudiesNode.ModelType.Folder
						|| tree.DropPosition.Position != NodePosition.Inside)
					{
						e.Effect = e.AllowedEffect;
						return;
					}
					else
					{
						e.Effect = DragDropEffects.None;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Walks from parent up to the root. It returns false when node is parent or any ancestor
		/// of it, and true otherwise.
		/// </summary>
		private bool CheckNodeParent(TreeNodeAdv parent, TreeNodeAdv node)
		{
			while (parent != null)
			{
				if (node == parent)
					return false;
				parent = parent.Parent;
			}
			return true;
		}

		/// <summary>
		/// Starts a move of all selected nodes; the drag data is the TreeNodeAdv[] read by DragOver
		/// and DragDrop.
		/// </summary>
		private void tree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			tree.DoDragDropSelectedNodes(DragDropEffects.Move);
		}


		#endregion

		/// <summary>
		/// Creates the studies folder and all three type subfolders, even when empty, then files
		/// every server study. Running it again adds no duplicate folders or studies.
		/// </summary>
		public void FillDefaultFolders()
		{
			tree.BeginUpdate();
			try
			{
				StudiesNode foldernode = new StudiesNode(studies_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);

				Node root = InsertNodeIfNotExists(GetModelRoot(), foldernode);

				StudiesNode funcfold = new StudiesNode(functions_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);
				StudiesNode indifold = new StudiesNode(indicators_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);
				StudiesNode stratfold = new StudiesNode(strrategies_node_name, ImageResources.folder, StudiesNode.ModelType.Folder);

				InsertNodeIfNotExists(root, funcfold);
				InsertNodeIfNotExists(root, indifold);
				InsertNodeIfNotExists(root, stratfold);

				PL.IStudy[] techs = manager.Studies;
				foreach (PL.IStudy tech in techs)
				{
					InsertTechniqueInDefaultFolder(tech);
				}
			}
			finally
			{
				tree.EndUpdate();
			}
		}

		private void toolStripAddNewFolder_Click(object sender, EventArgs e)
		{
			StudiesNode sn = (StudiesNode)contextMenuStripNavigatorFolder.Tag;
			if (sn != null)
			{
				tree.BeginUpdate();
				try
				{
					StudiesNode newnode = new StudiesNode(GenerateUniqueName(sn, 1), ImageResources.folder, StudiesNode.ModelType.Folder);
					sn.Nodes.Add(newnode);
				}
				finally
				{
					tree.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Appends a counter to TechStatistics.NewFolder and recurses until no direct child has
		/// that text. For example, if children with suffixes 1 and 2 exist and start is 1, the
		/// result carries suffix 3.
		/// </summary>
		private static string GenerateUniqueName(StudiesNode _parent, int start)
		{
			string name = (TechStatistics.NewFolder);
			string _new = name + start;
			if (_parent.Nodes.Cast<StudiesNode>().Any(_1 => _1.Text == _new))
			{
				return GenerateUniqueName(_parent, start + 1);
			}
			return _new;
		}


		/// <summary>
		/// Writes a pre-order list: each node's record comes before its descendants'. Is_last_shild
		/// marks the last child of every parent, and Has_childs tells the loader when to descend.
		/// For example, root children [F(a,b), G] give F, a, b(last), G(last).
		/// </summary>
		private void SaveNodeTreeExpandState(TreeNodeAdv _node, ref List<NodePersist> states)
		{
			var childs = _node.Children;
			foreach (TreeNodeAdv adv in childs)
			{
				StudiesNode node = ((StudiesNode)adv.Tag);

				states.Add(new NodePersist(node.Text, node.ModelNodeType, adv.IsExpanded, adv.Children.Count != 0));
				if (adv == childs[childs.Count - 1])
					states[states.Count - 1].Is_last_shild = true;

				SaveNodeTreeExpandState(adv, ref states);
			}
		}

		/// <summary>
		/// The final record is flagged so that the loader can detect a truncated list; an empty
		/// tree yields an empty list, which the loader rejects.
		/// </summary>
		public List<NodePersist> SaveExpandStates()
		{
			List<NodePersist> states = new List<NodePersist>();
			SaveNodeTreeExpandState(tree.Root, ref states);
			if (states.Count != 0)
				states[states.Count - 1].Data_consistency_sign = true;
			return states;
		}

		/// <summary>
		/// Compares the number of study records with the server's study count. On a mismatch the
		/// tree is still built, and the exception comes only afterwards, so the caller keeps the
		/// loaded nodes.
		/// </summary>
		public void LoadExpandStates(List<NodePersist> _states)
		{
			bool corrupted = false;
			int eval_count = 0;
			_states.ForEach(_1 => { if (StudiesNode.IsTechique(_1.FolderType)) eval_count++; });
			if (eval_count != manager.Studies.Length)
				corrupted = true;

			int statecursor = 0;
			tree.BeginUpdate();
			try
			{
				LoadNodeTreeExpandState(_states, GetModelRoot(), ref statecursor);
			}
			finally
			{
				tree.EndUpdate();
			}

			if (corrupted || _states.Count == 0 || !_states[_states.Count - 1].Data_consistency_sign)
				throw new IncompatibleVersionException((Editor.Properties.Resources.NavigatorSerializationError));
		}

		/// <summary>
		/// Reads consecutive records from cursor as siblings of _parent, stopping after one flagged
		/// Is_last_shild. A folder with Has_childs recurses and advances the shared cursor past its
		/// subtree. Tracing F, a, b(last), G(last): F is added, the recursion takes a and b, then G
		/// ends the outer run. A study record the server cannot resolve aborts the load.
		/// </summary>
		public void LoadNodeTreeExpandState(List<NodePersist> _states, Node _parent, ref int cursor)
		{
			int oldcursor;
			do
			{
				PL.IStudy nodestudy = null;
				if (StudiesNode.IsTechique(_states[cursor].FolderType))
				{
					PL.StudyID query = new PL.StudyID(_states[cursor].Name, StudiesNode.ModelType2TechniqueType(_states[cursor].FolderType));
					if (!manager.TryGet(query, out nodestudy))
						throw new IncompatibleVersionException((Editor.Properties.Resources.NavigatorSerializationError));
				}

				Node node = new StudiesNode(_states[cursor].Name, GetBitmapForNode(_states[cursor].FolderType, nodestudy), _states[cursor].FolderType);
				_parent.Nodes.Add(node);

				if (_states[cursor].Is_expanded)
				{
					TreeNodeAdv adv = (TreeNodeAdv)tree.FindNodeByTag(node);
					adv.Expand();
				}

				oldcursor = cursor; cursor++;

				if (_states[oldcursor].FolderType == StudiesNode.ModelType.Folder && _states[oldcursor].Has_childs)
				{
					LoadNodeTreeExpandState(_states, node, ref cursor); //Рекурсия!
				}
			}
			while (!_states[oldcursor].Is_last_shild);
		}

		private Bitmap GetBitmapForNode(StudiesNode.ModelType Type, PL.IStudy _tech)
		{
			if (Type == StudiesNode.ModelType.Folder)
				return ImageResources.folder;
			else
				return GetBitmapForStudy(_tech);
		}

		/// <summary>
		/// Built-in status takes precedence over compiled state.
		/// </summary>
		private Bitmap GetBitmapForStudy(PL.IStudy _tech)
		{
			if (_tech.BuiltIn)
				return (m_built_in ?? (m_built_in = ImageResources.study_built_in));
			else
			{
				if (_tech.Compiled)
					return (m_compiled ?? (m_compiled = ImageResources.study_compiled));
				else
					return (m_uncompiled ?? (m_uncompiled = ImageResources.study_uncompiled));
			}
		}

		/// <summary>
		/// Expects a BinaryFormatter stream of List&lt;NodePersist&gt; as written by SerializeGUI;
		/// errors propagate to the caller, and FillFolders catches them.
		/// </summary>
		internal void DeserializeGUI(byte[] _b)
		{
			if (_b == null)
				return;

			IFormatter f = new BinaryFormatter();
			MemoryStream s = new MemoryStream(_b);
			List<NodePersist> states = (List<NodePersist>)f.Deserialize(s);
			LoadExpandStates(states);
		}

		internal byte[] SerializeGUI()
		{
			List<NodePersist> states = SaveExpandStates();

			IFormatter f = new BinaryFormatter();
			MemoryStream s = new MemoryStream();
			f.Serialize(s, states);
			return s.GetBuffer();
		}

		/// <summary>
		/// Blocks in-place editing for study nodes and for nodes without a model; folders keep the
		/// default value.
		/// </summary>
		private void nodeTextBox1_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			StudiesNode studynode = (StudiesNode)e.Node.Tag;
			if (studynode == null || StudiesNode.IsTechique(studynode.ModelNodeType))
				e.Value = false;
		}

		/// <summary>
		/// Rejects an empty name, a name longer than 256 characters, or a sibling's name; keeping
		/// the node's own current name is allowed.
		/// </summary>
		public bool CheckNodePath(TreeNodeAdv node, string _new_label)
		{
			if (String.IsNullOrEmpty(_new_label) || _new_label.Length > 256)
				return false;

			StudiesNode current = (StudiesNode)node.Tag;
			foreach (StudiesNode psn in current.Parent.Nodes)
			{
				if (psn != current && psn.Text == _new_label)
					return false;
			}

			return true;
		}

		private void toolStripMenuItemRename_Click(object sender, EventArgs e)
		{
			StudiesNode sn = (StudiesNode)contextMenuStripNavigatorFolder.Tag;
			if (sn != null)
			{
				nodeTextBox1.BeginEdit();
			}
		}

		/// <summary>
		/// Only reachable for empty folders, because of the check in the mouse-up handler; the cut
		/// buffer is cleared because it may reference the removed node.
		/// </summary>
		private void toolStripMenuItemDeleteFolder_Click(object sender, EventArgs e)
		{
			StudiesNode sn = (StudiesNode)contextMenuStripNavigatorFolder.Tag;
			if (sn != null)
			{
				sn.Parent.Nodes.Remove(sn);
				clear_cut_buffer();
			}
		}

		private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
		{
			foreach (TreeNodeAdv node in tree.SelectedNodes)
			{
				OpenTechnique(node);
			}
		}

		/// <summary>
		/// Ignores folders and studies the server no longer knows.
		/// </summary>
		private void OpenTechnique(TreeNodeAdv _node)
		{
			StudiesNode sn = ((StudiesNode)_node.Tag);
			PL.IStudy ps;
			if (StudiesNode.IsTechique(sn.ModelNodeType) && manager.TryGet(new PL.StudyID(sn.Text, sn.Ttype), out ps))
			{
				uIEnvironment.ShowStudyWindow(ps);
			}
		}

		private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
			DeleteSelectedTechs();
		}

		private void tree_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			OpenTechnique(tree.SelectedNodes[0]);
		}

		private void NavigatorWindow_VisibleChanged(object sender, EventArgs e)
		{
			uIEnvironment.SyncDockMenus();
		}

		private void tree_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Delete == e.KeyCode)
			{
				DeleteSelectedTechs();
			}
		}

		private void toolStripMenuItemCut_Click(object sender, EventArgs e)
		{
			clear_cut_buffer();
			m_cutted_buffer.AddRange(Tree.SelectedNodes);
		}

		private void toolStripMenuItemCutFolder_Click(object sender, EventArgs e)
		{
			clear_cut_buffer();
			m_cutted_buffer.Add(Tree.SelectedNode);
		}

		/// <summary>
		/// Both branches move each buffered node's model object under the selected folder; the view
		/// follows the model.
		/// </summary>
		private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
		{
			Trace.Assert(m_cutted_buffer.Count > 0);

			if (m_cutted_buffer.Count == 1 && !StudiesNode.IsTechique(((StudiesNode)m_cutted_buffer[0].Tag).ModelNodeType))
			{
				Node node_to_insert = m_cutted_buffer[0].Tag as Node;
				Node target = Tree.SelectedNode.Tag as Node;
				target.Nodes.Add(node_to_insert);
				node_to_insert.Parent = target;
			}
			else
			{
				Node target = Tree.SelectedNode.Tag as Node;
				foreach (TreeNodeAdv adv in m_cutted_buffer)
				{
					Node couted_node_data = adv.Tag as Node;
					target.Nodes.Add(couted_node_data);
					couted_node_data.Parent = target;
				}
			}
			clear_cut_buffer();
		}

		/// <summary>
		/// Nodes whose Ttype throws UnknownStudyTypeException are skipped. This method removes no
		/// tree nodes itself; _EChanged removes them when a Deleted change arrives.
		/// </summary>
		private void DeleteSelectedTechs()
		{
			List<PL.IStudy> techstodel = new List<PL.IStudy>();
			foreach (TreeNodeAdv node in tree.SelectedNodes)
			{
				StudiesNode sn = ((StudiesNode)node.Tag);
				PL.IStudy ps;
				PL.StudyType ttype;
				try
				{
					ttype = sn.Ttype;
				}
				catch (UnknownStudyTypeException)
				{
					continue;
				}
				if (manager.TryGet(new PL.StudyID(sn.Text, ttype), out ps))
				{
					techstodel.Add(ps);
				}
			}
			uIEnvironment.CloseStudies(techstodel);
		}

		/// <summary>
		/// Uses culture-sensitive string.CompareTo on Text; both arguments must be Node.
		/// </summary>
		private sealed class NodeTextComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Node)x).Text.CompareTo(((Node)y).Text);
			}
		}
	}
}
