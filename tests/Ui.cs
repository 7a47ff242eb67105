using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BulkDomainWhois.Tests
{
	/// <summary>
	/// Every test class runs in this collection. The program's window lets its dialogs go when
	/// it is closed; the tests' windows are never closed, so at the end each form that the tests
	/// opened leaves its owner here: Mono's finalizer of an owner lays it out again, which fails
	/// once the process is ending.
	/// </summary>
	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramCollection>, IDisposable
	{
		public void Dispose()
		{
			Ui.Seen.UnionWith(Application.OpenForms.Cast<Form>());
			foreach (Form form in Ui.Seen)
				form.Owner = null;
		}
	}

	/// <summary>
	/// Runs a piece of the program on the test's thread and answers, in order, each dialog that
	/// it shows, as a user would: a step gets the dialog, fills it and closes it.
	/// </summary>
	static class Ui
	{
		public static readonly List<string> Messages = new List<string>();
		public static readonly HashSet<Form> Seen = new HashSet<Form>();

		public static void Run(Action action, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			HashSet<Form> busy = new HashSet<Form>();
			List<Exception> errors = new List<Exception>();
			Messages.Clear();
			using (Timer timer = new Timer())
			{
				timer.Interval = 30;
				timer.Tick += delegate
				{
					Seen.UnionWith(Application.OpenForms.Cast<Form>());
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!form.Visible || !(form.Modal || form is Form1) || busy.Contains(form))
							continue;
						busy.Add(form);
						form.VisibleChanged += delegate { if (!form.Visible) busy.Remove(form); };
						Action<Form> step = queue.Count > 0 ? queue.Dequeue() : null;
						form.BeginInvoke((Action)delegate
						{
							try
							{
								if (step == null)
									throw new Exception("Unexpected dialog " + form.Text + " " + Text(form));
								step(form);
							}
							catch (Exception x)
							{
								errors.Add(x);
								form.Close();
							}
						});
					}
				};
				timer.Start();
				action();
			}
			if (errors.Count > 0)
				throw new Exception("A dialog step failed", errors[0]);
			Assert.Empty(queue);
		}

		/// <summary>Answers a message box, keeping its text in Messages.</summary>
		public static Action<Form> Answer(DialogResult result)
		{
			return form =>
			{
				Messages.Add(Text(form));
				form.DialogResult = result;
			};
		}

		/// <summary>Picks a file in a file dialog, as typing its path and pressing Open or Save.</summary>
		public static Action<Form> PickFile(FileDialog dialog, string path)
		{
			return form =>
			{
				Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Get<Button>(dialog, "openSaveButton").PerformClick();
			};
		}

		public static Action<Form> Ok = form => form.DialogResult = DialogResult.OK;

		public static string Text(Form form)
		{
			FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return text == null ? "" : (string)text.GetValue(form);
		}

		public static T Get<T>(object owner, string field)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (info != null)
					return (T)info.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, field);
		}

		/// <summary>Calls an event handler of the program, as its menu item or button does.</summary>
		public static void Call(object owner, string handler)
		{
			owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(owner, new object[] { null, EventArgs.Empty });
		}

		public static void Click(Form form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}

		public static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
		}
	}
}
