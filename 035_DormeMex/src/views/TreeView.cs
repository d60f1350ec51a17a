/*
 * Connects the portfolio manager's strategies to a drag-and-drop tree control. TreeView builds a
 * TreeModel of PortfolioNode objects from every strategy, its signals and its symbol grid, and
 * rebuilds the whole model when the change notifier reports one of the listed categories.
 * TreeViewActorHolder maps each node kind to an actor, so selection, copy, paste and right-click
 * menus go to the actor of the node's kind. StrategyPartActor handles everything below a strategy
 * and turns a multi-selection into strategy indexes, signal ids and grid ranges for the data
 * mediator. Actors are registered before the holder is given to the tree and before the first
 * Rebuild, and Dispose undoes the constructor's subscriptions.
 */
namespace DormeMex.views
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Aga.Controls.Tree;
    using DormeMex.commands;
    using DormeMex.Controls;
    using DormeMex.controllers;
    using DormeMex.menus;
    using DormeMex.views.tree;
    using PMAdapterInterface.environment;
    using PMAdapterInterface.portfolio;

    /// <summary>
    /// Shows the portfolio as the strategy tree and keeps it in step: rebuilt when strategies,
    /// signals, symbols or the workspace change; a selection in the tree becomes the environment's
    /// current strategies (and signals or grid cells); copy, paste and the context menus go to the
    /// actor of the node's kind.
    /// </summary>
    public class TreeView : IDisposable
    {
        /// <summary>
        /// The control that shows the model; the constructor also gives it back-references to this
        /// view and to the actor holder.
        /// </summary>
        private readonly TreeViewDragDrop tree;
        private readonly IEnvironment env;
        private readonly IPortfolioManager portfolioManager;
        /// <summary>
        /// Given to the tree once; Rebuild clears and refills its root rather than making a new
        /// model, so the tree keeps the same model object.
        /// </summary>
        private readonly TreeModel model = new TreeModel();
        /// <summary>
        /// Maps node kinds to actors; shared with the tree through Actors and with every actor
        /// through the ActorContext.
        /// </summary>
        private readonly TreeViewActorHolder holder;
        /// <summary>
        /// This one array drives both Subscribe in the constructor and UnSubscribe in Dispose, so a
        /// category added here is also released.
        /// </summary>
        private static readonly ChangesCategory[] rebuildOn =
        {
            ChangesCategory.StrategiesCollectionChange, ChangesCategory.GridContentChange, ChangesCategory.StrategyNameChanged,
            ChangesCategory.SignalsCollectionChange, ChangesCategory.WorkspaceChange
        };

        /// <summary>
        /// The model is attached before any nodes exist, and the three actors are registered before
        /// the holder reaches the tree. Rebuild runs last, after the selection handler and the
        /// change subscriptions are in place.
        /// </summary>
        public TreeView(TreeViewDragDrop _tree, IEnvironment _env, IPortfolioManager _portfolioManager, MainController _ctr)
        {
            tree = _tree;
            env = _env;
            portfolioManager = _portfolioManager;
            tree.Model = model;
            holder = new TreeViewActorHolder(tree);
            ActorContext ctx = new ActorContext(_ctr, holder, env, tree);
            ICommandsCollection cmds = _ctr.Commands;
            // The strategy actor gets two menus, one for a single strategy and one for the
            // strategies set. The two part actors below get one menu each and paste with the same
            // PasteCSV command.
            holder.Set(new StrategyActor(ctx, new StrategyPopupMenu(cmds), new StrategiesPopupMenu(cmds), UICommandID.CopyStrategy, UICommandID.PasteStrategy, UICommandID.DragDropStrategy),
                PortfolioNode.ModelType.Strategy);
            // One StrategyPartActor instance serves both the signal list and its signals, so they
            // share a menu and commands.
            holder.Set(new StrategyPartActor(ctx, new SignalPopupMenu(cmds), UICommandID.CopyCSVSignals, UICommandID.PasteCSV, UICommandID.DragDropSignal),
                PortfolioNode.ModelType.SignalList, PortfolioNode.ModelType.Signal);
            holder.Set(new StrategyPartActor(ctx, new SymbolPopupMenu(cmds), UICommandID.CopyCSVInstruments, UICommandID.PasteCSV, UICommandID.DragDropTradeableSymbol),
                PortfolioNode.ModelType.SymbolList, PortfolioNode.ModelType.TrSymbol, PortfolioNode.ModelType.InfSymbol);
            tree._TreeView = this;
            tree.Actors = holder;
            tree.SelectionChanged += OnTreeSelectionChanged;
            // Every category calls the same handler, so any of them rebuilds the whole tree, not
            // just the part that changed.
            foreach (ChangesCategory c in rebuildOn)
                env.ChangesNotifier.Subscribe(c, OnPortfolioChanged);
            Rebuild();
        }

        public TreeViewDragDrop Tree { get { return tree; } }

        private void OnPortfolioChanged(object data)
        {
            // Notifications may come from another thread. WinForms controls must be changed on
            // their UI thread, so BeginInvoke queues Rebuild there without waiting.
            if (tree.InvokeRequired)
                tree.BeginInvoke((Action)Rebuild);
            else
                Rebuild();
        }

        /// <summary>Builds the nodes from the portfolio: each strategy with its signals and its symbols.</summary>
        public void Rebuild()
        {
            // Clearing first means nodes of a removed strategy or an old workspace never remain.
            // All node objects are made anew, so a node reference kept from before a rebuild is no
            // longer in the tree.
            model.Root.Nodes.Clear();
            // Strategies are added in order, so a strategy node's Index equals its index in
            // portfolioManager.Strategies. StrategyPartActor relies on this to recover the
            // strategy from a node.
            for (int s = 0; s < portfolioManager.Strategies.Count; s++)
            {
                IPortfolioStrategy strategy = portfolioManager.Strategies[s];
                PortfolioNodeStrategy sn = new PortfolioNodeStrategy(strategy);
                // The list nodes are plain PortfolioNode objects with localized captions; only
                // their ModelType tells actors apart.
                PortfolioNode signals = new PortfolioNode(PortfolioNode.ModelType.SignalList, Strings.ResourceStr.SignalsNodeName);
                // Signal nodes keep the list's order, so a signal node's Index is its index in
                // strategy.Signals.
                for (int i = 0; i < strategy.Signals.Count; i++)
                    signals.Nodes.Add(new PortfolioNodeSignal(strategy.Signals[i]));
                PortfolioNode symbols = new PortfolioNode(PortfolioNode.ModelType.SymbolList, Strings.ResourceStr.InstrumentsNodeName);
                ISymbolsGrid grid = strategy.Grid;
                // Column 0 of a row holds the tradeable symbol, and a row with an empty column 0
                // is skipped entirely. Non-empty cells in columns 1 and up become informational
                // children. Example: a 3x3 grid with (0,0), (2,0) and (2,1) filled gives tradeable
                // nodes Row 0 and Row 2, and the second has one child at Row 2, Column 1.
                for (int r = 0; r < grid.RowCount; r++)
                {
                    if (grid.Symbols[r, 0].Empty)
                        continue;
                    // The grid row is stored on the node because skipped rows make the node's
                    // Index differ from its row.
                    PortfolioNodeTradeableSymbol tr = new PortfolioNodeTradeableSymbol(grid.Symbols[r, 0], r);
                    for (int c = 1; c < grid.ColumnCount; c++)
                        if (!grid.Symbols[r, c].Empty)
                            tr.Nodes.Add(new PortfolioNodeInfoSymbol(grid.Symbols[r, c], r, c));
                    symbols.Nodes.Add(tr);
                }
                // Under each strategy the signal list comes first and the symbol list second.
                sn.Nodes.Add(signals);
                sn.Nodes.Add(symbols);
                model.Root.Nodes.Add(sn);
            }
        }

        /// <summary>
        /// Null when nothing is selected or the node's kind has no registered actor; the users of
        /// this property check for null.
        /// </summary>
        private TreeViewActorBase SelectedActor
        {
            // The TreeNodeAdv's Tag holds the model Node.
            get { return tree.SelectedNode == null ? null : holder.ActorFor((Node)tree.SelectedNode.Tag); }
        }

        private void OnTreeSelectionChanged(object sender, EventArgs e)
        {
            // The actor is chosen from the single SelectedNode; StrategyPartActor.Select then
            // reads all of SelectedNodes.
            TreeViewActorBase actor = SelectedActor;
            if (actor != null)
                actor.Select();
        }

        public void NodeCopy()
        {
            // Copy and paste go to the selected node's actor, which uses the command ids it was
            // registered with; with no selection nothing happens.
            TreeViewActorBase actor = SelectedActor;
            if (actor != null)
                actor.TryCopy();
        }

        public void NodePaste()
        {
            TreeViewActorBase actor = SelectedActor;
            if (actor != null)
                actor.TryPaste();
        }

        /// <summary>A right click opens the context menu of the clicked node's kind.</summary>
        public void OnNodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            // Only a right click on a node opens a menu; other buttons and clicks on empty space
            // are ignored.
            if (e.Button != MouseButtons.Right || e.Node == null)
                return;
            // The clicked node, not the selected one, chooses the actor, and the menu opens at the
            // click location.
            holder.ActorFor((Node)e.Node.Tag).ShowMenu(tree, e.Location, e.Node);
        }

        public void Dispose()
        {
            // Removes the subscriptions so the notifier no longer holds this view; the tree
            // control itself is not disposed here.
            foreach (ChangesCategory c in rebuildOn)
                env.ChangesNotifier.UnSubscribe(c, OnPortfolioChanged);
            tree.SelectionChanged -= OnTreeSelectionChanged;
        }
    }
}

