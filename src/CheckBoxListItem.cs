namespace Calvelin.Scaner.SS
{
	#region CheckBoxListItem
	/// <summary>
	/// A list of checkboxes sent as one field, one digit per checkbox in order ("0100000000").
	/// </summary>
	public class CheckBoxListItem : ItemClass
	{
		public CheckBoxItem[] bands;

		public CheckBoxListItem(ParamDb_Node owner) : base(owner){
		}

		public override string ToString() {
			return Digits();
		}
		public override string ToFileString() {
			return Digits();
		}
		public override void FromFile(string sz) {
			SetDigits(sz);
		}
		public override bool FromGui(string a) {
			if (!IsValidated(a)) {
				return false;
			}
			if (a != Digits()) {
				this.owner.Modified = true;
				SetDigits(a);
			}
			return true;
		}
		public override string ToRmtString() {
			return Digits();
		}
		public override void FromRmt(string a) {
			SetDigits(a);
		}

		protected string Digits() {
			string digits = "";
			foreach (CheckBoxItem band in bands) {
				digits += band.ToRmtString();
			}
			return digits;
		}
		/// <summary>
		/// Each checkbox takes the digit at its position; a short text leaves the rest unchanged.
		/// </summary>
		protected void SetDigits(string a) {
			for (int i = 0; i < bands.Length && i < a.Length; i++) {
				bands[i].FromRmt(a.Substring(i, 1));
			}
		}
		public override bool IsValidated(string data) {
			return data != null && data.Length == bands.Length && data.Trim('0', '1').Length == 0;
		}
	}
	#endregion

	#region CcBandsItem
	/// <summary>
	/// The close call bands. On the scanner the field has five digits, the fourth a reserved 0.
	/// </summary>
	public class CcBandsItem : CheckBoxListItem
	{
		public CcBandsItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Close Call Bands";
			bands = new CheckBoxItem[] {
				new CheckBoxItem(owner, "25-54MHz", true),
				new CheckBoxItem(owner, "108-137MHz", true),
				new CheckBoxItem(owner, "137-174MHz", true),
				new CheckBoxItem(owner, "400-512MHz", true)
			};
		}
		public override string ToRmtString() {
			return Digits().Insert(3, "0");
		}
		public override void FromRmt(string a) {
			if (a.Length > 3) {
				a = a.Remove(3, 1);
			}
			SetDigits(a);
		}
	}
	#endregion
}
