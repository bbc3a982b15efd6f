/*
 * Single-choice item backed by a ParameterTable array. It stores only the selected row index and
 * turns that index into display, file or remote text. An index outside the table falls back to
 * DefaultIndex. Input from the file, the GUI or the target is matched against the table's matching
 * column to pick the index.
 */
using System;

namespace Calvelin.Scaner.SS
{
	public class ListItem : ItemClass
	{

		#region Constructor
		public ListItem(ParamDb_Node owner) : base(owner)
		{
			this.ItemType = ItemType.List;
		}
		#endregion

		#region item control property
		/// <summary>
		/// -1 means nothing has been chosen yet; every read falls back to DefaultIndex until a
		/// match sets it.
		/// </summary>
		protected int value = -1;
		protected override int DefaultIndex {
			get { return base.DefaultIndex; }
			// Setting the default also selects it, so a new item starts on its default row.
			set {
				this.value = value;
				base.DefaultIndex = value;
			}
		}
		#endregion

		#region Read/Write/Convert functions
		public override string ToString() {
			int n = this.DefaultIndex;

			// Only the fallback index is not bounds-checked, so the table must have a row at
			// DefaultIndex.
			if (0 <= value && value < table.Length) {
				n = value;
			}
			return table[n].szDisp;
		}

		public override string ToFileString() {
			int n = this.DefaultIndex;

			if (0 <= value && value < table.Length) {
				n = value;
			}
			return table[n].szHpdb;
		}

		/// <summary>
		/// If no row matches, value stays as it was, so unknown file text keeps the previous or
		/// default choice.
		/// </summary>
		public override void FromFile(string sz) {
			for (int i = 0; i < table.Length; i++) {
				if (table[i].szHpdb == sz) {
					value = i;
					return;
				}
			}
		}

		/// <summary>
		/// Owner.Modified is set only when the index really changes, and true is returned on any
		/// match.
		/// </summary>
		public override bool FromGui(string a) {
			for (int i = 0; i < table.Length; i++) {
				if (table[i].szDisp == a) {
					if (value != i) {
						this.owner.Modified = true;
						value = i;
					}
					return true;
				}
			}

			// Numeric text matches a numeric row within 0.00001, so "2.0" picks a row displayed as
			// "2". Non-numeric rows are skipped.
			decimal nInput;
			if (Decimal.TryParse(a, out nInput)) {
				for (int i = 0; i < table.Length; i++) {
					decimal nEntry;
					if (Decimal.TryParse(table[i].szDisp, out nEntry)){
						if (Math.Abs(nInput - nEntry) < 0.00001M){
							if (value != i) {
								this.owner.Modified = true;
								value = i;
							}
							return true;
						}
					}
				}
			}

			return false;
		}

		public override string ToRmtString() {
			int n = this.DefaultIndex;

			if (0 <= value && value < table.Length) {
				n = value;
			}
			return table[n].szRemote;
		}

		public override void FromRmt(string a) {
			for (int i = 0; i < table.Length; i++) {
				if (table[i].szRemote == a) {
					value = i;
					return;
				}
			}
		}

		#endregion

		#region Control properties
		public override int GetWidth() {
			// The width is the longest of the title and the display strings, and at least 5. For
			// "Modulation" the 10-character title wins over "Auto".
			int nLength = TitleName.Length;

			foreach (ParameterTable entry in table) {
				string o = entry.szDisp;
				if (o.Length > nLength) {
					nLength = o.Length;
				}
			}
			if (nLength < 5) {
				nLength = 5;
			}
			return nLength;
		}

		public override bool IsValidated(string data){
			return true;
		}

		public override System.Collections.Generic.List<string> GetGuiChoices() {
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

			foreach (ParameterTable entry in table) {
				list.Add(entry.szDisp);
			}
			return list;
		}
		#endregion

		#region Equatable
		public override int Compare(ItemClass item)
		{
			ListItem other = item as ListItem;
			if (other == null){
				return 1;
			}
			bool xActive = this.IsActive();
			bool yActive = other.IsActive();
			if (!xActive && !yActive){
				return 0;
			}
			if (!xActive){
				return -1;
			}
			if (!yActive){
				return 1;
			}
			// Active items are ordered by raw index, including -1 for unset items, not by text.
			// Inactive items sort first, and a non-ListItem sorts after this item.
			return this.value - other.value;
		}
		#endregion
	}
}
