/*
 * Provides the study tree's controls: a node text box that commits an edited label only when the
 * navigator window's CheckNodePath accepts it, and a tree view that exposes mouse-argument
 * creation and limits which nodes can be selected.
 */
using System.Windows.Forms;
using Aga.Controls.Tree;

#region Using directives

using PowerLanguage.Editor.navigator;
using PowerLanguage.Editor.windows;
using Aga.Controls.Tree.NodeControls;

#endregion

internal sealed class NodeNameTextBox : NodeTextBox {
  private TreeViewAdv _tree;
  private readonly IDockablePanel _navigatorWindow;

  public NodeNameTextBox(StudyTreeView tree, NavigatorWindow navigatorWindow) {
    _tree = tree;
    _navigatorWindow = navigatorWindow;
  }

  public NodeNameTextBox(StudyTreeView tree, ResourceHolder searchWindow) {
  }

  protected override void DoApplyChanges(TreeNodeAdv node, Control editor) {
    // On a rejected path a message box is shown and the edit is dropped, because the base apply is
    // skipped.
    if (!_navigatorWindow.CheckNodePath(node, _label)) {
      MessageBox.Show(TechStatistics.TreeNodeNone);
      return;
    }
    base.DoApplyChanges(node, editor);
  }
}

internal sealed class StudyTreeView : TreeViewAdv {

  public StudyTreeView():base() {}

  public TreeNodeAdvMouseEventArgs CreateNodeMouseArgs(MouseEventArgs args) {
    return base.CreateMouseArgs(args);
  }

  public override bool IsSelectionAllowedForNode(TreeNodeAdv node) {
    // A null node counts as selectable; otherwise the tag must be a StudiesNode, or the cast
    // throws, and only technique types can be selected.
    if (node == null)
      return true;

    StudiesNode strategyNode = (StudiesNode)node.Tag;
    return StudiesNode.IsTechique(strategyNode.ModelNodeType);
  }

}
