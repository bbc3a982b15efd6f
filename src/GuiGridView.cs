using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Shows a parent's children in a DataGridView: a row per child, a column per GuiItems entry.
	/// </summary>
	public class GuiGridView<TParent, TChildren>
		where TParent : ParamDb_Node, new()
		where TChildren : ParamDb_Node, new()
	{
		DataGridView grid;
		TParent parent;
		List<TChildren> items;

		#region Constructor
		/// <summary>
		/// The columns come from a new child's GuiItems. There is no row editor, so editor is
		/// not used.
		/// </summary>
		public GuiGridView(DataGridView grid, Control editor, TParent parent, List<TChildren> items, bool bReadOnly)
		{
			this.grid = grid;
			this.parent = parent;
			this.items = items;

			TChildren child = new TChildren();
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.ReadOnly = bReadOnly;
			grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			grid.RowHeadersWidth = child.RowHeadersWidth;
			foreach (ItemClass item in child.GuiItems)
			{
				DataGridViewColumn column;
				if (item.ItemType == ItemType.Checked)
				{
					column = new DataGridViewCheckBoxColumn();
					column.CellTemplate = new OnOffCell();
				}
				else if (item.GetGuiChoices() != null)
				{
					DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
					combo.Items.AddRange(item.GetGuiChoices().ToArray());
					column = combo;
				}
				else
				{
					DataGridViewTextBoxColumn text = new DataGridViewTextBoxColumn();
					text.MaxInputLength = item.MaxLength;
					column = text;
				}
				column.HeaderText = item.Title;
				// Sorting would part the rows from their nodes.
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
				grid.Columns.Add(column);
			}
		}
		#endregion

		#region Show / take back
		public void SetToControl()
		{
			grid.Rows.Clear();
			for (int row = 0; row < items.Count; row++)
			{
				grid.Rows.Add();
				ItemClass[] gui = items[row].GuiItems;
				for (int col = 0; col < gui.Length; col++)
					ShowCell(col, row, gui[col]);
				grid.Rows[row].HeaderCell.Value = items[row].RowHeader(row);
			}
		}
		/// <summary>
		/// Takes every changed cell back into its item, and shows the item's value again. A cell
		/// that its item refuses gets a message.
		/// </summary>
		public void GetFormControl()
		{
			for (int row = 0; row < items.Count && row < grid.Rows.Count; row++)
			{
				ItemClass[] gui = items[row].GuiItems;
				for (int col = 0; col < gui.Length; col++)
				{
					string text = GuiText(gui[col], grid[col, row].Value);
					bool bTaken = text == gui[col].ToGuiString() || gui[col].FromGui(text);
					ShowCell(col, row, gui[col]);
					if (!bTaken)
						SentinelMessage.Show(gui[col] is FrequencyItem ? SntlMsgId.InvalidFrequency : SntlMsgId.FailureOperation, text);
				}
			}
		}
		#endregion

		#region Edit
		public void SelectAll()
		{
			grid.SelectAll();
		}
		public void Delete(int row)
		{
			grid.Rows.RemoveAt(row);
			items.RemoveAt(row);
		}
		/// <summary>
		/// Pastes tab-separated rows from the current cell down. Rows past the last one become new
		/// children; a value that an item refuses, or that falls past the last column, throws.
		/// </summary>
		public void Paste(string text)
		{
			GetFormControl();
			if (grid.CurrentCell == null)
				throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.ErrorNonSelectedCell));
			int row0 = grid.CurrentCell.RowIndex;
			int col0 = grid.CurrentCell.ColumnIndex;
			string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			try
			{
				for (int r = 0; r < lines.Length; r++)
				{
					if (row0 + r >= items.Count)
					{
						TChildren child = new TChildren();
						child.Parent = parent;
						items.Add(child);
					}
					ItemClass[] gui = items[row0 + r].GuiItems;
					string[] fields = lines[r].Split('\t');
					for (int c = 0; c < fields.Length; c++)
					{
						if (col0 + c >= gui.Length || !gui[col0 + c].FromGui(GuiText(gui[col0 + c], fields[c])))
							throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.ErrorPasteFormat));
					}
				}
			}
			finally
			{
				SetToControl();
			}
		}
		/// <summary>
		/// Puts the selected rows back to a new child's values after the user agrees. The rows
		/// keep their id and header.
		/// </summary>
		public void Clear()
		{
			GetFormControl();
			List<int> rows = new List<int>();
			foreach (DataGridViewCell cell in grid.SelectedCells)
			{
				if (rows.IndexOf(cell.RowIndex) < 0)
					rows.Add(cell.RowIndex);
			}
			if (rows.Count == 0)
				throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.ErrorNonSelectedCell));
			if (SentinelMessage.ShowClearConfirmDialog(items[rows[0]], rows.Count) != DialogResult.Yes)
				return;

			foreach (int row in rows)
			{
				ItemClass[] blank = new TChildren().GuiItems;
				ItemClass[] gui = items[row].GuiItems;
				for (int i = 0; i < gui.Length; i++)
					gui[i].FromGui(blank[i].ToGuiString());
			}
			SetToControl();
		}
		#endregion

		#region Support functions
		/// <summary>
		/// Shows an item in its cell: a checkbox cell takes the item's bool, any other its text.
		/// </summary>
		private void ShowCell(int col, int row, ItemClass item)
		{
			if (item.ItemType == ItemType.Checked)
				grid[col, row].Value = ((CheckBoxItem)item).Value;
			else
				grid[col, row].Value = item.ToGuiString();
		}
		/// <summary>
		/// The text an item takes for a cell's value: a checkbox's true or false becomes On or Off.
		/// </summary>
		private static string GuiText(ItemClass item, object value)
		{
			bool bChecked;
			string text = (value == null) ? "" : value.ToString();
			if (item.ItemType == ItemType.Checked && bool.TryParse(text, out bChecked))
				return OnOffList.GetParameterTable()[bChecked ? 1 : 0].szDisp;
			return text;
		}
		#endregion
	}

	/// <summary>
	/// A checkbox cell that copies to the clipboard as On or Off, the text its item takes back.
	/// </summary>
	internal class OnOffCell : DataGridViewCheckBoxCell
	{
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if ((context & DataGridViewDataErrorContexts.ClipboardContent) != 0)
				return OnOffList.GetParameterTable()[true.Equals(value) ? 1 : 0].szDisp;
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}
	}
}
