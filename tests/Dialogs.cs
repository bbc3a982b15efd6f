using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS.Tests
{
	/// <summary>
	/// Answers the message boxes that the code under test shows, and keeps their texts.
	/// </summary>
	sealed class Dialogs : IDisposable
	{
		public readonly List<string> Texts = new List<string>();
		public DialogResult Answer = DialogResult.OK;
		readonly Timer timer = new Timer { Interval = 50 };

		public Dialogs()
		{
			timer.Tick += (s, e) => {
				List<Form> forms = new List<Form>();
				foreach (Form form in Application.OpenForms)
					forms.Add(form);
				foreach (Form form in forms)
				{
					// Mono's message box keeps its text in this field.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null && form.DialogResult == DialogResult.None)
					{
						Texts.Add((string)text.GetValue(form));
						form.DialogResult = Answer;
					}
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
