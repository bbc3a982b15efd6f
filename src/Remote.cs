using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Serial link to the scanner: 115200 baud, 8N1. Each command and each answer ends in '\r', and
	/// their fields are separated by commas.
	/// </summary>
	public class Remote
	{
		private const int DefaultTimeout = 1000;
		private SerialPort port = null;

		#region Port
		public void Open(string PortName)
		{
			Close();
			port = new SerialPort(PortName, 115200, Parity.None, 8, StopBits.One);
			port.NewLine = "\r";
			port.Open();
		}
		/// <summary>
		/// Harmless when called twice or before Open.
		/// </summary>
		public void Close()
		{
			if (port != null)
			{
				port.Close();
				port = null;
			}
		}
		/// <summary>
		/// Sends an empty line and throws away whatever answers, so the next command starts clean.
		/// </summary>
		public void dummy()
		{
			port.DiscardInBuffer();
			port.Write("\r");
			port.ReadTimeout = 300;
			try
			{
				while (true)
					port.ReadLine();
			}
			catch (TimeoutException)
			{
			}
		}
		#endregion

		#region Commands
		/// <summary>
		/// Returns the model name, or null when nothing answers.
		/// </summary>
		public string GetModelName()
		{
			List<string> Response = new List<string>();
			if (!Exchange("MDL", Response, false, true, DefaultTimeout) || Response.Count < 2)
				return null;
			return Response[1];
		}
		public string GetVersion()
		{
			List<string> Response = new List<string>();
			Command("VER", Response, false);
			return Response.Count < 2 ? null : Response[1];
		}
		public void Command(string Cmd, bool bCheckOk)
		{
			Command(Cmd, bCheckOk, true, DefaultTimeout);
		}
		/// <summary>
		/// bRetry sends the command once more when nothing answers within Timeout ms.
		/// </summary>
		public void Command(string Cmd, bool bCheckOk, bool bRetry, int Timeout)
		{
			if (!Exchange(Cmd, new List<string>(), bCheckOk, bRetry, Timeout))
				throw Failure(SntlMsgId.RemoteNoResponse);
		}
		public void Command(string Cmd, List<string> Response, bool bCheckOk)
		{
			if (!Exchange(Cmd, Response, bCheckOk, true, DefaultTimeout))
				throw Failure(SntlMsgId.RemoteNoResponse);
		}

		/// <summary>
		/// Sends Cmd and fills Response with the answer's fields. Returns false when nothing
		/// answers; an answer that is "ERR", holds "NG", names another command, or with bCheckOk
		/// is not "&lt;CMD&gt;,OK" throws.
		/// </summary>
		private bool Exchange(string Cmd, List<string> Response, bool bCheckOk, bool bRetry, int Timeout)
		{
			string answer = null;
			port.ReadTimeout = Timeout;
			for (int n = bRetry ? 2 : 1; n > 0 && answer == null; n--)
			{
				port.DiscardInBuffer();
				port.Write(Cmd + "\r");
				try
				{
					answer = port.ReadLine();
				}
				catch (TimeoutException)
				{
				}
			}
			if (answer == null)
				return false;

			Response.Clear();
			Response.AddRange(answer.Split(','));
			if (answer == "ERR")
				throw Failure(SntlMsgId.RemoteErrorResponse);
			if (Response.IndexOf("NG") >= 0)
				throw Failure(SntlMsgId.RemoteNgResponse);
			if (Response[0] != Cmd.Split(',')[0] || (bCheckOk && answer != Response[0] + ",OK"))
				throw Failure(SntlMsgId.RemoteInvalidResponse);
			return true;
		}
		private static ApplicationException Failure(SntlMsgId id)
		{
			return new ApplicationException(SentinelMessage.GetMessage(id));
		}
		#endregion
	}
}
