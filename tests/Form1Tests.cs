/*
 * Drives the rule-editing window through reflection on its private controls, clicking buttons,
 * menu items and radio buttons as a user would. Tests open windows with Open, edit rules with Add
 * and Pick, then check the list view through Listed and the file on disk through Saved. Each
 * script type's rules live in config/<type>.dll under the startup folder. The constructor
 * recreates that folder empty, and Dispose deletes it along with every open window.
 */
namespace 特征码配置.Tests
{
	public sealed class Form1Tests : System.IDisposable
	{
		/// <summary>
		/// Matches private fields whether instance or static, so one flag set serves every
		/// reflected lookup.
		/// </summary>
		private const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
		private static readonly string ConfigFolder = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "config");
		private static readonly string[] Types = new string[] { "php", "asp", "jsp", "aspx" };
		/// <summary>
		/// Static and never cleared, so it gathers messages from every test, and checks read only
		/// its last entry.
		/// </summary>
		private static readonly System.Collections.Generic.List<string> Shown = new System.Collections.Generic.List<string>();

		public Form1Tests()
		{
			// The selected type is a static field on Form1 and outlives each test, so it is reset
			// to php before every one.
			typeof(Form1).GetField("_ScanType", Hidden).SetValue(null, "php");
			if (System.IO.Directory.Exists(ConfigFolder))
			{
				System.IO.Directory.Delete(ConfigFolder, true);
			}
			System.IO.Directory.CreateDirectory(ConfigFolder);
		}

		public void Dispose()
		{
			// OpenForms is copied first because disposing a form removes it from that collection
			// while it is being walked.
			foreach (System.Windows.Forms.Form form in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
			{
				form.Dispose();
			}
			System.IO.Directory.Delete(ConfigFolder, true);
		}

		// Shows a Form1 as Program does, with a timer that notes and closes the message boxes it opens.
		private static Form1 Open()
		{
			Form1 form = new Form1();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			// A message box shown during a click runs its own message loop, where these ticks
			// still fire, record its text and close it so the click can return.
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form open in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
				{
					if (!(open is Form1))
					{
						Shown.Add((string)open.GetType().GetField("msgbox_text", Hidden).GetValue(open));
						open.Close();
					}
				}
			};
			// Releases the timer together with its window.
			form.Disposed += delegate { timer.Dispose(); };
			timer.Start();
			form.Show();
			// Lets the window's load handling run, so saved rules are already listed when the test
			// continues.
			System.Windows.Forms.Application.DoEvents();
			return form;
		}