namespace DormeMex.views.tree
{
    using System.Collections.Generic;
    using System.Linq;
    using Aga.Controls.Tree;
    using DormeMex.commands;
    using DormeMex.menus;
    using PMAdapterInterface;
    using PMAdapterInterface.environment;

    /// <summary>
    /// The actor of the nodes below a strategy (its signal list and signals, its symbol list and symbols): a
    /// selection of them selects their strategies and, in the environment, the signals or the grid rows and
    /// cells they stand for, which the engine's commands then act on. Like EmptyActor, it is no drop target
    /// and follows the environment's current strategy.
    /// </summary>
    public class StrategyPartActor : EmptyActor
    {
        /// <summary>
        /// Adds no state of its own; the menu and the copy, paste and drag command ids go straight
        /// to EmptyActor.
        /// </summary>
        public StrategyPartActor(ActorContext _ctx, TreePopupMenuBase _popupMenu, UICommandID _copyCommandId, UICommandID _pasteCommandId, UICommandID _dragCommandId)
            : base(_ctx, _popupMenu, _copyCommandId, _pasteCommandId, _dragCommandId)
        {
        }

        /// <summary>The index of the strategy the node belongs to: that of its top node.</summary>
        private static int StrategyOf(Node _node)
        {
            // Climbs until the parent is the model root, the node whose Parent is null, so the
            // loop stops at the strategy node. Example: for root > strategy 2 > signal list >
            // signal, it climbs twice and returns 2.
            while (_node.Parent != null && _node.Parent.Parent != null)
                _node = _node.Parent;
            return _node.Index;
        }

