using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
namespace BulkDomainWhois
{
    public class About : System.Windows.Forms.Form
    {
        public About()
        {
            try
            {
                InitializeComponent();
                this.labelVersion.Text = Globals.Version;
                this.labelSystemId.Text = Protection.SystemID;
                this.labelRegKey.Text = Protection.RegKey; 
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(false);
                return;
            }
            try
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(true);
            }
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
            this.buttonClose = new Button();
            this.labelVersion = new Label();
            this.labelVersionStatic = new Label();
            this.labelSystemIdStatic = new Label();
            this.labelRegKeyStatic = new Label();
            this.labelSystemId = new Label();
            this.labelRegKey = new Label();
            this.labelName = new Label();
            this.pictureBox1 = new PictureBox();
            this.linkLabelSupportMail = new LinkLabel();
            this.labelAboutSupportMail = new Label();
            this.linkLabelDevUrl = new LinkLabel();
            this.labelAboutDevHomePage = new Label();
            this.linkLabelHomeUrl = new LinkLabel();
            this.labelAboutHomePage = new Label();
            this.labelCopyrightLogo = new Label();
            this.pictureBox2 = new PictureBox();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            base.SuspendLayout();
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(126, 329);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(87, 29);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = Color.Transparent;
            this.labelVersion.Location = new Point(285, 40);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(33, 13);
            this.labelVersion.TabIndex = 5;
            this.labelVersion.Text = "1.0.1";
            this.labelVersionStatic.AutoSize = true;
            this.labelVersionStatic.BackColor = Color.Transparent;
            this.labelVersionStatic.Location = new Point(239, 40);
            this.labelVersionStatic.Name = "labelVersionStatic";
            this.labelVersionStatic.Size = new Size(49, 13);
            this.labelVersionStatic.TabIndex = 4;
            this.labelVersionStatic.Text = "Version: ";
            this.labelSystemIdStatic.AutoSize = true;
            this.labelSystemIdStatic.Location = new Point(65, 112);
            this.labelSystemIdStatic.Name = "labelSystemIdStatic";
            this.labelSystemIdStatic.Size = new Size(60, 13);
            this.labelSystemIdStatic.TabIndex = 3;
            this.labelSystemIdStatic.Text = "System ID:";
            this.labelRegKeyStatic.AutoSize = true;
            this.labelRegKeyStatic.Location = new Point(36, 135);
            this.labelRegKeyStatic.Name = "labelRegKeyStatic";
            this.labelRegKeyStatic.Size = new Size(89, 13);
            this.labelRegKeyStatic.TabIndex = 4;
            this.labelRegKeyStatic.Text = "Registration key:";
            this.labelSystemId.AutoSize = true;
            this.labelSystemId.Location = new Point(131, 112);
            this.labelSystemId.Name = "labelSystemId";
            this.labelSystemId.Size = new Size(0, 13);
            this.labelSystemId.TabIndex = 5;
            this.labelRegKey.AutoSize = true;
            this.labelRegKey.Location = new Point(131, 135);
            this.labelRegKey.Name = "labelRegKey";
            this.labelRegKey.Size = new Size(0, 13);
            this.labelRegKey.TabIndex = 6;
            this.labelName.AutoSize = true;
            this.labelName.Font = new Font("Tahoma", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.labelName.Location = new Point(67, 72);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(203, 23);
            this.labelName.TabIndex = 7;
            this.labelName.Text = "Domain Whois Checker";
            this.pictureBox1.Location = new Point(77, 257);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(178, 34);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.linkLabelSupportMail.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabelSupportMail.BackColor = Color.Transparent;
            this.linkLabelSupportMail.Location = new Point(125, 219);
            this.linkLabelSupportMail.Name = "linkLabelSupportMail";
            this.linkLabelSupportMail.Size = new Size(178, 23);
            this.linkLabelSupportMail.TabIndex = 33;
            this.linkLabelSupportMail.TabStop = true;
            this.linkLabelSupportMail.Text = "support@drasalin.com";
            this.linkLabelSupportMail.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabelSupportMail.LinkClicked += this.OnSupportMailClick;
            this.labelAboutSupportMail.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelAboutSupportMail.BackColor = Color.Transparent;
            this.labelAboutSupportMail.Location = new Point(-57, 219);
            this.labelAboutSupportMail.Name = "labelAboutSupportMail";
            this.labelAboutSupportMail.Size = new Size(182, 23);
            this.labelAboutSupportMail.TabIndex = 32;
            this.labelAboutSupportMail.Text = "Support email:";
            this.labelAboutSupportMail.TextAlign = ContentAlignment.MiddleRight;
            this.linkLabelDevUrl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabelDevUrl.BackColor = Color.Transparent;
            this.linkLabelDevUrl.Location = new Point(125, 196);
            this.linkLabelDevUrl.Name = "linkLabelDevUrl";
            this.linkLabelDevUrl.Size = new Size(180, 23);
            this.linkLabelDevUrl.TabIndex = 31;
            this.linkLabelDevUrl.TabStop = true;
            this.linkLabelDevUrl.Text = "http://www.drasalin.com";
            this.linkLabelDevUrl.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabelDevUrl.LinkClicked += this.OnDevHomePage;
            this.labelAboutDevHomePage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelAboutDevHomePage.BackColor = Color.Transparent;
            this.labelAboutDevHomePage.Location = new Point(-72, 196);
            this.labelAboutDevHomePage.Name = "labelAboutDevHomePage";
            this.labelAboutDevHomePage.Size = new Size(197, 23);
            this.labelAboutDevHomePage.TabIndex = 30;
            this.labelAboutDevHomePage.Text = "Development:";
            this.labelAboutDevHomePage.TextAlign = ContentAlignment.MiddleRight;
            this.linkLabelHomeUrl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabelHomeUrl.BackColor = Color.Transparent;
            this.linkLabelHomeUrl.Location = new Point(125, 173);
            this.linkLabelHomeUrl.Name = "linkLabelHomeUrl";
            this.linkLabelHomeUrl.Size = new Size(210, 23);
            this.linkLabelHomeUrl.TabIndex = 29;
            this.linkLabelHomeUrl.TabStop = true;
            this.linkLabelHomeUrl.Text = "http://www.product-home.example";
            this.linkLabelHomeUrl.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabelHomeUrl.LinkClicked += this.OnClickHomePage;
            this.labelAboutHomePage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelAboutHomePage.BackColor = Color.Transparent;
            this.labelAboutHomePage.Location = new Point(-57, 173);
            this.labelAboutHomePage.Name = "labelAboutHomePage";
            this.labelAboutHomePage.Size = new Size(182, 23);
            this.labelAboutHomePage.TabIndex = 28;
            this.labelAboutHomePage.Text = "Home Page:";
            this.labelAboutHomePage.TextAlign = ContentAlignment.MiddleRight;
            this.labelCopyrightLogo.AutoSize = true;
            this.labelCopyrightLogo.Location = new Point(91, 303);
            this.labelCopyrightLogo.Name = "labelCopyrightLogo";
            this.labelCopyrightLogo.Size = new Size(151, 13);
            this.labelCopyrightLogo.TabIndex = 34;
            this.labelCopyrightLogo.Text = "© 2014-2015 DrasaLin";
            this.pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox2.BackColor = Color.LightCyan;
            this.pictureBox2.BackgroundImage = (Image)resources.GetObject("pictureBox2.BackgroundImage");
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            this.pictureBox2.Location = new Point(2, 2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(73, 51);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 35;
            this.pictureBox2.TabStop = false;
            base.AcceptButton = this.buttonClose;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightCyan;
            base.ClientSize = new Size(336, 370);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.labelVersion);
            base.Controls.Add(this.labelCopyrightLogo);
            base.Controls.Add(this.labelVersionStatic);
            base.Controls.Add(this.linkLabelSupportMail);
            base.Controls.Add(this.labelAboutSupportMail);
            base.Controls.Add(this.linkLabelDevUrl);
            base.Controls.Add(this.labelAboutDevHomePage);
            base.Controls.Add(this.linkLabelHomeUrl);
            base.Controls.Add(this.labelAboutHomePage);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.labelRegKey);
            base.Controls.Add(this.labelSystemId);
            base.Controls.Add(this.labelRegKeyStatic);
            base.Controls.Add(this.labelSystemIdStatic);
            base.Controls.Add(this.buttonClose);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "About";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        private void OnClickHomePage(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.product-home.example/");
        }
        private void OnDevHomePage(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.drasalin.com/");
        }
        private void OnSupportMailClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("mailto:support@drasalin.com");
        }
        private Button buttonClose;
        private Label labelVersionStatic;
        private Label labelSystemIdStatic;
        private Label labelRegKeyStatic;
        private Label labelVersion;
        private Label labelSystemId;
        private Label labelRegKey;
        private Label labelName;
        private PictureBox pictureBox1;
        private LinkLabel linkLabelSupportMail;
        private Label labelAboutSupportMail;
        private LinkLabel linkLabelDevUrl;
        private Label labelAboutDevHomePage;
        private LinkLabel linkLabelHomeUrl;
        private Label labelAboutHomePage;
        private Label labelCopyrightLogo;
        private PictureBox pictureBox2;
        private System.ComponentModel.Container components = null;
    }
}
