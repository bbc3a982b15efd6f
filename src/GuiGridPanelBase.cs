using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Base of the editor panels: shows its nodes, takes the edits back and ends an edit in progress.
	/// </summary>
	public abstract class GuiGridPanelBase : UserControl
	{
		public abstract void SetToControl();
		public abstract void GetFormControl();
		public abstract void EndEdit();
	}
}