        public override ICurrentContext GetContextForNode(Node _node)
        {
            // The context names one strategy by index, taken from the node's top ancestor; the
            // node's own position plays no part.
            return new PortfolioCommon.CurrentStrategyContext(StrategyOf(_node));
        }

        public override ICurrentContext GetSelectionAsCurrentContext()
        {
            // Uses SelectedNode, the single focused node, even when several nodes are selected.
            return GetContextForNode((Node)tree.SelectedNode.Tag);
        }

        public override void Select()
        {
            // Tells the data mediator, in order, the strategies, signal list, signals and grid
            // ranges. Distinct drops repeated strategy indexes, but the signal list is taken from
            // the first strategy only.
            List<PortfolioNode> nodes = tree.SelectedNodes.Select(n => (PortfolioNode)n.Tag).ToList();
            int[] strategies = nodes.Select(StrategyOf).Distinct().ToArray();
            env.DataMediator.SelectStrategyWithSymbols(strategies);
            env.DataMediator.SelectSignalList(strategies[0]);
            // Only signal nodes give ids, as (strategy index, position in the signal list); list
            // and symbol nodes add none, so this selection can be empty.
            env.DataMediator.SelectSignals(nodes.OfType<PortfolioNodeSignal>().Select(n => new SignalIdOwned(StrategyOf(n), n.Index)).ToList());
            List<GridRangeOwned> symbols = new List<GridRangeOwned>();
            // A tradeable symbol selects its whole row, from column 0 to GridRC.End; an
            // informational symbol selects only its own cell. Example: Row 3 gives (3,0)-(3,End),
            // and Row 3, Column 2 gives (3,2)-(3,2). List nodes add no range.
            foreach (PortfolioNode n in nodes)
            {
                PortfolioNodeTradeableSymbol tr = n as PortfolioNodeTradeableSymbol;
                PortfolioNodeInfoSymbol inf = n as PortfolioNodeInfoSymbol;
                if (tr != null)
                    symbols.Add(new GridRangeOwned(StrategyOf(n), new GridRange(new GridRC(tr.Row, 0), new GridRC(tr.Row, GridRC.End))));
                else if (inf != null)
                    symbols.Add(new GridRangeOwned(StrategyOf(n), new GridRange(new GridRC(inf.Row, inf.Column), new GridRC(inf.Row, inf.Column))));
            }
            env.DataMediator.SelectSymbols(symbols);
        }
    }

