namespace 特征码配置
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox txt_FuncName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lv_list_Rules;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.RadioButton rb_php;
		private System.Windows.Forms.RadioButton rb_aspx;
		private System.Windows.Forms.RadioButton rb_jsp;
		private System.Windows.Forms.RadioButton rb_asp;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 刷新ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
		private static string _ScanType = "php";
		private string ConfigPath = System.Windows.Forms.Application.StartupPath + "\\config\\" + _ScanType;

		private sealed class RulesBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				if (assemblyName != null && assemblyName.StartsWith("mscorlib") &&
					(typeName == "System.Collections.Hashtable" || typeName == "System.String" || typeName == "System.Int32" || typeName == "System.Object[]"))
				{
					return System.Type.GetType(typeName);
				}
				throw new System.Runtime.Serialization.SerializationException(typeName);
			}
		}

		public Form1()
		{
			this.InitializeComponent();
		}
		private void Get_Rules()
		{
			this.lv_list_Rules.Items.Clear();
			if (!System.IO.File.Exists(this.ConfigPath + ".dll"))
			{
				return;
			}
			System.IO.FileStream fileStream = null;
			string text = "";
			try
			{
				fileStream = new System.IO.FileStream(this.ConfigPath + ".dll", System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				binaryFormatter.Binder = new RulesBinder();
				System.Collections.Hashtable hashtable = binaryFormatter.Deserialize(fileStream) as System.Collections.Hashtable;
				fileStream.Flush();
				text += hashtable[1].ToString();
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("读取失败", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
			try
			{
				int ruleCount = text.Length - text.Replace("龖", "").Length;
				for (int i = 0; i < ruleCount; i++)
				{
					System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem((this.lv_list_Rules.Items.Count + 1).ToString());
					listViewItem.SubItems.Add(text.Split('龖')[i]);
					this.lv_list_Rules.Items.Add(listViewItem);
				}
			}
			catch (System.Exception)
			{
			}
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
			this.Get_Rules();
		}
		private void button2_Click(object sender, System.EventArgs e)
		{
			if (this.txt_FuncName.Text == "")
			{
				System.Windows.Forms.MessageBox.Show("请填写规则字符", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
			this._Add_guize();
		}
		public void _Add_guize()
		{
			foreach (System.Windows.Forms.ListViewItem listViewItem in this.lv_list_Rules.Items)
			{
				if (listViewItem.SubItems[1].Text == this.txt_FuncName.Text)
				{
					System.Windows.Forms.MessageBox.Show("规则已存在", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return;
				}
			}
			System.Windows.Forms.ListViewItem newItem = new System.Windows.Forms.ListViewItem((this.lv_list_Rules.Items.Count + 1).ToString());
			newItem.SubItems.Add(this.txt_FuncName.Text);
			this.lv_list_Rules.Items.Add(newItem);
			try
			{
				this.AddOrUpdateOrDelFunc();
				System.Windows.Forms.MessageBox.Show("添加成功", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("添加失败", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}
		public void AddOrUpdateOrDelFunc()
		{
			System.IO.FileStream fileStream = null;
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
			string text = "";
			for (int i = 0; i < this.lv_list_Rules.Items.Count; i++)
			{
				text = text + this.lv_list_Rules.Items[i].SubItems[1].Text + "龖";
			}
			try
			{
				hashtable.Add(1, text);
				fileStream = new System.IO.FileStream(this.ConfigPath + ".dll", System.IO.FileMode.Create);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				binaryFormatter.Serialize(fileStream, hashtable);
				fileStream.Flush();
			}
			catch (System.Exception)
			{
				throw;
			}
			finally
			{
				try
				{
					fileStream.Close();
				}
				catch (System.Exception)
				{
				}
				this.Get_Rules();
			}
		}
		public void UpdateFunc()
		{
			try
			{
				this.lv_list_Rules.SelectedItems[0].SubItems[1].Text = this.txt_FuncName.Text;
				this.AddOrUpdateOrDelFunc();
			}
			catch (System.Exception)
			{
				throw;
			}
		}
		private void button3_Click(object sender, System.EventArgs e)
		{
			if (this.txt_FuncName.Text == "")
			{
				System.Windows.Forms.MessageBox.Show("请输入规则", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
			try
			{
				this.UpdateFunc();
				System.Windows.Forms.MessageBox.Show("修改成功", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("修改失败", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}
		private void lv_list_Rules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lv_list_Rules.SelectedItems.Count > 0)
			{
				this.txt_FuncName.Text = this.lv_list_Rules.SelectedItems[0].SubItems[1].Text;
			}
		}
		private void 刷新ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Get_Rules();
		}
		private void 删除ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.lv_list_Rules.SelectedItems.Count > 0)
			{
				try
				{
					this.lv_list_Rules.SelectedItems[0].Remove();
					this.AddOrUpdateOrDelFunc();
				}
				catch (System.Exception)
				{
					System.Windows.Forms.MessageBox.Show("删除失败", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
		}
		private void rb_php_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rb_php.Checked)
			{
				this.lv_list_Rules.Items.Clear();
				_ScanType = "php";
				this.ConfigPath = System.Windows.Forms.Application.StartupPath + "\\config\\" + _ScanType;
				this.Get_Rules();
			}
		}
		private void rb_asp_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rb_asp.Checked)
			{
				this.lv_list_Rules.Items.Clear();
				_ScanType = "asp";
				this.ConfigPath = System.Windows.Forms.Application.StartupPath + "\\config\\" + _ScanType;
				this.Get_Rules();
			}
		}
		private void rb_jsp_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rb_jsp.Checked)
			{
				this.lv_list_Rules.Items.Clear();
				_ScanType = "jsp";
				this.ConfigPath = System.Windows.Forms.Application.StartupPath + "\\config\\" + _ScanType;
				this.Get_Rules();
			}
		}
		private void rb_aspx_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rb_aspx.Checked)
			{
				this.lv_list_Rules.Items.Clear();
				_ScanType = "aspx";
				this.ConfigPath = System.Windows.Forms.Application.StartupPath + "\\config\\" + _ScanType;
				this.Get_Rules();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rb_aspx = new System.Windows.Forms.RadioButton();
			this.rb_jsp = new System.Windows.Forms.RadioButton();
			this.rb_asp = new System.Windows.Forms.RadioButton();
			this.rb_php = new System.Windows.Forms.RadioButton();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.txt_FuncName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lv_list_Rules = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.rb_aspx);
			this.groupBox1.Controls.Add(this.rb_jsp);
			this.groupBox1.Controls.Add(this.rb_asp);
			this.groupBox1.Controls.Add(this.rb_php);
			this.groupBox1.Controls.Add(this.button3);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.txt_FuncName);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.lv_list_Rules);
			this.groupBox1.Location = new System.Drawing.Point(12, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(445, 328);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "特征码";
			this.rb_aspx.AutoSize = true;
			this.rb_aspx.Location = new System.Drawing.Point(140, 293);
			this.rb_aspx.Name = "rb_aspx";
			this.rb_aspx.Size = new System.Drawing.Size(47, 16);
			this.rb_aspx.TabIndex = 8;
			this.rb_aspx.TabStop = true;
			this.rb_aspx.Text = "aspx";
			this.rb_aspx.UseVisualStyleBackColor = true;
			this.rb_aspx.CheckedChanged += new System.EventHandler(this.rb_aspx_CheckedChanged);
			this.rb_jsp.AutoSize = true;
			this.rb_jsp.Location = new System.Drawing.Point(95, 292);
			this.rb_jsp.Name = "rb_jsp";
			this.rb_jsp.Size = new System.Drawing.Size(41, 16);
			this.rb_jsp.TabIndex = 8;
			this.rb_jsp.TabStop = true;
			this.rb_jsp.Text = "jsp";
			this.rb_jsp.UseVisualStyleBackColor = true;
			this.rb_jsp.CheckedChanged += new System.EventHandler(this.rb_jsp_CheckedChanged);
			this.rb_asp.AutoSize = true;
			this.rb_asp.Location = new System.Drawing.Point(55, 292);
			this.rb_asp.Name = "rb_asp";
			this.rb_asp.Size = new System.Drawing.Size(41, 16);
			this.rb_asp.TabIndex = 8;
			this.rb_asp.TabStop = true;
			this.rb_asp.Text = "asp";
			this.rb_asp.UseVisualStyleBackColor = true;
			this.rb_asp.CheckedChanged += new System.EventHandler(this.rb_asp_CheckedChanged);
			this.rb_php.AutoSize = true;
			this.rb_php.Checked = true;
			this.rb_php.Location = new System.Drawing.Point(10, 291);
			this.rb_php.Name = "rb_php";
			this.rb_php.Size = new System.Drawing.Size(41, 16);
			this.rb_php.TabIndex = 8;
			this.rb_php.TabStop = true;
			this.rb_php.Text = "php";
			this.rb_php.UseVisualStyleBackColor = true;
			this.rb_php.CheckedChanged += new System.EventHandler(this.rb_php_CheckedChanged);
			this.button3.Location = new System.Drawing.Point(273, 291);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 7;
			this.button3.Text = " 修 改 ";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			this.button2.Location = new System.Drawing.Point(354, 291);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 6;
			this.button2.Text = " 添 加 ";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.txt_FuncName.Location = new System.Drawing.Point(55, 254);
			this.txt_FuncName.Name = "txt_FuncName";
			this.txt_FuncName.Size = new System.Drawing.Size(374, 21);
			this.txt_FuncName.TabIndex = 2;
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 257);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "特征码：";
			this.lv_list_Rules.BackgroundImage = global::特征码配置.Properties.Resources.bg5855;
			this.lv_list_Rules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2
			});
			this.lv_list_Rules.ContextMenuStrip = this.contextMenuStrip1;
			this.lv_list_Rules.FullRowSelect = true;
			this.lv_list_Rules.GridLines = true;
			this.lv_list_Rules.Location = new System.Drawing.Point(10, 20);
			this.lv_list_Rules.Name = "lv_list_Rules";
			this.lv_list_Rules.Size = new System.Drawing.Size(423, 224);
			this.lv_list_Rules.TabIndex = 0;
			this.lv_list_Rules.UseCompatibleStateImageBehavior = false;
			this.lv_list_Rules.View = System.Windows.Forms.View.Details;
			this.lv_list_Rules.SelectedIndexChanged += new System.EventHandler(this.lv_list_Rules_SelectedIndexChanged);
			this.columnHeader1.Text = "ID";
			this.columnHeader1.Width = 40;
			this.columnHeader2.Text = "特征码";
			this.columnHeader2.Width = 365;
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.刷新ToolStripMenuItem,
				this.删除ToolStripMenuItem
			});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(105, 48);
			this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
			this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
			this.刷新ToolStripMenuItem.Text = "刷 新";
			this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
			this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
			this.删除ToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
			this.删除ToolStripMenuItem.Text = "删 除";
			this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackgroundImage = global::特征码配置.Properties.Resources.bg5855;
			base.ClientSize = new System.Drawing.Size(473, 348);
			base.Controls.Add(this.groupBox1);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			this.MaximizeBox = false;
			base.MaximumSize = new System.Drawing.Size(489, 386);
			base.MinimumSize = new System.Drawing.Size(489, 386);
			base.Name = "Form1";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "新宇特征码管理工具";
			base.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
