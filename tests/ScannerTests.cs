/*
 * Runs the serial forms against StandIn, a simulated scanner on a port. StandIn.Run runs a form's
 * work and returns its DoWorkEventArgs, where a null Result means success and a message means
 * failure. Answer reads a single reply directly from the simulated scanner to see what a write
 * left there.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using Xunit;

namespace Calvelin.Scaner.SS.Tests
{
	public class ScannerTests
	{
		[Fact]
		public void FindThePort()
		{
			using (StandIn scanner = new StandIn())
			{
				// The first name leads nowhere; the search moves past it and keeps the second.
				SearchSerialPortForm found = new SearchSerialPortForm(new string[] { scanner.PortName + "-none", scanner.PortName });
				Assert.Null(StandIn.Run(found).Result);
				Assert.Equal(scanner.PortName, found.PortName);

				SearchSerialPortForm missing = new SearchSerialPortForm(new string[] { scanner.PortName + "-none" });
				// With no port answering, Result holds a message and PortName stays null.
				Assert.NotNull(StandIn.Run(missing).Result);
				Assert.Null(missing.PortName);
			}
		}

		[Fact]
		public void WriteThenReadBringsEverySettingBack()
		{
			using (StandIn scanner = new StandIn())
			{
				Settings.Fill();
				Assert.Null(StandIn.Run(new AccessHomePatrolForm(true, scanner.PortName)).Result);

				Database.Clear();
				AccessHomePatrolForm read = new AccessHomePatrolForm(false, scanner.PortName);
				Assert.Null(StandIn.Run(read).Result);
				// A read of a cleared database must report that an initialize is needed, then
				// bring every filled value back.
				Assert.True(read.IsInitializeRequest());
				Settings.AssertFilled();
			}
		}

		[Fact]
		public void AnotherModelIsRefusedAndNothingIsWritten()
		{
			using (StandIn scanner = new StandIn("XYZ100"))
			{
				Settings.Fill();
				DoWorkEventArgs e = StandIn.Run(new AccessHomePatrolForm(true, scanner.PortName));
				Assert.StartsWith(SentinelMessage.GetMessage(SntlMsgId.RemoteInvalidModel), (string)e.Result);

				// The reply has only the command field, unlike the two fields of a written volume
				// below, so no value was written.
				Assert.Single(Answer(scanner, "VOL"));
			}
		}

		[Fact]
		public void CancelStopsTheWriteBetweenRootNodes()
		{
			using (StandIn scanner = new StandIn())
			{
				Settings.Fill();
				BackgroundWorker worker = StandIn.Worker();
				worker.ProgressChanged += (s, p) => {
					Report report = p.UserState as Report;
					// Stage 3 is reported after the first root nodes are written.
					if (report != null && report.Stage == 3)
						worker.CancelAsync();
				};
				DoWorkEventArgs e = StandIn.Run(new AccessHomePatrolForm(true, scanner.PortName), worker);
				Assert.True(e.Cancel);

				// Volume and service bank 5 carry the filled values, while SCG answers with no
				// value, so the write stopped between root nodes.
				Assert.Equal(new[] { "VOL", "7" }, Answer(scanner, "VOL"));
				Assert.Equal(new[] { "SSP", "5" }, Answer(scanner, "SSP,5"));
				Assert.Equal(new[] { "SCG" }, Answer(scanner, "SCG"));
			}
		}

		[Fact]
		public void CancelKeepsTheBoxUntilTheReadStops()
		{
			using (StandIn scanner = new StandIn())
			using (Dialogs dialogs = new Dialogs())
			{
				AccessHomePatrolForm read = new AccessHomePatrolForm(false, scanner.PortName);
				// Cancel is pressed as soon as the box is shown.
				read.Shown += (s, e) => ((Button)read.Controls["Cancel_Button"]).PerformClick();
				Assert.Equal(DialogResult.Cancel, read.ShowDialog());
				// The work has ended and told the user before the box gives the caller back the port.
				Assert.Single(dialogs.Texts);
			}
		}

		[Fact]
		public void RemoteRefusesBadAnswers()
		{
			using (StandIn scanner = new StandIn())
			{
				Remote rmt = new Remote();
				rmt.Open(scanner.PortName);
				rmt.dummy();
				Assert.Equal("SR30C", rmt.GetModelName());
				// Each refusal throws ApplicationException whose message is the text for that id.
				Refused(SntlMsgId.RemoteNgResponse, () => rmt.Command("VOL,3", true));
				Refused(SntlMsgId.RemoteErrorResponse, () => rmt.Command("XYZ", true));
				rmt.Command("PRG", true);
				// Once PRG has been sent, the answer to a VOL query is refused as invalid.
				Refused(SntlMsgId.RemoteInvalidResponse, () => rmt.Command("VOL", true));
				rmt.Close();
				// A second Close does not throw.
				rmt.Close();
			}
		}

		static void Refused(SntlMsgId id, System.Action command)
		{
			Assert.Equal(SentinelMessage.GetMessage(id), Assert.Throws<System.ApplicationException>(command).Message);
		}

		/// <summary>
		/// Opens its own connection, sends PRG, then sends the command and returns the reply split
		/// into fields.
		/// </summary>
		static List<string> Answer(StandIn scanner, string command)
		{
			Remote rmt = new Remote();
			List<string> response = new List<string>();
			rmt.Open(scanner.PortName);
			rmt.Command("PRG", true);
			rmt.Command(command, response, false);
			rmt.Close();
			return response;
		}
	}
}
