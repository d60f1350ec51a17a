namespace DormeMex.viewmodels.grid
{
    using DormeMex.commands;

    /// <summary>The grid control of the symbol-list window.</summary>
    public class GridPortfolio : SourceGrid.Grid
    {
        /// <summary>The UI commands the grid's menus run; set once the commands exist.</summary>
        public ICommandsCollection Commands { get; set; }
    }
}
