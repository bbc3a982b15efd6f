/*
 * Defines the choice-list items used by the scanner models and the fixed choice tables behind
 * them. Each ParameterTable row pairs a file string, a display string and a remote string, and a
 * ListItem keeps only the index of the selected row. CheckBoxItem turns an On/Off table into a
 * bool. IdItem and NoGuiItem adjust numeric and fixed items.
 */
namespace Calvelin.Scaner.SS
{
	#region CheckBoxItem
	/// <summary>
	/// Provides checkbox type item
	/// </summary>
	public class CheckBoxItem : ListItem
	{
		/// <summary>
		/// Rows are Off at 0 and On at 1, so the initial flag sets both the fallback index and the
		/// current index to the matching row.
		/// </summary>
		public CheckBoxItem(ParamDb_Node owner, string title, bool initial) : base(owner){
			this.ItemType = ItemType.Checked;
			table = OnOffList.GetParameterTable();
			this.TitleName = title;
			if (initial){
				this.DefaultIndex = 1;
				this.value = 1;
			} else {
				this.DefaultIndex = 0;
				this.value = 0;
			}
		}

		/// <summary>
		/// Any index other than 0 reads as true, including the unset value -1 that ListItem uses.
		/// </summary>
		public bool Value {
			get { return value != 0; }
			set { 
				if (value)
				{
					this.value = 1;
				} else {
					this.value = 0;
				}
			}
		}
	}
	#endregion
	#region NoGuiItem
	/// <summary>
	/// Any GUI text and any data count as accepted, so the editor never rejects input for these
	/// items.
	/// </summary>
	public abstract class NoGuiItem : ItemClass
	{
		public NoGuiItem(ParamDb_Node owner) : base(owner){
			ItemType = ItemType.Fixed;
		}
		public override bool FromGui(string a) {
			return true;
		}
		public override bool IsValidated(string data){
			return true;
		}
	}
	#endregion
	#region IdItem
	public class IdItem : NumericalItem
	{
		/// <summary>
		/// Ids are limited to 1 through 500, which covers the 500 conventional channels.
		/// </summary>
		public IdItem(ParamDb_Node owner) : base(owner){
			MinValue = 1;
			MaxValue = 500;
		}
		/// <summary>
		/// The body is empty, so an id read from a file is ignored and the id set in code stays in
		/// place.
		/// </summary>
		public override void FromFile(string sz) {}
	}
	#endregion

	#region OnOffItem
	public class OnOffItem : CheckBoxItem
	{
		public OnOffItem(ParamDb_Node owner, string title, bool initial) : base(owner, title, initial) {
		}
	}
	internal static class OnOffList
	{
		/// <summary>
		/// Every item that uses this table gets the same array, so changing an entry changes all of
		/// them.
		/// </summary>
		static ParameterTable[] table = new ParameterTable[] {
				new ParameterTable("Off", "Off", "0"),
				new ParameterTable("On", "On", "1")
			};
		public static ParameterTable[] GetParameterTable()
		{
			return table;
		}
	}
	#endregion

	#region ModulationItem
	public class ModulationItem : ListItem
	{
		public ModulationItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Modulation";
			this.DefaultIndex = 0;
			this.table = ModulationList.GetParameterTable();
		}
	}

	internal static class ModulationList
	{
		static ParameterTable[] table = new ParameterTable[] {
				new ParameterTable("Auto", "Auto", "AUTO"),
				new ParameterTable("AM", "AM", "AM"),
				new ParameterTable("NFM", "NFM", "NFM"),
				new ParameterTable("FM", "FM", "FM")
			};
		public static ParameterTable[] GetParameterTable()
		{
			return table;
		}
	}
	#endregion

	#region DelayItem
	public class DelayItem : ListItem
	{
		public DelayItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Delay";
			// When nothing has been read, the item shows and writes the second row.
			this.DefaultIndex = 1;
			this.table = DelayList.GetParameterTable();
		}
	}
	internal static class DelayList
	{
		static readonly ParameterTable[] table = new ParameterTable[] {
				new ParameterTable("0", "-", "0"),
				new ParameterTable("2", "On", "1"),
			};

		public static ParameterTable[] GetParameterTable()
		{
			return table;
		}
	}
	#endregion
}