    /// <summary>
    /// The tree's actors, one for each kind of node. Nodes of one level can be selected together.
    /// </summary>
    public class TreeViewActorHolder
    {
        private readonly TreeViewAdv tree;
        private readonly List<TreeViewActorBase> actors = new List<TreeViewActorBase>();
        /// <summary>
        /// One actor per node kind; one actor may serve several kinds.
        /// </summary>
        private readonly Dictionary<PortfolioNode.ModelType, TreeViewActorBase> byType = new Dictionary<PortfolioNode.ModelType, TreeViewActorBase>();

        public TreeViewActorHolder(TreeViewAdv _tree)
        {
            tree = _tree;
        }

        public void Add(TreeViewActorBase _actor)
        {
            actors.Add(_actor);
        }

        /// <summary>
        /// A later Set for the same kind replaces the earlier actor instead of throwing.
        /// </summary>
        public void Set(TreeViewActorBase _actor, params PortfolioNode.ModelType[] _types)
        {
            foreach (PortfolioNode.ModelType t in _types)
                byType[t] = _actor;
        }

        public TreeViewActorBase ActorFor(Node _node)
        {
            // Returns null for a node that is not a PortfolioNode, such as the model root, or
            // whose kind has no actor.
            PortfolioNode pn = _node as PortfolioNode;
            TreeViewActorBase a;
            return pn != null && byType.TryGetValue(pn.ModelNodeType, out a) ? a : null;
        }

        public ICurrentContext GetContextForNode(PortfolioNode _node)
        {
            return ActorFor(_node).GetContextForNode(_node);
        }

        public bool CanSelect(TreeNodeAdv _node)
        {
            TreeViewActorBase a = ActorFor((Node)_node.Tag);
            // A node can be selected if its actor allows it alone, or if every already-selected
            // node is on the same tree level. With nothing selected, All is true, so any node that
            // has an actor can be selected.
            return a != null && (a.CanSelect((Node)_node.Tag) || tree.SelectedNodes.All(n => n.Level == _node.Level));
        }
    }
}
