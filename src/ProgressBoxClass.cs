/*
 * Shows a progress dialog that runs one job on a BackgroundWorker and closes itself when the job
 * ends. On load, the form resets its flags, lets a subclass fill the per-stage message and
 * percentage lists through Setup, and then starts the worker, which runs AsynchronizeMain off the
 * UI thread. The job reports progress in one of two ways: a Report naming a stage, which jumps the
 * bar to the start of that stage, or a bare percentage within the current stage. A message string
 * placed in the worker's result signals failure, and the DoWork cancel flag signals cancellation.
 * Two subclasses move the database to or from the scanner and probe serial ports for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Calvelin.Scaner.SS
{
	//================================================================================
	//
	//	public class ProgressBox : Form
	//
	//--------------------------------------------------------------------------------
	//		Progress Window
	//================================================================================
	public class ProgressBox : Form
	{
		//----------------------------------
		//	constructor
		//----------------------------------
		public ProgressBox()
		{
			InitializeComponent();
			return;
		}

		//----------------------------------
		//	See if this call to the progress window is an initial request to download data
		//----------------------------------
		public bool IsInitializeRequest()
		{
			// This is set after a read from the scanner that ran to its end or was cancelled, so the
			// caller can tell that the database was replaced, wholly or in part, by the scanner's
			// contents.
			return bInitialRequest;
		}

		//----------------------------------
		//	Protected
		//----------------------------------
		protected SntlMsgId MsgId_Complete;
		protected SntlMsgId MsgId_Failure;
		protected SntlMsgId MsgId_Cancel;

		/// <summary>
		/// Both lists are indexed by stage number: entry k holds the label text and the share of
		/// the bar, in percent, for stage k. The bar is capped at 100 if the shares add up to more.
		/// </summary>
		protected List<string> ProgressMessages = new List<string>();
		protected List<int> ProgressPercentages = new List<int>();

		protected bool bInitialRequest = false;
		protected bool bProcessCloseRequest = false;
		protected int  nProcessClosePassword = 0;

		/// <summary>
		/// CurrentOffset is the bar position where the current stage starts, the sum of the shares
		/// of all earlier stages.
		/// </summary>
		private int CurrentStage = 0;
		private int CurrentOffset = 0;

		//----------------------------------
		//	controls
		//----------------------------------
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		protected System.Windows.Forms.Button Cancel_Button;

		//----------------------------------
		//	protected virtual void Setup()
		//----------------------------------
		protected virtual void Setup()
		{
			return;
		}

		/// <summary>
		/// Setup has to run before the worker starts, because every progress report indexes the
		/// lists it fills.
		/// </summary>
		private void ProgressForm_Load(object sender, EventArgs e)
		{
			bInitialRequest = false;
			bProcessCloseRequest = false;
			nProcessClosePassword = 0;

			/////

			Setup();

			backgroundWorker1.RunWorkerAsync();
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			backgroundWorker1.CancelAsync();
		}

		private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null)
			{
				Report rpt = e.UserState as Report;
				CurrentStage = rpt.Stage;

				Cancel_Button.Visible = rpt.bCancel;

				// A stage at or past the end of the message list changes only the stage and the
				// button, leaving the label and the bar as they were.
				if (ProgressMessages.Count > CurrentStage)
				{
					label1.Text = ProgressMessages[CurrentStage];
					CurrentOffset = 0;
					// For write-mode stage 2, the offset is 3 + 20 = 23.
					for (int i = 0; i < CurrentStage; i++)
						CurrentOffset += ProgressPercentages[i];
					if (CurrentOffset > 100)
						CurrentOffset = 100;
					progressBar1.Value = CurrentOffset;
				}
			}
			else
			{
				// A bare percentage is scaled into the current stage's share and rounded: at stage
				// 2 with share 9, a report of 50 gives 23 + (int)(4.5 + 0.5) = 28.
				int percentage = ProgressPercentages[CurrentStage];
				int update_percentage =  CurrentOffset + (int)(percentage * e.ProgressPercentage / 100.0 + 0.5);
				if (update_percentage > 100)
					update_percentage = 100;
				progressBar1.Value = update_percentage;
			}
			return;
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A string result means the job failed and holds the reason. A null result, or one of
			// another type, counts as success.
			if (!e.Cancelled)
			{
				string Message = null;
				if (e.Result != null && e.Result is string)
				{
					Message = e.Result as string;
				}
				if (Message == null)
				{
					// Each message is shown only when the subclass set its id to something other
					// than Empty; the dialog result is set either way.
					if (MsgId_Complete != SntlMsgId.Empty)
						SentinelMessage.Show(MsgId_Complete, SntlMsgLevel.Information);
					DialogResult = DialogResult.OK;
				}
				else
				{
					if (MsgId_Failure != SntlMsgId.Empty)
						SentinelMessage.Show(MsgId_Failure, Message);
					DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				if (bProcessCloseRequest && nProcessClosePassword == 19700914)
					Application.Exit();
				if (MsgId_Cancel != SntlMsgId.Empty)
					SentinelMessage.Show(MsgId_Cancel);
				DialogResult = DialogResult.Cancel;
			}

			/////
			Close();
			return;
		}

		//----------------------------------
		//
		//----------------------------------
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;

			/////

			AsynchronizeMain(worker, e);

			return;
		}

		//----------------------------------
		//	virtual
		//----------------------------------
		virtual public void AsynchronizeMain(BackgroundWorker Worker, DoWorkEventArgs Event)
		{
			return;
		}

		/// <summary>
		/// Closing the form asks the worker to stop, but the job sees the request only at its next
		/// CancellationPending check.
		/// </summary>
		private void ProgressBox_FormClosing(object sender, FormClosingEventArgs e)
		{
			backgroundWorker1.CancelAsync();
		}

		//----------------------------------
		//	dispose
		//----------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//----------------------------------
		//	layout
		//----------------------------------
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBox));
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.None;
			this.Cancel_Button.Location = new System.Drawing.Point(197, 89);
			this.Cancel_Button.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(87, 26);
			this.Cancel_Button.TabIndex = 2;
			this.Cancel_Button.TabStop = false;
			this.Cancel_Button.Text = "&Cancel";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 47);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(456, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 16);
			this.label1.TabIndex = 0;
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			// 
			// ProgressBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(472, 120);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.progressBar1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressBox";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressBox_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	//================================================================================
	//
	//	public class Report
	//
	//--------------------------------------------------------------------------------
	//================================================================================
	public class Report
	{
		/// <summary>
		/// Stage selects the entry in ProgressMessages and ProgressPercentages. bCancel sets
		/// whether the Cancel button is visible during that stage; it is true unless the third
		/// constructor passes false.
		/// </summary>
		public int Stage;
		public string Message;
		public bool bCancel;

		public Report(int Stage, string Message)
		{
			this.Stage = Stage;
			this.Message = Message;
			this.bCancel = true;
		}

		public Report(int Stage)
		{
			this.Stage = Stage;
			this.Message = null;
			this.bCancel = true;
		}

		public Report(int Stage, bool bCancel)
		{
			this.Stage = Stage;
			this.Message = null;
			this.bCancel = bCancel;
		}
	}
	//================================================================================
	//
	//	public class AccessHomePatrolForm : ProgressBox
	//
	//--------------------------------------------------------------------------------
	//================================================================================
	public class AccessHomePatrolForm : ProgressBox
	{
		/// <summary>
		/// Chooses between writing the database to the scanner and reading it back. PortName is the
		/// serial port opened for the transfer.
		/// </summary>
		private bool bWriteMode = false;
		private string PortName;

		//----------------------------------
		//	constructor
		//----------------------------------
		public AccessHomePatrolForm(bool bWriteMode, string PortName)
		{
			this.bWriteMode = bWriteMode;
			this.PortName = PortName;
			return;
		}

		//----------------------------------
		//	overridden
		//----------------------------------
		protected override void Setup()
		{
			this.Text = "SR30C SS";

			string[] Message;
			int [] Percentage;

			// Each table has one entry per stage reported during the transfer. Stage 0 is the
			// connection phase reported below. Write mode adds stage 1 for the clear and stages 2
			// to 8 for the seven roots; read mode uses stages 1 to 7 for the roots. The last entry
			// is the closing report, and each share column adds up to exactly 100.
			if (bWriteMode)
			{
				Message		= new string[] {	"Connecting  to Scanner",
												"Erasing Memory",
												"Writing to Scanner",
												"Writing to Scanner",
												"Writing to Scanner",
												"Writing to Scanner",
												"Writing to Scanner",
												"Writing to Scanner",
												"Writing to Scanner",
												"Complete" };

				Percentage	= new int[]		{   3,
												20,
												 9,
												 1,
												 4,
												 1,
												 1,
												16,
												45,
												 0 };
				MsgId_Complete = SntlMsgId.CompleteWritingToTarget;
				MsgId_Failure = SntlMsgId.FailureWriteToTarget;
				MsgId_Cancel = SntlMsgId.ConfirmRestoreSetting;
			}
			else
			{
				Message = new string[] {	"Connecting  to Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Reading from Scanner",
											"Complete" };
				Percentage = new int[] {    3,
											1,
											1,
											2,
											1,
											1,
											5,
											86,
											0 };
				MsgId_Complete = SntlMsgId.CompleteReadingFormTarget;
				MsgId_Failure = SntlMsgId.FailureReadingFormTarget;
				MsgId_Cancel = SntlMsgId.ConfirmRestoreSetting;
			}

			ProgressMessages.Clear();
			ProgressMessages.AddRange(Message);

			ProgressPercentages.Clear();
			ProgressPercentages.AddRange(Percentage);
			return;
		}

		public override void AsynchronizeMain(BackgroundWorker Worker, DoWorkEventArgs Event)
		{
			Remote rmt = null;
			try
			{
				// The later Report(0) restarts the first stage once the handshake is done.
				Worker.ReportProgress(0, new Report(0));

				// SIO測定
				rmt = new Remote();
				rmt.Open(PortName);
				rmt.dummy();

				/// 受信を確認
				string model_name = rmt.GetModelName();
				// An empty model name means the scanner did not answer. Any name other than the
				// expected one is rejected, with that name appended to the message.
				if (String.IsNullOrEmpty(model_name))
					throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.RemoteNoResponse));
				if (model_name != "SR30C")
					throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.RemoteInvalidModel) + "(" + model_name + ")");

				rmt.GetVersion();
				rmt.Command("EPG", true);
				rmt.Command("EPG", true);         // 念のため...
				rmt.Command("PRG", true);         // setting SIO mode

				Worker.ReportProgress(0, new Report(0));

				if (bWriteMode == true)
					Database.WriteToTarget(Worker, Event, rmt);
				else
				{
					// A cancel inside the transfer returns here normally, so the closing command
					// below still runs before the completed handler sees the cancel flag.
					Database.ReadFromTarget(Worker, Event, rmt);
					bInitialRequest = true;
				}

				rmt.Command("EPG", true);         // SIO解除 (setting SIO mode OFF)
				rmt.Close();
				return;
			}
			catch (Exception e)
			{
				// Storing the message in Result instead of rethrowing is what makes the completed
				// handler show the failure text and return Cancel.
				Event.Result = e.Message;
				return;
			}
			finally
			{
				// Closes the port on every path, including after an exception.
				if (rmt != null)
					rmt.Close();
			}
		}
	}
	//================================================================================
	//
	//	public class SearchSerialPortForm : ProgressBox
	//
	//--------------------------------------------------------------------------------
	//================================================================================
	public class SearchSerialPortForm : ProgressBox
	{
		//--------------------------------
		//	property
		//--------------------------------
		public string PortName { get; set; }

		/// <summary>
		/// Candidate ports are probed in array order, and the first one that answers with the
		/// expected model is chosen.
		/// </summary>
		string[] PortNames;

		//--------------------------------
		//	constructor
		//--------------------------------
		public SearchSerialPortForm(string[] PortNames)
		{
			this.PortName = null;
			this.PortNames = PortNames;
		}

		//--------------------------------
		//	overridden
		//--------------------------------
		protected override void Setup()
		{
			this.Text = "SR30C SS";

			string[] Message;
			int [] Percentage;

			Message = new string[PortNames.Length + 1];
			Percentage = new int[PortNames.Length + 1];
			for (int i = 0; i < PortNames.Length; i++)
			{
				Message[i] = "Checking " + PortNames[i];
				// Each port gets about 100 divided by the port count, rounded. With three ports,
				// (333 + 5) / 10 = 33 each, so the bar reaches 99 before Complete.
				Percentage[i] = (1000 / PortNames.Length + 5) / 10;
			}
			Message[PortNames.Length] = "Complete";
			Percentage[PortNames.Length] = 0;

			MsgId_Complete = SntlMsgId.DetectedComPort;
			MsgId_Failure = SntlMsgId.DidntDetectComPort;
			MsgId_Cancel = SntlMsgId.ConfirmRestoreSetting;

			ProgressMessages.Clear();
			ProgressMessages.AddRange(Message);

			ProgressPercentages.Clear();
			ProgressPercentages.AddRange(Percentage);
			return;
		}
		public override void AsynchronizeMain(BackgroundWorker Worker, DoWorkEventArgs Event)
		{
			int i = 0;
			string model_name = null;
			Remote rmt = new Remote();
			foreach (string PortName in PortNames)
			{
				// Stage i announces port i before it is probed. Because i is incremented here, the
				// report after a miss already points at the next port's stage.
				Worker.ReportProgress(0, new Report(i++));

				// Any error while opening or querying a port is swallowed so the search moves on,
				// and the port is closed after each attempt.
				try
				{
					model_name = null;
					if (Worker.CancellationPending)
					{
						Event.Cancel = true;
						return;
					}

					// SIO測定
					rmt.Open(PortName);
					rmt.dummy();

					/// 受信を確認
					model_name = rmt.GetModelName();
				}
				catch (Exception)
				{
				}
				finally
				{
					rmt.Close();
				}

				// On a match, the final Complete stage is reported and the search stops at this
				// port.
				if (model_name == "SR30C")
				{
					Worker.ReportProgress(0, new Report(PortNames.Length));
					this.PortName = PortName;
					break;
				}
				Worker.ReportProgress(0, new Report(i));
			}
			// With no match, PortName stays null. Any non-null string result sends the completed
			// handler down the failure path.
			if (string.IsNullOrEmpty(this.PortName))
				Event.Result = " ";
		}
	}
}
