using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Part003
{
	/// <summary>
	/// Answers the modal windows (MessageBox, file dialogs, the program's own dialogs) that a test
	/// action opens. A WinForms timer keeps ticking inside each modal loop; every newly shown modal
	/// form is recorded in Seen (a message box by its text, any other form by its title) and handed
	/// to the next queued answer. A modal form with no answer left is cancelled, so a test never hangs.
	/// Also holds the reflection helpers the tests use to reach the forms' private controls.
	/// </summary>
	public sealed class DialogHelper : IDisposable
	{
		readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		readonly HashSet<Form> handled = new HashSet<Form>();
		readonly Timer timer = new Timer { Interval = 50 };
		public readonly List<string> Seen = new List<string>();
		Exception failure;

		public DialogHelper(params Action<Form>[] queued)
		{
			foreach (var a in queued) answers.Enqueue(a);
			timer.Tick += delegate { Tick(); };
			timer.Start();
		}

		void Tick()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!f.Modal || !f.Visible || !f.IsHandleCreated || handled.Contains(f)) continue;
				handled.Add(f);
				Seen.Add(TextOf(f));
				Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Press(DialogResult.Cancel);
				// Run after this tick returns, so that a dialog the answer opens gets its own tick.
				f.BeginInvoke((MethodInvoker)delegate
				{
					try { answer(f); }
					catch (Exception e)
					{
						// A failed check inside an answer is raised again by Dispose.
						if (failure == null) failure = e;
						if (f.Visible) f.Close();
					}
				});
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
			if (failure != null) throw new InvalidOperationException("A dialog answer failed: " + failure.Message, failure);
		}

		public static string TextOf(Form f)
		{
			FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return text != null ? (string)text.GetValue(f) : f.Text;
		}

		/// <summary>Closes the form with the given result (a message box button).</summary>
		public static Action<Form> Press(DialogResult result)
		{
			return f => { f.DialogResult = result; f.Close(); };
		}

		/// <summary>Types a path into an Open/Save file dialog and presses its Open/Save button.</summary>
		public static Action<Form> FileName(string path)
		{
			return f =>
			{
				object dialog = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
					.Select(fi => fi.GetValue(f)).First(v => v is FileDialog);
				// Mono's dialog refuses any name while its folder is missing (a deleted last folder
				// falls back to ~/Desktop), so it is moved to the file's folder first.
				object view = Get<object>(dialog, "mwfFileView");
				view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
				Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Get<Button>(dialog, "openSaveButton").PerformClick();
			};
		}

		/// <summary>Works on a form of type T (the program's own dialogs).</summary>
		public static Action<Form> On<T>(Action<T> act) where T : Form
		{
			return f => act((T)f);
		}

		public static T Get<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (fi != null) return (T)fi.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>Sets a static field (the cached settings instances) to null, as a restart finds them.</summary>
		public static void ResetStatic(Type type, string field)
		{
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		/// <summary>The settings file the program wrote under LocalApplicationData (any separator).</summary>
		public static string SettingsFile(string dataHome, string name)
		{
			return Directory.GetFiles(dataHome, "*" + name, SearchOption.AllDirectories).SingleOrDefault();
		}
	}
}
