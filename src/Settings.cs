/*
 * Edits two settings: the threads per zone, from 1 to 20, which other code reads through the
 * public control, and an ordered map from zone to a pause in whole seconds. Add and Remove change
 * the map first and then rebuild the list from it. That keeps the list's indexes in the map's
 * order, which Remove relies on.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>
	/// The threads each zone is split into, and the zones whose queries are made one at a time
	/// with a pause between them.
	/// </summary>
	public class Settings : Form
	{
		private Label labelThreads;
		public NumericUpDown numericUpDownThreadsPerZone;
		private GroupBox groupBoxTimeOut;
		private ListBox listBoxZones;
		private Label labelZone;
		private TextBox textBoxZone;
		private Label labelTimeOut;
		private NumericUpDown numericUpDownTimeOut;
		private Button buttonAddZone;
		private Button buttonRemoveZone;
		private Button buttonOk;
		private Button buttonCancel;
		/// <summary>Zone name -> seconds between two queries of that zone.</summary>
		public OrderedDictionary dictTimeOutZones = new OrderedDictionary();

		public Settings()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelThreads = new Label();
			this.numericUpDownThreadsPerZone = new NumericUpDown();
			this.groupBoxTimeOut = new GroupBox();
			this.listBoxZones = new ListBox();
			this.labelZone = new Label();
			this.textBoxZone = new TextBox();
			this.labelTimeOut = new Label();
			this.numericUpDownTimeOut = new NumericUpDown();
			this.buttonAddZone = new Button();
			this.buttonRemoveZone = new Button();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 156, 300);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 245, 300);
			((System.ComponentModel.ISupportInitialize)this.numericUpDownThreadsPerZone).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownTimeOut).BeginInit();
			this.groupBoxTimeOut.SuspendLayout();
			this.SuspendLayout();
			this.labelThreads.AutoSize = true;
			this.labelThreads.Location = new Point(12, 14);
			this.labelThreads.Text = "Threads per zone";
			this.numericUpDownThreadsPerZone.Location = new Point(120, 12);
			this.numericUpDownThreadsPerZone.Maximum = new decimal(20);
			this.numericUpDownThreadsPerZone.Minimum = new decimal(1);
			this.numericUpDownThreadsPerZone.Size = new Size(60, 20);
			this.numericUpDownThreadsPerZone.Value = new decimal(5);
			this.groupBoxTimeOut.Controls.Add(this.listBoxZones);
			this.groupBoxTimeOut.Controls.Add(this.labelZone);
			this.groupBoxTimeOut.Controls.Add(this.textBoxZone);
			this.groupBoxTimeOut.Controls.Add(this.labelTimeOut);
			this.groupBoxTimeOut.Controls.Add(this.numericUpDownTimeOut);
			this.groupBoxTimeOut.Controls.Add(this.buttonAddZone);
			this.groupBoxTimeOut.Controls.Add(this.buttonRemoveZone);
			this.groupBoxTimeOut.Location = new Point(12, 44);
			this.groupBoxTimeOut.Size = new Size(316, 244);
			this.groupBoxTimeOut.Text = "Pause between queries of a zone";
			this.listBoxZones.Location = new Point(10, 20);
			this.listBoxZones.Size = new Size(150, 212);
			this.labelZone.AutoSize = true;
			this.labelZone.Location = new Point(170, 20);
			this.labelZone.Text = "Zone";
			this.textBoxZone.Location = new Point(170, 38);
			this.textBoxZone.Size = new Size(136, 20);
			this.labelTimeOut.AutoSize = true;
			this.labelTimeOut.Location = new Point(170, 66);
			this.labelTimeOut.Text = "Seconds";
			this.numericUpDownTimeOut.Location = new Point(170, 84);
			this.numericUpDownTimeOut.Maximum = new decimal(3600);
			this.numericUpDownTimeOut.Minimum = new decimal(1);
			this.numericUpDownTimeOut.Size = new Size(60, 20);
			this.numericUpDownTimeOut.Value = new decimal(2);
			this.buttonAddZone.Location = new Point(170, 116);
			this.buttonAddZone.Size = new Size(136, 23);
			this.buttonAddZone.Text = "Add";
			this.buttonAddZone.UseVisualStyleBackColor = true;
			this.buttonAddZone.Click += new EventHandler(this.OnAddZoneClick);
			this.buttonRemoveZone.Location = new Point(170, 145);
			this.buttonRemoveZone.Size = new Size(136, 23);
			this.buttonRemoveZone.Text = "Remove";
			this.buttonRemoveZone.UseVisualStyleBackColor = true;
			this.buttonRemoveZone.Click += new EventHandler(this.OnRemoveZoneClick);
			DialogStyle.Apply(this, this.buttonOk, this.buttonCancel);
			this.ClientSize = new Size(340, 337);
			this.Controls.Add(this.labelThreads);
			this.Controls.Add(this.numericUpDownThreadsPerZone);
			this.Controls.Add(this.groupBoxTimeOut);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Text = "Settings";
			((System.ComponentModel.ISupportInitialize)this.numericUpDownThreadsPerZone).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownTimeOut).EndInit();
			this.groupBoxTimeOut.ResumeLayout(false);
			this.groupBoxTimeOut.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Adds the zone's pause, or changes it when the zone is listed already.</summary>
		private void OnAddZoneClick(object sender, EventArgs e)
		{
			// Normalizes the typed zone, so " .COM" becomes "com". Re-adding a zone in another
			// form then changes its pause instead of adding a second entry.
			string zone = textBoxZone.Text.Trim().TrimStart('.').ToLower();
			if (string.IsNullOrEmpty(zone))
				return;
			dictTimeOutZones[zone] = (int)numericUpDownTimeOut.Value;
			textBoxZone.Text = "";
			ListZones();
		}

		private void OnRemoveZoneClick(object sender, EventArgs e)
		{
			if (listBoxZones.SelectedIndex < 0)
				return;
			// Removes by position, which is correct only because ListZones lists the entries in
			// the map's order.
			dictTimeOutZones.RemoveAt(listBoxZones.SelectedIndex);
			ListZones();
		}

		private void ListZones()
		{
			listBoxZones.Items.Clear();
			foreach (DictionaryEntry entry in dictTimeOutZones)
				listBoxZones.Items.Add(entry.Key + " - " + entry.Value + " s");
		}
	}
}
