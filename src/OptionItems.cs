/*
 * Defines the concrete settings a scanner node can carry; each class only fixes a title, an
 * initial state or default index and, for list items, a table of choices. Lockout items are
 * checkboxes that start off. Each list item holds a static table of ParameterTable rows with three
 * strings, the last a digit, and sets DefaultIndex to 0.
 */
namespace Calvelin.Scaner.SS
{
	#region LockoutItem
	/// <summary>
	/// Lockout checkbox, initially off. Value true means locked out ("1").
	/// </summary>
	public class LockoutItem : CheckBoxItem
	{
		public LockoutItem(ParamDb_Node owner) : base(owner, "Lockout", false) {
		}
	}
	/// <summary>
	/// Lockout of a bank or a service range
	/// </summary>
	public class BankStatusItem : LockoutItem
	{
		/// <summary>
		/// Adds nothing to LockoutItem, so a bank or range lockout behaves exactly like a channel
		/// lockout, initially off.
		/// </summary>
		public BankStatusItem(ParamDb_Node owner) : base(owner) {
		}
	}
	#endregion

	#region OnOff items
	public class PriorityChannelItem : OnOffItem
	{
		public PriorityChannelItem(ParamDb_Node owner) : base(owner, "Priority", false) {
		}
	}
	public class KeyLockItem : OnOffItem
	{
		public KeyLockItem(ParamDb_Node owner) : base(owner, "Key Lock", false) {
		}
	}
	public class CcAlertToneItem : OnOffItem
	{
		public CcAlertToneItem(ParamDb_Node owner) : base(owner, "Alert Beep", false) {
		}
	}
	public class CcAlertLightItem : OnOffItem
	{
		public CcAlertLightItem(ParamDb_Node owner) : base(owner, "Alert Light", false) {
		}
	}
	#endregion

	#region DirectionItem
	public class DirectionItem : ListItem
	{
		/// <summary>
		/// Static readonly, so every DirectionItem shares this one table; DefaultIndex 0 is the
		/// position of Up.
		/// </summary>
		static readonly ParameterTable[] Directions = new ParameterTable[] {
				new ParameterTable("Up", "Up", "0"),
				new ParameterTable("Down", "Down", "1")
			};
		public DirectionItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Direction";
			this.DefaultIndex = 0;
			this.table = Directions;
		}
	}
	#endregion

	#region CcModeItem
	/// <summary>
	/// Close call mode
	/// </summary>
	public class CcModeItem : ListItem
	{
		/// <summary>
		/// DND carries the digit "2" here but "3" in PriorityScanItem, so each table keeps its own
		/// digits and they cannot be shared.
		/// </summary>
		static readonly ParameterTable[] Modes = new ParameterTable[] {
				new ParameterTable("Off", "Off", "0"),
				new ParameterTable("Priority", "Priority", "1"),
				new ParameterTable("DND", "DND", "2")
			};
		public CcModeItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Close Call";
			this.DefaultIndex = 0;
			this.table = Modes;
		}
	}
	#endregion

	#region PriorityScanItem
	public class PriorityScanItem : ListItem
	{
		/// <summary>
		/// Four rows whose digits run "0" to "3" in step with their positions, so index 2 is Plus
		/// On with digit "2".
		/// </summary>
		static readonly ParameterTable[] Modes = new ParameterTable[] {
				new ParameterTable("Off", "Off", "0"),
				new ParameterTable("On", "On", "1"),
				new ParameterTable("Plus On", "Plus On", "2"),
				new ParameterTable("DND", "DND", "3")
			};
		public PriorityScanItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Priority Scan";
			this.DefaultIndex = 0;
			this.table = Modes;
		}
	}
	#endregion

	#region BacklightDimmerItem
	public class BacklightDimmerItem : ListItem
	{
		/// <summary>
		/// Unlike the other tables, the digits here start at 1, so a row's position is not its
		/// digit: Middle is at index 1 with "2", and DefaultIndex 0 picks High with "1".
		/// </summary>
		static readonly ParameterTable[] Levels = new ParameterTable[] {
				new ParameterTable("High", "High", "1"),
				new ParameterTable("Middle", "Middle", "2"),
				new ParameterTable("Low", "Low", "3")
			};
		public BacklightDimmerItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Dimmer";
			this.DefaultIndex = 0;
			this.table = Levels;
		}
	}
	#endregion

	#region BandPlanModeItem
	public class BandPlanModeItem : ListItem
	{
		/// <summary>
		/// Two rows with digits "0" and "1"; DefaultIndex 0 picks USA.
		/// </summary>
		static readonly ParameterTable[] Plans = new ParameterTable[] {
				new ParameterTable("USA", "USA", "0"),
				new ParameterTable("Canada", "Canada", "1")
			};
		public BandPlanModeItem(ParamDb_Node owner) : base(owner){
			this.TitleName = "Band Plan";
			this.DefaultIndex = 0;
			this.table = Plans;
		}
	}
	#endregion
}
