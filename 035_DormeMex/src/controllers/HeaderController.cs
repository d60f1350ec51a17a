 /*
  * SourceGrid controller for header cells that, on mouse down, asks the grid view to select the
  * strategy shown under the clicked header.
  */
 using PMAdapterInterface.environment; 
using SourceGrid; 
using DormeMex.commands; 
using DormeMex.Controls; 
using SourceGrid.Cells.Controllers; 
using DormeMex.views; 
using System.Windows.Forms;
using PortfolioCommon;
namespace DormeMex.controllers
{
    class HeaderController : ControllerBase
    {   
        public HeaderController(IEnvironment _environment, ICommandsCollection _commands, GridView _gridView)
        {
            gridView = _gridView;
            environment = _environment;
        }        
        public override void OnMouseUp(CellContext sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
        }
        private readonly IEnvironment environment;
        private readonly GridView gridView;
        public override void OnMouseDown(CellContext sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // While a column width is being resized, the press does not change the selection.
            if(Resizable.ResizeWidth.IsWidthResizing)
            {
                return;
            }
            // Passes the row just below the cell range start; for example, a header starting at
            // row 0 selects by row 1.
            gridView.SelectStrategyByFirstRow(sender.CellRange.Start.Row + 1);            
        }
    }
}
