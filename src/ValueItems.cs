namespace Calvelin.Scaner.SS
{
	#region NumericalItem
	/// <summary>
	/// Provides integer type item, written as decimal text to the file, the screen and the scanner
	/// </summary>
	public class NumericalItem : ItemClass
	{
		public int Value;
		public int MinValue;
		public int MaxValue;

		public NumericalItem(ParamDb_Node owner) : base(owner){
		}

		public override string ToString() {
			return Value.ToString();
		}
		public override string ToFileString() {
			return Value.ToString();
		}
		/// <summary>
		/// A text that is not a number leaves the value unchanged.
		/// </summary>
		public override void FromFile(string sz) {
			int n;
			if (int.TryParse(sz, out n)) {
				Value = n;
			}
		}
		public override bool FromGui(string a) {
			if (!IsValidated(a)) {
				return false;
			}
			int n = int.Parse(a);
			if (Value != n) {
				this.owner.Modified = true;
				Value = n;
			}
			return true;
		}
		public override string ToRmtString() {
			return Value.ToString();
		}
		public override void FromRmt(string a) {
			FromFile(a);
		}
		public override bool IsValidated(string data) {
			int n;
			return int.TryParse(data, out n) && MinValue <= n && n <= MaxValue;
		}
		public override int GetWidth() {
			return MaxValue.ToString().Length;
		}
	}
	#endregion

	#region VolumeItem, SquelchItem
	public class VolumeItem : NumericalItem
	{
		public VolumeItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Volume";
			MinValue = 0;
			MaxValue = 15;
		}
	}
	public class SquelchItem : NumericalItem
	{
		public SquelchItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Squelch";
			MinValue = 0;
			MaxValue = 15;
		}
	}
	#endregion

	#region AlphaTagItem
	/// <summary>
	/// Provides name type item: at most 16 characters that SntlLib.IsAlphaTagChar accepts
	/// </summary>
	public class AlphaTagItem : ItemClass
	{
		private string value = "";

		public AlphaTagItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Name";
			this.editorMaxLength = 16;
		}

		public override string ToString() {
			return value;
		}
		public override string ToFileString() {
			return value;
		}
		public override void FromFile(string sz) {
			value = sz;
		}
		public override bool FromGui(string a) {
			if (!IsValidated(a)) {
				return false;
			}
			if (value != a) {
				this.owner.Modified = true;
				value = a;
			}
			return true;
		}
		public override string ToRmtString() {
			return value;
		}
		public override void FromRmt(string a) {
			value = a;
		}
		public override bool IsValidated(string data) {
			return data != null && data.Length <= 16 && SntlLib.IsAlphaTagChar(data);
		}
	}
	#endregion

	#region ReserveItem
	/// <summary>
	/// An empty field in the file and to the scanner; reads ignore it.
	/// </summary>
	public class ReserveItem : NoGuiItem
	{
		public ReserveItem(ParamDb_Node owner) : base(owner){
		}
		public override string ToString() {
			return "";
		}
		public override string ToFileString() {
			return "";
		}
		public override void FromFile(string sz) {}
		public override string ToRmtString() {
			return "";
		}
		public override void FromRmt(string a) {}
	}
	#endregion
}
