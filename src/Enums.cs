namespace Calvelin.Scaner.SS
{
	#region Node level
	/// <summary>
	/// Level of a node in the database tree
	/// </summary>
	public enum SDBN_LEVEL
	{
		Root,
		System,
		Department,
		Channel
	}
	#endregion

	#region Item type
	/// <summary>
	/// How an item is edited: from a list, with a checkbox, or not at all
	/// </summary>
	public enum ItemType
	{
		List,
		Checked,
		Fixed
	}
	#endregion

	#region Duplicate alert
	public enum DuplicateAlert
	{
		NoProblem,
		Warning,
		Error
	}
	#endregion

	#region Message
	/// <summary>
	/// Keys of SentinelMessage.MessageDictionary. Empty means no message.
	/// </summary>
	public enum SntlMsgId
	{
		Empty,
		ConfirmRestoreSetting,
		FailureExecSS,
		ConfirmAllGll,
		CompleteWritingToTarget,
		CompleteReadingFormTarget,
		FailureWriteToTarget,
		FailureReadingFormTarget,
		ErrorPasteFormat,
		ErrorNonSelectedCell,
		ErrorNonSelectedFrequency,
		InvalidFrequency,
		FailureCopy,
		FailurePaste,
		FailureOperation,
		OverLimit,
		InvalidAscii,
		OverLength,
		ReservedName,
		Duplicated_GlobalAvoids,
		FailureLoadFile,
		FailureSaveFile,
		OverLimit_Gll_Frequency,
		ExistsFrequency,
		DetectedComPort,
		DidntDetectComPort,
		RemoteNotSelectedCom,
		RemoteInvalidModel,
		RemoteNoResponse,
		RemoteErrorResponse,
		RemoteNgResponse,
		RemoteInvalidResponse
	}

	public enum SntlMsgLevel
	{
		Information,
		Confirm,
		Warning,
		Error
	}
	#endregion
}
