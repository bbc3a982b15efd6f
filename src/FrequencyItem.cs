using System;
using System.Globalization;

namespace Calvelin.Scaner.SS
{
	#region FrequencyItem
	/// <summary>
	/// Provides frequency type item. Value counts the scanner's 100 Hz steps, and 0 is an empty
	/// frequency. The file and the screen show MHz with four decimals ("146.5200"), the scanner
	/// takes eight digits ("01465200").
	/// </summary>
	public class FrequencyItem : ItemClass
	{
		public uint Value;
		private bool bAllowEmpty;

		#region Constructor
		public FrequencyItem(ParamDb_Node owner) : this(owner, false)
		{
		}
		public FrequencyItem(ParamDb_Node owner, bool bAllowEmpty) : base(owner)
		{
			this.TitleName = "Frequency";
			this.bAllowEmpty = bAllowEmpty;
		}
		#endregion

		#region Read/Write/Convert functions
		public override string ToString() {
			if (Value == 0) {
				return "";
			}
			return (Value / 10000).ToString() + "." + (Value % 10000).ToString("0000");
		}
		public override string ToFileString() {
			return ToString();
		}
		/// <summary>
		/// An unreadable text gives 0, an empty frequency.
		/// </summary>
		public override void FromFile(string sz) {
			TryParse(sz, out Value);
		}
		public override bool FromGui(string a) {
			uint freq;
			if (!TryParse(a, out freq) || !FrequencyLib.IsValidated(freq, bAllowEmpty)) {
				return false;
			}
			if (Value != freq) {
				this.owner.Modified = true;
				Value = freq;
			}
			return true;
		}
		public override string ToRmtString() {
			return Value.ToString("00000000");
		}
		/// <summary>
		/// An unreadable answer, such as "-1", gives 0.
		/// </summary>
		public override void FromRmt(string a) {
			uint.TryParse(a, out Value);
		}
		public override bool IsValidated(string data) {
			uint freq;
			return TryParse(data, out freq) && FrequencyLib.IsValidated(freq, bAllowEmpty);
		}

		/// <summary>
		/// Converts a text in MHz to 100 Hz steps. An empty text is 0; an unreadable one gives 0
		/// and false.
		/// </summary>
		private static bool TryParse(string sz, out uint freq) {
			decimal mhz;
			freq = 0;
			if (string.IsNullOrEmpty(sz) || sz.Trim().Length == 0) {
				return true;
			}
			if (!decimal.TryParse(sz.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out mhz) || mhz < 0 || mhz > 400000) {
				return false;
			}
			freq = (uint)Math.Round(mhz * 10000);
			return true;
		}
		#endregion

		#region Control properties
		public override int GetWidth() {
			return 8;
		}
		public override bool IsActive() {
			return Value != 0;
		}
		#endregion

		#region Equatable
		/// <summary>
		/// Frequencies order by value, so an empty one comes first.
		/// </summary>
		public override int Compare(ItemClass y) {
			FrequencyItem f = y as FrequencyItem;
			if (f == null) {
				return base.Compare(y);
			}
			return Value.CompareTo(f.Value);
		}
		#endregion
	}
	#endregion

	#region FrequencyLib
	public static class FrequencyLib
	{
		/// <summary>
		/// A frequency in 100 Hz steps is valid inside 25-54, 108-174 or 400-512 MHz. 0 passes
		/// only with bAllowZero.
		/// </summary>
		public static bool IsValidated(uint freq, bool bAllowZero) {
			if (freq == 0) {
				return bAllowZero;
			}
			return (250000 <= freq && freq <= 540000)
				|| (1080000 <= freq && freq <= 1740000)
				|| (4000000 <= freq && freq <= 5120000);
		}
	}
	#endregion
}
