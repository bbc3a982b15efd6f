/*
 * Holds the close call settings and writes them as two HPD lines but exchanges them with the
 * target in one command. Each file operation first sets CommandTag and the field list and then
 * calls the base class, so the array order gives each field's position in the line.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Close call model
	/// </summary>
	public class DbCloseCall : ParamDb_Node
	{
		public CcModeItem ccMode;
		public CcAlertToneItem ccAlertTone;
		public CcAlertLightItem ccAlertLight;
		public CcBandsItem ccBands;

		#region Constructor
		public DbCloseCall(ParamDb_Node parent) : base(parent)
		{
			Sdbn_Level = SDBN_LEVEL.Root;
			ccMode = new CcModeItem(this);
			ccAlertTone = new CcAlertToneItem(this);
			ccAlertLight = new CcAlertLightItem(this);
			ccBands = new CcBandsItem(this);
		}
		#endregion

		#region HPD access function
		/// <summary>
		/// Returns list of command tag
		/// </summary>
		/// <returns></returns>
		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add("CloseCall");
			list.Add("CloseCallBands");

			return list;
		}
		public override void ReadFile(string CmdTag, string[] Parameter){
			// Clearing the list first means that an unknown tag leaves FileItems null and skips
			// the base read.
			FileItems = null;
			switch (CmdTag){
				case "CloseCall":
					CommandTag = "CloseCall";
					FileItems = new ItemClass[] { ccMode, ccAlertTone, ccAlertLight, Reserve};
					break;
				case "CloseCallBands":
					CommandTag = "CloseCallBands";
					// The fourth field is reserved, so band 3 comes fifth. WriteFile has to use
					// the same layout.
					FileItems = new ItemClass[] { ccBands.bands[0], ccBands.bands[1], ccBands.bands[2], this.Reserve, ccBands.bands[3] };
					break;
			}
			if (FileItems != null){
				base.ReadFile(CmdTag, Parameter);
			}
		}
		/// <summary>
		/// Write down parameter to HPD file.
		/// </summary>
		/// <param name="hFile"></param>
		public override void WriteFile(StreamWriter hFile){
			// The two lines are always written in this order, each with its own tag and field
			// list.
			CommandTag = "CloseCall";
			FileItems = new ItemClass[] { ccMode, ccAlertTone, ccAlertLight, Reserve};
			base.WriteFile(hFile);
			CommandTag = "CloseCallBands";
			FileItems = new ItemClass[] { ccBands.bands[0], ccBands.bands[1], ccBands.bands[2], this.Reserve, ccBands.bands[3] };
			base.WriteFile(hFile);
		}
		#endregion

		#region Target access functions
		/// <summary>
		/// Writing all parameters to target.
		/// </summary>
		/// <param name="worker"></param>
		/// <param name="e"></param>
		/// <param name="rmt"></param>
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			SioCommand = "CLC";
			// On the target side the bands go as one combined item in fourth place, followed by
			// one reserved field.
			SioItems = new ItemClass[] { ccMode, ccAlertTone, ccAlertLight, ccBands, Reserve };
			base.WriteToTarget(worker, e, rmt);
		}
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			SioCommand = "CLC";
			SioItems = new ItemClass[] { ccMode, ccAlertTone, ccAlertLight, ccBands, Reserve };
			ReceiveFromTarget(rmt, SioCommand, SioItems);
		}
		#endregion
	}
}
