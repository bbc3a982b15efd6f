/*
 * Maps message ids to fixed English texts and shows them in message boxes that share one caption.
 * Every Show overload ends in Show(string, level), which picks the buttons and icon from the
 * level. The id-based overloads look up the text first and may append extra detail after a blank
 * line. Two more dialogs ask whether to save changes and whether to clear selected items.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Calvelin.Scaner.SS
{
    public static class SentinelMessage
    {
		public static Dictionary<SntlMsgId, string> MessageDictionary = new Dictionary<SntlMsgId, string>() {
			{ SntlMsgId.ConfirmRestoreSetting,		"All information in your scanner will be erased if you proceed."},
			{ SntlMsgId.FailureExecSS,              "Start up operation failed."},
			{ SntlMsgId.ConfirmAllGll,				"All Lockout Frequencies will be removed. OK?" },

			{ SntlMsgId.CompleteWritingToTarget,	"Finished writing to Scanner."},
			{ SntlMsgId.CompleteReadingFormTarget,	"Finished reading from Scanner."},

			{ SntlMsgId.FailureWriteToTarget,		"Writing to scanner failed."},
			{ SntlMsgId.FailureReadingFormTarget,	"Reading from scanner failed."},

			{ SntlMsgId.ErrorPasteFormat,			"The clipboard contents cannot be pasted here.\n"+
													"Make sure the destination area is as large as \n"+
													"the information you want to paste, or select \n"+
													"only a single cell where you want to paste."},
			{ SntlMsgId.ErrorNonSelectedCell,		"Please select cell."},
			{ SntlMsgId.ErrorNonSelectedFrequency,  "Please select frequency."},
			{ SntlMsgId.InvalidFrequency,			"Frequency out of range."},

			{ SntlMsgId.FailureCopy,				"Copy operation failed."},
			{ SntlMsgId.FailurePaste,               "Paste operation failed."},
			{ SntlMsgId.FailureOperation,           "Operation failed." },

			{ SntlMsgId.OverLimit,					"Over Limit."},
			{ SntlMsgId.InvalidAscii,				"Illegal character."},
			{ SntlMsgId.OverLength,					"Over Length."},
			{ SntlMsgId.ReservedName,				"Reserved word is not allowed."},

			{ SntlMsgId.Duplicated_GlobalAvoids,	"Frequency already locked out."},
			
			{ SntlMsgId.FailureLoadFile,            "Loading SS data file failed."},
			{ SntlMsgId.FailureSaveFile,            "Saving SS data file failed."},

			{ SntlMsgId.OverLimit_Gll_Frequency,	"Over lockout frequencies limit. (Max 100 frequencies)."},
			{ SntlMsgId.ExistsFrequency,			"Frequency already exists."},

			{ SntlMsgId.DetectedComPort,			"COM port is detected."},
			{ SntlMsgId.DidntDetectComPort,			"COM port couldn't be detected."},
			{ SntlMsgId.RemoteNotSelectedCom,		"COM port is not selected"},
			{ SntlMsgId.RemoteInvalidModel,			"This scanner model is not supported."},
			{ SntlMsgId.RemoteNoResponse,			"No response from scanner."},
			{ SntlMsgId.RemoteErrorResponse,		"Received \"ERR\" response from scanner."},
			{ SntlMsgId.RemoteNgResponse,			"Received \"NG\" response from scanner."},
			{ SntlMsgId.RemoteInvalidResponse,		"Received invalid response from scanner."},
		};

		internal static string GetMessage(SntlMsgId code)
		{
			// The indexer throws KeyNotFoundException for an id with no entry in the dictionary,
			// and so do the Show overloads that take an id.
			return MessageDictionary[code];
		}
		internal static void Show(SntlMsgId MsgID)
        {
			// This overload shows an error box and discards the result, since OK is the only
			// button.
			Show(MessageDictionary[MsgID], SntlMsgLevel.Error);
		}
		internal static DialogResult Show(SntlMsgId MsgID, string AdditionalInformation)
        {
			// The extra detail follows a blank line: id text T and detail D appear as T, two line
			// breaks, then D.
			return Show(MessageDictionary[MsgID] + "\n\n" + AdditionalInformation, SntlMsgLevel.Error);
		}
		internal static DialogResult Show(SntlMsgId MsgID, SntlMsgLevel Level, string AdditionalInformation)
        {
			return Show(MessageDictionary[MsgID] + "\n\n" + AdditionalInformation, Level);
		}
		internal static DialogResult Show(SntlMsgId MsgID, SntlMsgLevel Level)
		{
			return Show(MessageDictionary[MsgID], Level);
		}
		internal static DialogResult Show(string Message)
        {
			return Show(Message, SntlMsgLevel.Error);
		}
		internal static DialogResult Show(string Message, SntlMsgLevel Level)
		{
			string MessageCaption = "SR30C SS";
			MessageBoxButtons Buttons;
			MessageBoxIcon Icon;


			// Only Confirm offers a second button, so it is the only level whose choice the caller
			// can act on. Error and any unlisted level get the stop icon.
			switch (Level)
			{
				case SntlMsgLevel.Information:
					Buttons = MessageBoxButtons.OK;
					Icon = MessageBoxIcon.Asterisk;
					break;

				case SntlMsgLevel.Confirm:
					Buttons = MessageBoxButtons.OKCancel;
					Icon = MessageBoxIcon.Exclamation;
					break;

				case SntlMsgLevel.Warning:
					Buttons = MessageBoxButtons.OK;
					Icon = MessageBoxIcon.Exclamation;
					break;

				case SntlMsgLevel.Error:
				default:
					Buttons = MessageBoxButtons.OK;
					Icon = MessageBoxIcon.Hand;
					break;
			}
			return MessageBox.Show(Message, MessageCaption, Buttons, Icon);
		}
		internal static DialogResult ShowSaveConfirmDialog(string Filename)
		{
			// When nothing is modified, the user is not asked and No is returned, so callers go on
			// as if the user chose not to save.
			if (Database.IsModified())
			{
				string msg;

				// A null or empty name gives a generic question; otherwise the name appears in
				// quotes.
				if (string.IsNullOrEmpty(Filename))
				{
					msg =
					"Save changes to File?";
				}
				else
				{
					msg =
					"Save changes to \"" + Filename + "\"?";
				}

				return MessageBox.Show(
					msg,
					"SR30C SS",
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Exclamation);
			}
			else
				return DialogResult.No;
		}
		internal static DialogResult ShowClearConfirmDialog(ParamDb_Node delete, int count)
		{
			// A node without a title is never asked about and gets No.
			if (string.IsNullOrEmpty(delete.Title))
				return DialogResult.No;

			// With count 3 and Title T, the text reads "Selected 3 T(s) will be cleared. OK?".
			return MessageBox.Show(
				"Selected " + count.ToString() + " " + delete.Title + "(s) will be cleared. OK?",
				"SR30C SS",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation);
		}
    }
}