		private static T Part<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, Hidden).GetValue(form);
		}

		private static void Add(Form1 form, string rule)
		{
			Part<System.Windows.Forms.TextBox>(form, "txt_FuncName").Text = rule;
			Part<System.Windows.Forms.Button>(form, "button2").PerformClick();
		}

		private static void Pick(Form1 form, int index)
		{
			Part<System.Windows.Forms.ListView>(form, "lv_list_Rules").Items[index].Selected = true;
			// Pumps messages so the selection-change handling copies the rule into the text box
			// before the next step.
			System.Windows.Forms.Application.DoEvents();
		}

		private static string[] Listed(Form1 form)
		{
			System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
			foreach (System.Windows.Forms.ListViewItem item in Part<System.Windows.Forms.ListView>(form, "lv_list_Rules").Items)
			{
				// Joins the number column and the rule column with a space, giving rows such as "1
				// eval(".
				rows.Add(item.Text + " " + item.SubItems[1].Text);
			}
			return rows.ToArray();
		}

		private static string Saved(string type)
		{
			using (System.IO.FileStream stream = System.IO.File.OpenRead(System.IO.Path.Combine(ConfigFolder, type + ".dll")))
			{
				// Reads key 1 of the serialized Hashtable, which holds every rule followed by 龖.
				// For example, eval( and assert( give "eval(龖assert(龖".
				return (string)((System.Collections.Hashtable)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream))[1];
			}
		}

		[Xunit.Fact]
		public void WindowOpensWithListBoxAndTypes()
		{
			Form1 form = Open();
			Xunit.Assert.True(form.Visible);
			Xunit.Assert.True(Part<System.Windows.Forms.ListView>(form, "lv_list_Rules").Visible);
			Xunit.Assert.True(Part<System.Windows.Forms.TextBox>(form, "txt_FuncName").Visible);
			foreach (string type in Types)
			{
				Xunit.Assert.True(Part<System.Windows.Forms.RadioButton>(form, "rb_" + type).Visible);
			}
			Xunit.Assert.True(Part<System.Windows.Forms.RadioButton>(form, "rb_php").Checked);
		}

		[Xunit.Fact]
		public void SavedRulesLoadWhenWindowOpens()
		{
			Form1 first = Open();
			Add(first, "eval(");
			first.Close();
			Xunit.Assert.Equal(new string[] { "1 eval(" }, Listed(Open()));
		}

		[Xunit.Fact]
		public void AddListsNumbersAndKeepsNewRulesOnly()
		{
			Form1 form = Open();
			Add(form, "eval(");
			Add(form, "assert(");
			// The empty rule and the repeated eval( are expected to be dropped, which leaves two
			// numbered rows.
			Add(form, "");
			Add(form, "eval(");
			Xunit.Assert.Equal(new string[] { "1 eval(", "2 assert(" }, Listed(form));
			Xunit.Assert.Equal("eval(龖assert(龖", Saved("php"));

			// Without the config folder, saving fails, and the last message shown should report
			// it.
			System.IO.Directory.Delete(ConfigFolder, true);
			Add(form, "system(");
			Xunit.Assert.Equal("添加失败", Shown[Shown.Count - 1]);
			// Recreated so that Dispose can delete it again without throwing.
			System.IO.Directory.CreateDirectory(ConfigFolder);
		}

		[Xunit.Fact]
		public void PickPutsRuleInBox()
		{
			Form1 form = Open();
			Add(form, "eval(");
			Add(form, "assert(");
			Pick(form, 0);
			Xunit.Assert.Equal("eval(", Part<System.Windows.Forms.TextBox>(form, "txt_FuncName").Text);
		}

		[Xunit.Fact]
		public void ModifyChangesPickedRuleOnly()
		{
			Form1 form = Open();
			Add(form, "eval(");
			Add(form, "assert(");
			Pick(form, 0);
			Part<System.Windows.Forms.TextBox>(form, "txt_FuncName").Text = "system(";
			Part<System.Windows.Forms.Button>(form, "button3").PerformClick();
			Xunit.Assert.Equal(new string[] { "1 system(", "2 assert(" }, Listed(form));
			Xunit.Assert.Equal("system(龖assert(龖", Saved("php"));

			// A second modify with no fresh pick is expected to leave the list and the file
			// unchanged.
			Part<System.Windows.Forms.TextBox>(form, "txt_FuncName").Text = "exec(";
			Part<System.Windows.Forms.Button>(form, "button3").PerformClick();
			Xunit.Assert.Equal(new string[] { "1 system(", "2 assert(" }, Listed(form));
			Xunit.Assert.Equal("system(龖assert(龖", Saved("php"));
		}

		[Xunit.Fact]
		public void DeleteRemovesPickedRuleAndRefreshReloadsFile()
		{
			Form1 form = Open();
			Form1 other = Open();
			Add(form, "eval(");
			Add(form, "assert(");
			Add(form, "system(");
			Pick(form, 1);
			Part<System.Windows.Forms.ToolStripMenuItem>(form, "删除ToolStripMenuItem").PerformClick();
			Xunit.Assert.Equal(new string[] { "1 eval(", "2 system(" }, Listed(form));
			Xunit.Assert.Equal("eval(龖system(龖", Saved("php"));

			// The second window opened before any rule existed, and it shows them only after a
			// refresh reads the file again.
			Xunit.Assert.Empty(Listed(other));
			Part<System.Windows.Forms.ToolStripMenuItem>(other, "刷新ToolStripMenuItem").PerformClick();
			Xunit.Assert.Equal(new string[] { "1 eval(", "2 system(" }, Listed(other));
		}

		[Xunit.Fact]
		public void EachTypeKeepsItsOwnList()
		{
			Form1 form = Open();
			foreach (string type in Types)
			{
				// Each radio button switches the list to its own type's file.
				Part<System.Windows.Forms.RadioButton>(form, "rb_" + type).PerformClick();
				Add(form, type + "-rule");
			}
			foreach (string type in Types)
			{
				Part<System.Windows.Forms.RadioButton>(form, "rb_" + type).PerformClick();
				Xunit.Assert.Equal(new string[] { "1 " + type + "-rule" }, Listed(form));
				Xunit.Assert.Equal(type + "-rule龖", Saved(type));
			}
		}
	}
}
