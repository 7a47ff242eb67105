/*
 * Keeps a list of domain names in a grid and checks each against whois servers over TCP port 43.
 * Names arrive from typed lists, text files, CSV, web import, generated zone lists or a saved
 * project. Each passes through AddDomain into mainDic, grouped by zone, and gets a grid row that
 * its Domain object keeps. Start runs StartCheckDomains on its own thread, which starts a thread
 * per zone and worker threads below those; each worker calls ProcessDomain, which queries a random
 * server of the zone through RawQuery and hands the reply back to the window through
 * InvokeWhileOpen. The static workinThreadCount counts every such thread, and the call that brings
 * it to zero runs WorkDone, while bStop tells every worker to quit and bChanged tracks unsaved
 * edits.
 */
namespace BulkDomainWhois
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Zone name to (domain name to Domain). The inner key is the exact name, so a name appears
        /// once per zone and case-different spellings count as different names. AddDomain is the
        /// only adder, RemoveDomain removes and OnNewClick clears, and each zone key becomes one
        /// thread in StartCheckDomains.
        /// </summary>
        public Dictionary<string, Dictionary<string, Domain>> mainDic;

        /// <summary>
        /// Server name to whether a timed zone holds that server right now. Only
        /// ProcessPerZoneWithTimeout reads and writes it, always with the dictionary itself as the
        /// lock, and StartCheckDomains clears it when a run begins.
        /// </summary>
        public Dictionary<string, bool> timeoutDic;

        /// <summary>
        /// Path handed in through ShellOpenFileName; OnMainWindowLoad opens it when it is neither
        /// null nor empty.
        /// </summary>
        public static string m_ShellOpenFileName = null;

        /// <summary>
        /// Path of the current project, null for a new one. OpenFile sets it only after every row
        /// was read, OnSaveAs sets it from the dialog, and OnSave falls back to Save As while it is
        /// empty.
        /// </summary>
        public string fileName;

        /// <summary>
        /// Set by AddDomain, RemoveDomain and each written check result; cleared by SaveFile,
        /// OpenFile and OnNewClick. CheckFile enables Save from it, and New, Open and closing ask
        /// to save while it is true.
        /// </summary>
        public bool bChanged;

        /// <summary>
        /// Names AddDomain refused because their zone has no server group; CheckUnsupportedZones
        /// reports the number and resets it to zero.
        /// </summary>
        public int iExcludedDomainCount;

        /// <summary>
        /// Each refused zone once, kept and reset together with iExcludedDomainCount.
        /// </summary>
        public StringCollection colUnsupportedZones;

        /// <summary>
        /// Changed only through Interlocked in PlusThreadCount and MinusThreadCount. It counts the
        /// dispatcher, zone threads and workers, so zero means no check is running.
        /// </summary>
        public static int workinThreadCount;

        public object boxedWorkinThreadCount;

        /// <summary>
        /// Set by Stop and by closing the window, cleared by Start; every worker loop and
        /// ProcessDomain test it before each domain.
        /// </summary>
        private bool bStop;

        /// <summary>
        /// Set once, in OnAppClosing after the save prompt lets the window close; from then on
        /// InvokeWhileOpen drops every write from a worker.
        /// </summary>
        private bool bClosed;

        private ToolStripSeparator toolStripSeparator3;

        private ToolStripButton toolStripButtonSettings;

        private ToolStripSeparator toolStripSeparator4;

        private ToolStripDropDownButton toolStripDropDownButtonExport;

        private ToolStripMenuItem availableDomainsToolStripMenuItem;

        private ToolStripMenuItem showListToolStripMenuItem;

        private ToolStripMenuItem saveInTextFileToolStripMenuItem;

        private SaveFileDialog saveFileDialogText;

        private ToolStripStatusLabel toolStripStatusLabel;

        private ToolStripSeparator toolStripSeparator6;

        private ToolStripButton toolStripButtonRegistration;

        private ToolStripButton toolStripButtonAbout;

        private ImageList imageListToolBar;

        private ToolStripMenuItem fileToolStripMenuItem;

        private ToolStripMenuItem newToolStripMenuItem;

        private ToolStripMenuItem openToolStripMenuItem;

        private ToolStripMenuItem addToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator7;

        private ToolStripMenuItem exportToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator8;

        private ToolStripMenuItem exitToolStripMenuItem;

        private ToolStripMenuItem availableDomainsToolStripMenuItem1;

        private ToolStripMenuItem showListToolStripMenuItem1;

        private ToolStripMenuItem saveInTextFileToolStripMenuItem1;

        private ToolStripSeparator toolStripSeparator9;

        private ToolStripMenuItem allToolStripMenuItem1;

        private ToolStripMenuItem editToolStripMenuItem;

        private ToolStripMenuItem helpToolStripMenuItem;

        private ToolStripMenuItem onlineHelpToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator10;

        private ToolStripMenuItem registrationToolStripMenuItem;

        private ToolStripSeparator toolStripSeparatorMenuReg;

        private ToolStripMenuItem aboutToolStripMenuItem;

        private ToolStripMenuItem checkAllZonesToolStripMenuItem;

        private ToolStripMenuItem saveAsToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator12;

        private ToolStripMenuItem filterToolStripMenuItem;

        private ToolStripMenuItem findToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator13;

        private ToolStripMenuItem importToolStripMenuItem;

        private ToolStripMenuItem textFileToolStripMenuItem;

        private ToolStripMenuItem cSVToolStripMenuItem;

        private ToolStripMenuItem fromInternetToolStripMenuItem;

        private SaveFileDialog saveFileDialog;

        private OpenFileDialog openFileDialog;

        private ToolStripButton toolStripButtonSave;

        private ToolStripSeparator toolStripSeparator14;

        private ToolStripSeparator toolStripSeparatorReg;

        private PictureBox pictureBox1;

        /// <summary>
        /// Panel1 holds the filter controls and starts collapsed; Panel2 holds the grid.
        /// </summary>
        private SplitContainer splitContainer;

        private Button buttonFilterTable;

        private Label label2;

        private TextBox textBoxDomainFilter;

        private Label label1;

        private Button buttonRemoveFilter;

        /// <summary>
        /// Disabled until ShowResults fills a row, and disabled again by New.
        /// </summary>
        private CheckBox checkBoxPotentialExpired;

        private Button buttonCloseFilter;

        private ToolStripDropDownButton toolStripSplitButtonImport;

        private ToolStripMenuItem textFileToolStripMenuItem1;

        private ToolStripMenuItem commaSeparatedValueToolStripMenuItem;

        private ToolStripMenuItem fromInterntetToolStripMenuItem;

        private DataGridViewTextBoxColumn ColumnDomain;

        private DataGridViewTextBoxColumn ColumnStatus;

        private DataGridViewTextBoxColumn ColumnWhoisServer;

        private DataGridViewTextBoxColumn ColumnCreationDate;

        private DataGridViewTextBoxColumn ColumnExpirationDate;

        private DataGridViewTextBoxColumn ColumnLastUpdated;

        private DataGridViewTextBoxColumn ColumnDaysLeft;

        private DataGridViewTextBoxColumn ColumnAge;

        private ToolStripButton toolStripButtonFilter;

        private Label labelDaysLeft;

        private CheckBox checkBoxAge;

        private CheckBox checkBoxDeysLeft;

        private NumericUpDown numericUpDownAge;

        private NumericUpDown numericUpDownDaysLeft;

        private Label labelAge;

        private ToolStripProgressBar toolStripProgressBar;

        private ToolStripMenuItem toolStripMenuItem1;

        private ToolStripMenuItem cSVToolStripMenuItem1;

        private ToolStripSeparator toolStripSeparator1;

        private SaveFileDialog exportFileDialog;

        private ToolStripMenuItem cSVToolStripMenuItem2;

        private ToolStripSeparator toolStripSeparator15;

        private ToolStripMenuItem optionsToolStripMenuItem;

        private ToolStripMenuItem serversToolStripMenuItem;

        private ToolStripSeparator toolStripSeparator5;

        private ToolStripMenuItem settingsToolStripMenuItem;

        private ToolStrip toolStrip1;

        private StatusStrip statusStrip1;

        private MenuStrip menuStrip;

        /// <summary>
        /// Columns 0 to 7 are domain, status, whois server, creation, expiration, last updated,
        /// days left and age; every Cells[n] in this class depends on that order.
        /// </summary>
        private DataGridView dataGridView;

        private ToolStripButton toolStripButtonNew;

        private ToolStripButton toolStripButtonOpen;

        private ToolStripButton toolStripButtonAdd;

        /// <summary>
        /// These dialogs are created once in the constructor and reused for every opening, so state
        /// they do not clear themselves carries over; Dispose disposes them with the window.
        /// </summary>
        private DlgAddDomains dlgAddDomains;

        /// <summary>
        /// Its listViewServers has one group per supported zone, keyed by the zone name, whose
        /// items are server names; an item's second subitem, when present, is a key into parserDic.
        /// </summary>
        private DlgServers dlgServers;

        private ImportfromInternet dlgImportFromInternet;

        /// <summary>
        /// Supplies numericUpDownThreadsPerZone and dictTimeOutZones, which maps a zone to its
        /// pause in seconds.
        /// </summary>
        private Settings dlgSettings;

        private DlgShowList dlgShowList;

        private CheckAllZones dlgCheckAllZones;

        /// <summary>
        /// The dispatcher thread that OnStartClick starts on StartCheckDomains.
        /// </summary>
        private Thread thread;

        private Registration registrationDlg;

        private About aboutDlg;

        private OrderedDictionary dictTimeOut;

        private ImportCSV dlgImportCSV;

        private DlgExportCSV dlgExportCSV;

        private DlgProgress dlgProgress;

        private DlgUnsupportedZones dlgUnsupportedZones;

        private ToolStripButton toolStripButtonServers;

        private OpenFileDialog openFileDialogDomainsText;

        /// <summary>
        /// Its Text of "Start", "Stop" or "Stopping" also serves as the run state that OnStartClick
        /// and OnColumnHeaderClick test.
        /// </summary>
        private ToolStripButton toolStripButtonStart;

        private ToolStripSeparator toolStripSeparator2;

        private IContainer components;

        public Form1()
        {
            // Runs before any control exists, ahead of InitializeComponent.
            Globals.SetBWPToRegistry();
            // Must come before anything below touches a control, such as hiding the registration
            // items.
            this.InitializeComponent();
            this.dlgAddDomains = new DlgAddDomains();
            this.dlgServers = new DlgServers();
            this.dlgShowList = new DlgShowList();
            this.dlgImportCSV = new ImportCSV();
            this.dlgExportCSV = new DlgExportCSV();
            this.dlgProgress = new DlgProgress();
            this.dlgSettings = new Settings();
            this.bStop = false;
            this.registrationDlg = new Registration();
            this.aboutDlg = new About();
            this.dlgCheckAllZones = new CheckAllZones();
            this.dictTimeOut = new OrderedDictionary();
            this.timeoutDic = new Dictionary<string, bool>(1);
            // When registered, the registration button, menu item and both separators are hidden;
            // OnClickRegistration does the same after its dialog closes.
            if (Protection.Registered)
            {
                this.toolStripButtonRegistration.Visible = false;
                this.toolStripSeparatorReg.Visible = false;
                this.registrationToolStripMenuItem.Visible = false;
                this.toolStripSeparatorMenuReg.Visible = false;
            }

            this.mainDic = new Dictionary<string, Dictionary<string, Domain>>();
            // The count is static, so a new window starts it from zero.
            Form1.workinThreadCount = 0;
            this.boxedWorkinThreadCount = Form1.workinThreadCount;
            this.dlgImportFromInternet = new ImportfromInternet();
            // The import dialog is given the servers list's group collection, so it sees the same
            // zones as dlgServers; dlgServers has to be created first.
            this.dlgImportFromInternet.Groups = this.dlgServers.listViewServers.Groups;
            // With fileName still null, this sets the bare application title and, as bChanged is
            // false, disables Save.
            this.CheckFile();
            this.bChanged = false;
            this.dlgUnsupportedZones = new DlgUnsupportedZones();
            this.iExcludedDomainCount = 0;
            this.colUnsupportedZones = new StringCollection();
        }

        /// <summary>
        /// Write-only, and read by OnMainWindowLoad, so it has to be set before the window loads to
        /// have any effect.
        /// </summary>
        public static string ShellOpenFileName
        {
            set
            {
                Form1.m_ShellOpenFileName = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // components owns imageListToolBar, which InitializeComponent created with it.
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }

                    // The dialogs go with the window while the program still runs: a dialog left to
                    // its finalizer lays itself out again for the message boxes it owned, after
                    // their fonts are gone.
                    foreach (Form dialog in new Form[] { this.dlgAddDomains, this.dlgServers, this.dlgShowList, this.dlgImportCSV, this.dlgExportCSV, this.dlgProgress, this.dlgSettings, this.registrationDlg, this.aboutDlg, this.dlgCheckAllZones, this.dlgImportFromInternet, this.dlgUnsupportedZones })
                    {
                        dialog.Dispose();
                    }
                }
                finally
                {
                    // In finally, so the window itself is released even when disposing a dialog
                    // throws.
                    base.Dispose(true);
                }
            }
            else
            {
                // From the finalizer only the base runs, since managed objects such as the dialogs
                // may already be finalized.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Builds the controls and wires their events: Load opens a shell-given file, FormClosing
        /// runs the save prompt, and the grid's UserDeletingRow, RowsRemoved and
        /// ColumnHeaderMouseClick keep mainDic in step. Start and Filter begin disabled until
        /// CheckDataGridDomains sees rows. AllowUserToAddRows is false, so the grid has no
        /// placeholder row and Rows.Count is exactly the number of domains, which SaveFile and
        /// every row loop rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Form1));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonNew = new ToolStripButton();
            this.toolStripButtonOpen = new ToolStripButton();
            this.toolStripButtonSave = new ToolStripButton();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.toolStripButtonAdd = new ToolStripButton();
            this.toolStripButtonFilter = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonStart = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonServers = new ToolStripButton();
            this.toolStripButtonSettings = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripSplitButtonImport = new ToolStripDropDownButton();
            this.textFileToolStripMenuItem1 = new ToolStripMenuItem();
            this.commaSeparatedValueToolStripMenuItem = new ToolStripMenuItem();
            this.fromInterntetToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripDropDownButtonExport = new ToolStripDropDownButton();
            this.cSVToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.availableDomainsToolStripMenuItem = new ToolStripMenuItem();
            this.showListToolStripMenuItem = new ToolStripMenuItem();
            this.saveInTextFileToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonRegistration = new ToolStripButton();
            this.toolStripSeparatorReg = new ToolStripSeparator();
            this.toolStripButtonAbout = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.toolStripProgressBar = new ToolStripProgressBar();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.textFileToolStripMenuItem = new ToolStripMenuItem();
            this.cSVToolStripMenuItem = new ToolStripMenuItem();
            this.fromInternetToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.cSVToolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripSeparator15 = new ToolStripSeparator();
            this.availableDomainsToolStripMenuItem1 = new ToolStripMenuItem();
            this.showListToolStripMenuItem1 = new ToolStripMenuItem();
            this.saveInTextFileToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.allToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.findToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.checkAllZonesToolStripMenuItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.serversToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.onlineHelpToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.registrationToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparatorMenuReg = new ToolStripSeparator();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.dataGridView = new DataGridView();
            this.ColumnDomain = new DataGridViewTextBoxColumn();
            this.ColumnStatus = new DataGridViewTextBoxColumn();
            this.ColumnWhoisServer = new DataGridViewTextBoxColumn();
            this.ColumnCreationDate = new DataGridViewTextBoxColumn();
            this.ColumnExpirationDate = new DataGridViewTextBoxColumn();
            this.ColumnLastUpdated = new DataGridViewTextBoxColumn();
            this.ColumnDaysLeft = new DataGridViewTextBoxColumn();
            this.ColumnAge = new DataGridViewTextBoxColumn();
            this.openFileDialogDomainsText = new OpenFileDialog();
            this.saveFileDialogText = new SaveFileDialog();
            this.imageListToolBar = new ImageList(this.components);
            this.saveFileDialog = new SaveFileDialog();
            this.openFileDialog = new OpenFileDialog();
            this.pictureBox1 = new PictureBox();
            this.splitContainer = new SplitContainer();
            this.checkBoxAge = new CheckBox();
            this.checkBoxDeysLeft = new CheckBox();
            this.numericUpDownAge = new NumericUpDown();
            this.numericUpDownDaysLeft = new NumericUpDown();
            this.checkBoxPotentialExpired = new CheckBox();
            this.buttonCloseFilter = new Button();
            this.buttonRemoveFilter = new Button();
            this.buttonFilterTable = new Button();
            this.label2 = new Label();
            this.textBoxDomainFilter = new TextBox();
            this.labelAge = new Label();
            this.labelDaysLeft = new Label();
            this.label1 = new Label();
            this.exportFileDialog = new SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip.SuspendLayout();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownAge).BeginInit();
            ((ISupportInitialize)this.numericUpDownDaysLeft).BeginInit();
            this.SuspendLayout();
            this.toolStrip1.BackColor = Color.LightCyan;
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator14,
            this.toolStripButtonAdd,
            this.toolStripButtonFilter,
            this.toolStripSeparator2,
            this.toolStripButtonStart,
            this.toolStripSeparator3,
            this.toolStripButtonServers,
            this.toolStripButtonSettings,
            this.toolStripSeparator4,
            this.toolStripSplitButtonImport,
            this.toolStripDropDownButtonExport,
            this.toolStripSeparator6,
            this.toolStripButtonRegistration,
            this.toolStripSeparatorReg,
            this.toolStripButtonAbout});
            this.toolStrip1.Location = new Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft = RightToLeft.No;
            this.toolStrip1.Size = new Size(1170, 52);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButtonNew.Image = (Image)componentResourceManager.GetObject("toolStripButtonNew.Image");
            this.toolStripButtonNew.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new Size(36, 49);
            this.toolStripButtonNew.Text = "New";
            this.toolStripButtonNew.TextAlign = ContentAlignment.BottomCenter;
            this.toolStripButtonNew.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonNew.Click += new EventHandler(this.OnNewClick);
            this.toolStripButtonOpen.Image = (Image)componentResourceManager.GetObject("toolStripButtonOpen.Image");
            this.toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new Size(37, 49);
            this.toolStripButtonOpen.Text = "Open";
            this.toolStripButtonOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonOpen.Click += new EventHandler(this.OnOpenClick);
            this.toolStripButtonSave.Image = (Image)componentResourceManager.GetObject("toolStripButtonSave.Image");
            this.toolStripButtonSave.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new Size(36, 49);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonSave.Click += new EventHandler(this.OnSave);
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new Size(6, 52);
            this.toolStripButtonAdd.Image = (Image)componentResourceManager.GetObject("toolStripButtonAdd.Image");
            this.toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new Size(36, 49);
            this.toolStripButtonAdd.Text = "Add";
            this.toolStripButtonAdd.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonAdd.Click += new EventHandler(this.OnClickAdd);
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = (Image)componentResourceManager.GetObject("toolStripButtonFilter.Image");
            this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new Size(36, 49);
            this.toolStripButtonFilter.Text = "Filter";
            this.toolStripButtonFilter.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonFilter.Click += new EventHandler(this.OnFilterClick);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 52);
            this.toolStripButtonStart.Enabled = false;
            this.toolStripButtonStart.Image = (Image)componentResourceManager.GetObject("toolStripButtonStart.Image");
            this.toolStripButtonStart.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStart.Name = "toolStripButtonStart";
            this.toolStripButtonStart.Size = new Size(36, 49);
            this.toolStripButtonStart.Text = "Start";
            this.toolStripButtonStart.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonStart.Click += new EventHandler(this.OnStartClick);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 52);
            this.toolStripButtonServers.Image = (Image)componentResourceManager.GetObject("toolStripButtonServers.Image");
            this.toolStripButtonServers.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonServers.Name = "toolStripButtonServers";
            this.toolStripButtonServers.Size = new Size(48, 49);
            this.toolStripButtonServers.Text = "Servers";
            this.toolStripButtonServers.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonServers.Click += new EventHandler(this.OnServersClick);
            this.toolStripButtonSettings.Image = (Image)componentResourceManager.GetObject("toolStripButtonSettings.Image");
            this.toolStripButtonSettings.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Size = new Size(50, 49);
            this.toolStripButtonSettings.Text = "Settings";
            this.toolStripButtonSettings.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonSettings.Click += new EventHandler(this.OnSettingsClick);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 52);
            this.toolStripSplitButtonImport.DropDownItems.AddRange(new ToolStripItem[] {
            this.textFileToolStripMenuItem1,
            this.commaSeparatedValueToolStripMenuItem,
            this.fromInterntetToolStripMenuItem});
            this.toolStripSplitButtonImport.Image = (Image)componentResourceManager.GetObject("toolStripSplitButtonImport.Image");
            this.toolStripSplitButtonImport.ImageTransparentColor = Color.Magenta;
            this.toolStripSplitButtonImport.Name = "toolStripSplitButtonImport";
            this.toolStripSplitButtonImport.Size = new Size(52, 49);
            this.toolStripSplitButtonImport.Text = "Import";
            this.toolStripSplitButtonImport.TextImageRelation = TextImageRelation.ImageAboveText;
            this.textFileToolStripMenuItem1.Name = "textFileToolStripMenuItem1";
            this.textFileToolStripMenuItem1.Size = new Size(226, 22);
            this.textFileToolStripMenuItem1.Text = "Text file";
            this.textFileToolStripMenuItem1.Click += new EventHandler(this.OnOpenTextFile);
            this.commaSeparatedValueToolStripMenuItem.Name = "commaSeparatedValueToolStripMenuItem";
            this.commaSeparatedValueToolStripMenuItem.Size = new Size(226, 22);
            this.commaSeparatedValueToolStripMenuItem.Text = "Comma Separated Values (CSV)";
            this.commaSeparatedValueToolStripMenuItem.Click += new EventHandler(this.OnImportCSV);
            this.fromInterntetToolStripMenuItem.Name = "fromInterntetToolStripMenuItem";
            this.fromInterntetToolStripMenuItem.Size = new Size(226, 22);
            this.fromInterntetToolStripMenuItem.Text = "From Interntet";
            this.fromInterntetToolStripMenuItem.Click += new EventHandler(this.OnImportFromInternet);
            this.toolStripDropDownButtonExport.DropDownItems.AddRange(new ToolStripItem[] {
            this.cSVToolStripMenuItem1,
            this.toolStripSeparator1,
            this.availableDomainsToolStripMenuItem});
            this.toolStripDropDownButtonExport.Image = (Image)componentResourceManager.GetObject("toolStripDropDownButtonExport.Image");
            this.toolStripDropDownButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButtonExport.Name = "toolStripDropDownButtonExport";
            this.toolStripDropDownButtonExport.Size = new Size(52, 49);
            this.toolStripDropDownButtonExport.Text = "Export";
            this.toolStripDropDownButtonExport.TextImageRelation = TextImageRelation.ImageAboveText;
            this.cSVToolStripMenuItem1.Name = "cSVToolStripMenuItem1";
            this.cSVToolStripMenuItem1.Size = new Size(159, 22);
            this.cSVToolStripMenuItem1.Text = "CSV";
            this.cSVToolStripMenuItem1.Click += new EventHandler(this.OnExportCSV);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(156, 6);
            this.availableDomainsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.showListToolStripMenuItem,
            this.saveInTextFileToolStripMenuItem});
            this.availableDomainsToolStripMenuItem.Name = "availableDomainsToolStripMenuItem";
            this.availableDomainsToolStripMenuItem.Size = new Size(159, 22);
            this.availableDomainsToolStripMenuItem.Text = "Available domains";
            this.showListToolStripMenuItem.Name = "showListToolStripMenuItem";
            this.showListToolStripMenuItem.Size = new Size(149, 22);
            this.showListToolStripMenuItem.Text = "Show list";
            this.showListToolStripMenuItem.Click += new EventHandler(this.OnExportAvaliableShow);
            this.saveInTextFileToolStripMenuItem.Name = "saveInTextFileToolStripMenuItem";
            this.saveInTextFileToolStripMenuItem.Size = new Size(149, 22);
            this.saveInTextFileToolStripMenuItem.Text = "Save in text file";
            this.saveInTextFileToolStripMenuItem.Click += new EventHandler(this.OnExportAvailableSaveText);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 52);
            this.toolStripButtonRegistration.Image = (Image)componentResourceManager.GetObject("toolStripButtonRegistration.Image");
            this.toolStripButtonRegistration.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRegistration.Name = "toolStripButtonRegistration";
            this.toolStripButtonRegistration.Size = new Size(69, 49);
            this.toolStripButtonRegistration.Text = "Registration";
            this.toolStripButtonRegistration.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonRegistration.Click += new EventHandler(this.OnClickRegistration);
            this.toolStripSeparatorReg.Name = "toolStripSeparatorReg";
            this.toolStripSeparatorReg.Size = new Size(6, 52);
            this.toolStripButtonAbout.Image = (Image)componentResourceManager.GetObject("toolStripButtonAbout.Image");
            this.toolStripButtonAbout.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Size = new Size(40, 49);
            this.toolStripButtonAbout.Text = "About";
            this.toolStripButtonAbout.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonAbout.Click += new EventHandler(this.OnClickAbout);
            this.statusStrip1.BackColor = Color.Azure;
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new Point(0, 632);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1170, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new Size(100, 16);
            this.toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            this.toolStripProgressBar.Visible = false;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new Size(0, 17);
            this.menuStrip.BackColor = Color.Azure;
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(1170, 24);
            this.menuStrip.TabIndex = 2;
            this.menuStrip.Text = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator12,
            this.addToolStripMenuItem,
            this.toolStripSeparator7,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator8,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.newToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("newToolStripMenuItem.Image");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new Size(113, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new EventHandler(this.OnNewClick);
            this.openToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("openToolStripMenuItem.Image");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(113, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.OnOpenClick);
            this.toolStripMenuItem1.Image = (Image)componentResourceManager.GetObject("toolStripMenuItem1.Image");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(113, 22);
            this.toolStripMenuItem1.Text = "Save";
            this.toolStripMenuItem1.Click += new EventHandler(this.OnSave);
            this.saveAsToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("saveAsToolStripMenuItem.Image");
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(113, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.OnSaveAs);
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new Size(110, 6);
            this.addToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("addToolStripMenuItem.Image");
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new Size(113, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new EventHandler(this.OnClickAdd);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(110, 6);
            this.importToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.textFileToolStripMenuItem,
            this.cSVToolStripMenuItem,
            this.fromInternetToolStripMenuItem});
            this.importToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("importToolStripMenuItem.Image");
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(113, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.textFileToolStripMenuItem.Name = "textFileToolStripMenuItem";
            this.textFileToolStripMenuItem.Size = new Size(141, 22);
            this.textFileToolStripMenuItem.Text = "Text file";
            this.textFileToolStripMenuItem.Click += new EventHandler(this.OnOpenTextFile);
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new Size(141, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            this.cSVToolStripMenuItem.Click += new EventHandler(this.OnImportCSV);
            this.fromInternetToolStripMenuItem.Name = "fromInternetToolStripMenuItem";
            this.fromInternetToolStripMenuItem.Size = new Size(141, 22);
            this.fromInternetToolStripMenuItem.Text = "From Internet";
            this.fromInternetToolStripMenuItem.Click += new EventHandler(this.OnImportFromInternet);
            this.exportToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cSVToolStripMenuItem2,
            this.toolStripSeparator15,
            this.availableDomainsToolStripMenuItem1,
            this.toolStripSeparator9,
            this.allToolStripMenuItem1});
            this.exportToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("exportToolStripMenuItem.Image");
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(113, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.cSVToolStripMenuItem2.Name = "cSVToolStripMenuItem2";
            this.cSVToolStripMenuItem2.Size = new Size(159, 22);
            this.cSVToolStripMenuItem2.Text = "CSV";
            this.cSVToolStripMenuItem2.Click += new EventHandler(this.OnExportCSV);
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new Size(156, 6);
            this.availableDomainsToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.showListToolStripMenuItem1,
            this.saveInTextFileToolStripMenuItem1});
            this.availableDomainsToolStripMenuItem1.Name = "availableDomainsToolStripMenuItem1";
            this.availableDomainsToolStripMenuItem1.Size = new Size(159, 22);
            this.availableDomainsToolStripMenuItem1.Text = "Available domains";
            this.showListToolStripMenuItem1.Name = "showListToolStripMenuItem1";
            this.showListToolStripMenuItem1.Size = new Size(149, 22);
            this.showListToolStripMenuItem1.Text = "Show list";
            this.showListToolStripMenuItem1.Click += new EventHandler(this.OnExportAvaliableShow);
            this.saveInTextFileToolStripMenuItem1.Name = "saveInTextFileToolStripMenuItem1";
            this.saveInTextFileToolStripMenuItem1.Size = new Size(149, 22);
            this.saveInTextFileToolStripMenuItem1.Text = "Save in text file";
            this.saveInTextFileToolStripMenuItem1.Click += new EventHandler(this.OnExportAvailableSaveText);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(156, 6);
            this.allToolStripMenuItem1.Name = "allToolStripMenuItem1";
            this.allToolStripMenuItem1.Size = new Size(159, 22);
            this.allToolStripMenuItem1.Text = "All";
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(110, 6);
            this.exitToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("exitToolStripMenuItem.Image");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(113, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.OnExit);
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.filterToolStripMenuItem,
            this.findToolStripMenuItem,
            this.toolStripSeparator13,
            this.checkAllZonesToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(37, 20);
            this.editToolStripMenuItem.Text = "Edit";
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("filterToolStripMenuItem.Image");
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Size = new Size(149, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new EventHandler(this.OnFilterClick);
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new Size(149, 22);
            this.findToolStripMenuItem.Text = "Find";
            this.findToolStripMenuItem.Visible = false;
            this.findToolStripMenuItem.Click += new EventHandler(this.OnFind);
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new Size(146, 6);
            this.checkAllZonesToolStripMenuItem.Name = "checkAllZonesToolStripMenuItem";
            this.checkAllZonesToolStripMenuItem.Size = new Size(149, 22);
            this.checkAllZonesToolStripMenuItem.Text = "Check All Zones";
            this.checkAllZonesToolStripMenuItem.Click += new EventHandler(this.OnCheckAllZones);
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.serversToolStripMenuItem,
            this.toolStripSeparator5,
            this.settingsToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(56, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            this.serversToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("serversToolStripMenuItem.Image");
            this.serversToolStripMenuItem.Name = "serversToolStripMenuItem";
            this.serversToolStripMenuItem.Size = new Size(113, 22);
            this.serversToolStripMenuItem.Text = "Servers";
            this.serversToolStripMenuItem.Click += new EventHandler(this.OnServersClick);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(110, 6);
            this.settingsToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("settingsToolStripMenuItem.Image");
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new Size(113, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new EventHandler(this.OnSettingsClick);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.onlineHelpToolStripMenuItem,
            this.toolStripSeparator10,
            this.registrationToolStripMenuItem,
            this.toolStripSeparatorMenuReg,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.onlineHelpToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("onlineHelpToolStripMenuItem.Image");
            this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
            this.onlineHelpToolStripMenuItem.Size = new Size(132, 22);
            this.onlineHelpToolStripMenuItem.Text = "Online help";
            this.onlineHelpToolStripMenuItem.Click += new EventHandler(this.OnOnlineHelp);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new Size(129, 6);
            this.registrationToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("registrationToolStripMenuItem.Image");
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new Size(132, 22);
            this.registrationToolStripMenuItem.Text = "Registration";
            this.registrationToolStripMenuItem.Click += new EventHandler(this.OnClickRegistration);
            this.toolStripSeparatorMenuReg.Name = "toolStripSeparatorMenuReg";
            this.toolStripSeparatorMenuReg.Size = new Size(129, 6);
            this.aboutToolStripMenuItem.Image = (Image)componentResourceManager.GetObject("aboutToolStripMenuItem.Image");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(132, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.OnClickAbout);
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.BackgroundColor = SystemColors.ControlLightLight;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnDomain,
            this.ColumnStatus,
            this.ColumnWhoisServer,
            this.ColumnCreationDate,
            this.ColumnExpirationDate,
            this.ColumnLastUpdated,
            this.ColumnDaysLeft,
            this.ColumnAge});
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.GridColor = Color.LightCyan;
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new Size(1170, 556);
            this.dataGridView.TabIndex = 3;
            this.dataGridView.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this.dataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.OnColumnHeaderClick);
            this.dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.OnRowsRemoved);
            this.ColumnDomain.HeaderText = "Domain";
            this.ColumnDomain.Name = "ColumnDomain";
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnWhoisServer.HeaderText = "Whois Server";
            this.ColumnWhoisServer.Name = "ColumnWhoisServer";
            this.ColumnCreationDate.HeaderText = "Creation Date";
            this.ColumnCreationDate.Name = "ColumnCreationDate";
            this.ColumnExpirationDate.HeaderText = "Expiration Date";
            this.ColumnExpirationDate.Name = "ColumnExpirationDate";
            this.ColumnLastUpdated.HeaderText = "Last Updated";
            this.ColumnLastUpdated.Name = "ColumnLastUpdated";
            this.ColumnDaysLeft.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnDaysLeft.HeaderText = "Days left";
            this.ColumnDaysLeft.Name = "ColumnDaysLeft";
            this.ColumnDaysLeft.Width = 80;
            this.ColumnAge.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnAge.HeaderText = "Age";
            this.ColumnAge.Name = "ColumnAge";
            this.ColumnAge.Width = 51;
            this.openFileDialogDomainsText.Filter = "Text files|*.txt|All files|*.*";
            this.saveFileDialogText.Filter = "Text files|*.txt|All files|*.*";
            this.imageListToolBar.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListToolBar.ImageStream");
            this.imageListToolBar.TransparentColor = Color.Transparent;
            this.imageListToolBar.Images.SetKeyName(0, "stop.png");
            this.imageListToolBar.Images.SetKeyName(1, "play.png");
            this.saveFileDialog.Filter = "Project files|*.bwp|All files|*.*";
            this.openFileDialog.Filter = "Project files|*.bwp|All files|*.*";
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox1.BackColor = Color.LightCyan;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.None;
            this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(1097, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(73, 51);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.splitContainer.BackColor = Color.LightCyan;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 76);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.checkBoxAge);
            this.splitContainer.Panel1.Controls.Add(this.checkBoxDeysLeft);
            this.splitContainer.Panel1.Controls.Add(this.numericUpDownAge);
            this.splitContainer.Panel1.Controls.Add(this.numericUpDownDaysLeft);
            this.splitContainer.Panel1.Controls.Add(this.checkBoxPotentialExpired);
            this.splitContainer.Panel1.Controls.Add(this.buttonCloseFilter);
            this.splitContainer.Panel1.Controls.Add(this.buttonRemoveFilter);
            this.splitContainer.Panel1.Controls.Add(this.buttonFilterTable);
            this.splitContainer.Panel1.Controls.Add(this.label2);
            this.splitContainer.Panel1.Controls.Add(this.textBoxDomainFilter);
            this.splitContainer.Panel1.Controls.Add(this.labelAge);
            this.splitContainer.Panel1.Controls.Add(this.labelDaysLeft);
            this.splitContainer.Panel1.Controls.Add(this.label1);
            this.splitContainer.Panel1Collapsed = true;
            this.splitContainer.Panel1MinSize = 0;
            this.splitContainer.Panel2.Controls.Add(this.dataGridView);
            this.splitContainer.Size = new Size(1170, 556);
            this.splitContainer.SplitterDistance = 117;
            this.splitContainer.TabIndex = 5;
            this.checkBoxAge.AutoSize = true;
            this.checkBoxAge.Location = new Point(726, 39);
            this.checkBoxAge.Name = "checkBoxAge";
            this.checkBoxAge.Size = new Size(83, 17);
            this.checkBoxAge.TabIndex = 7;
            this.checkBoxAge.Text = "Enable filter";
            this.checkBoxAge.UseVisualStyleBackColor = true;
            this.checkBoxAge.CheckedChanged += new EventHandler(this.OnAgeFilterEnable);
            this.checkBoxDeysLeft.AutoSize = true;
            this.checkBoxDeysLeft.Location = new Point(726, 12);
            this.checkBoxDeysLeft.Name = "checkBoxDeysLeft";
            this.checkBoxDeysLeft.Size = new Size(83, 17);
            this.checkBoxDeysLeft.TabIndex = 7;
            this.checkBoxDeysLeft.Text = "Enable filter";
            this.checkBoxDeysLeft.UseVisualStyleBackColor = true;
            this.checkBoxDeysLeft.CheckedChanged += new EventHandler(this.OnDaysLeftFilterEnable);
            this.numericUpDownAge.Enabled = false;
            this.numericUpDownAge.Location = new Point(662, 38);
            this.numericUpDownAge.Maximum = new decimal(20);
            this.numericUpDownAge.Name = "numericUpDownAge";
            this.numericUpDownAge.Size = new Size(58, 20);
            this.numericUpDownAge.TabIndex = 6;
            this.numericUpDownDaysLeft.Enabled = false;
            this.numericUpDownDaysLeft.Location = new Point(662, 11);
            this.numericUpDownDaysLeft.Maximum = new decimal(1000);
            this.numericUpDownDaysLeft.Name = "numericUpDownDaysLeft";
            this.numericUpDownDaysLeft.Size = new Size(58, 20);
            this.numericUpDownDaysLeft.TabIndex = 6;
            this.checkBoxPotentialExpired.AutoSize = true;
            this.checkBoxPotentialExpired.Enabled = false;
            this.checkBoxPotentialExpired.Location = new Point(160, 39);
            this.checkBoxPotentialExpired.Name = "checkBoxPotentialExpired";
            this.checkBoxPotentialExpired.Size = new Size(377, 17);
            this.checkBoxPotentialExpired.TabIndex = 5;
            this.checkBoxPotentialExpired.Text = "Exparation date passed or Update date - 1 year or Creation date -1 year";
            this.checkBoxPotentialExpired.UseVisualStyleBackColor = true;
            this.buttonCloseFilter.Location = new Point(709, 62);
            this.buttonCloseFilter.Name = "buttonCloseFilter";
            this.buttonCloseFilter.Size = new Size(100, 23);
            this.buttonCloseFilter.TabIndex = 4;
            this.buttonCloseFilter.Text = "Close";
            this.buttonCloseFilter.UseVisualStyleBackColor = true;
            this.buttonCloseFilter.Click += new EventHandler(this.OnCloseFilter);
            this.buttonRemoveFilter.Location = new Point(295, 62);
            this.buttonRemoveFilter.Name = "buttonRemoveFilter";
            this.buttonRemoveFilter.Size = new Size(135, 23);
            this.buttonRemoveFilter.TabIndex = 4;
            this.buttonRemoveFilter.Text = "Remove filter";
            this.buttonRemoveFilter.UseVisualStyleBackColor = true;
            this.buttonRemoveFilter.Click += new EventHandler(this.OnRemoveFilter);
            this.buttonFilterTable.Location = new Point(160, 62);
            this.buttonFilterTable.Name = "buttonFilterTable";
            this.buttonFilterTable.Size = new Size(129, 23);
            this.buttonFilterTable.TabIndex = 4;
            this.buttonFilterTable.Text = "Filter table";
            this.buttonFilterTable.UseVisualStyleBackColor = true;
            this.buttonFilterTable.Click += new EventHandler(this.OnFilterTable);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(130, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Potential expired domains";
            this.textBoxDomainFilter.Location = new Point(160, 10);
            this.textBoxDomainFilter.Name = "textBoxDomainFilter";
            this.textBoxDomainFilter.Size = new Size(377, 20);
            this.textBoxDomainFilter.TabIndex = 1;
            this.labelAge.AutoSize = true;
            this.labelAge.Enabled = false;
            this.labelAge.Location = new Point(560, 40);
            this.labelAge.Name = "labelAge";
            this.labelAge.Size = new Size(78, 13);
            this.labelAge.TabIndex = 0;
            this.labelAge.Text = "Age more than";
            this.labelDaysLeft.AutoSize = true;
            this.labelDaysLeft.Location = new Point(560, 13);
            this.labelDaysLeft.Name = "labelDaysLeft";
            this.labelDaysLeft.Size = new Size(96, 13);
            this.labelDaysLeft.TabIndex = 0;
            this.labelDaysLeft.Text = "Days left less than";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(114, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Domain name contains";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1170, 654);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip);
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "Bulk Domain Whois";
            this.Load += new EventHandler(this.OnMainWindowLoad);
            this.FormClosing += new FormClosingEventHandler(this.OnAppClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((ISupportInitialize)this.dataGridView).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize)this.numericUpDownAge).EndInit();
            ((ISupportInitialize)this.numericUpDownDaysLeft).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Starts a thread for each zone. The dispatcher counts itself in workinThreadCount until
        /// every zone is under way, and counts each zone's thread before starting it, so the count
        /// reaches zero only when the whole run is over.
        /// </summary>
        public void StartCheckDomains()
        {
            Thread thread;

            // While the dispatcher is counted, a zone that finishes early cannot bring the count
            // to zero and run WorkDone before later zones have started.
            this.PlusThreadCount();
            // Drops server claims left over from an earlier run.
            this.timeoutDic.Clear();

            foreach (string zone in this.mainDic.Keys)
            {
                // Gates only the start of the next zone. The count includes the dispatcher and
                // every zone and worker thread, and one ProcessPerZone can add several workers at
                // once, so the total can rise above 20. With a count of 21 the loop sleeps in
                // one-second steps until threads end.
                while (Form1.workinThreadCount > 20)
                {
                    Thread.Sleep(1000);
                }

                // Zones listed with a pause are checked one domain at a time; the rest are split
                // across parallel workers.
                if (this.dlgSettings.dictTimeOutZones.Contains(zone))
                {
                    thread = new Thread(this.ProcessPerZoneWithTimeout);
                }
                else
                {
                    thread = new Thread(this.ProcessPerZone);
                }

                // Counted before Start, so the thread's own MinusThreadCount can never run ahead
                // of this increment.
                this.PlusThreadCount();
                thread.Start(zone);
            }

            // If every zone has already ended, this brings the count to zero and WorkDone runs.
            this.MinusThreadCount();
        }

        /// <summary>
        /// Connects to the server, sends the query followed by CRLF, and reads until the server
        /// closes the connection, returning all of the text. On any failure it writes the exception
        /// message into the status cell and returns null, so callers must handle null.
        /// </summary>
        public string RawQuery(string query, string server, Domain domain)
        {
            TcpClient tcpClient = null;
            int readBytes;

            int port = 43;
            // ASCII decoding turns every byte above 127 into '?'.
            Encoding encoding = Encoding.ASCII;

            try
            {
                // This constructor resolves the name and connects at once, so a bad host or a
                // refused connection throws here and lands in the catch.
                tcpClient = new TcpClient(server, port);
                Stream stream = tcpClient.GetStream();
                byte[] request = encoding.GetBytes(query + "\r\n");
                stream.Write(request, 0, request.Length);
                byte[] buffer = new byte[8192];
                StringBuilder stringBuilder = new StringBuilder();

                do
                {
                    readBytes = stream.Read(buffer, 0, buffer.Length);
                    stringBuilder.Append(encoding.GetString(buffer, 0, readBytes));
                    // A CRLF follows every chunk, the final empty read included: replies read as
                    // 500 and then 300 bytes become 500 characters, CRLF, 300 characters, CRLF,
                    // CRLF.
                    stringBuilder.Append("\r\n");
                }
                while (readBytes > 0);

                // Returning from inside try still runs the finally below, so the connection is
                // closed on success too.
                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // The cell is written on the window's thread, and this worker waits for it.
                this.InvokeWhileOpen(delegate
                {
                    // Only an empty status is replaced, so a result or message already in the row
                    // stays as it is.
                    if (string.IsNullOrEmpty((string)domain.Row.Cells[1].Value))
                    {
                        domain.Row.Cells[1].Value = ex.Message;
                        domain.Row.Cells[1].Style.ForeColor = Color.Red;
                    }
                });
            }
            finally
            {
                if (tcpClient != null)
                {
                    tcpClient.Close();
                }
            }
            // Reached only through the catch.
            return null;
        }

        /// <summary>
        /// Used when the Parser judges the first reply short. It queries a random server of the
        /// zone again with "=" before the name and looks for blocks running from "Server Name" to
        /// "Referral URL". The block whose lowercased Server Name equals the domain name gives a
        /// "Whois Server:" referral, and that server's reply to the bare name is returned. With no
        /// referral, a block from "Domain Name: &lt;name&gt;" up to the first two line feeds in a
        /// row is returned, or null when there is none. It also returns null at once after Stop.
        /// </summary>
        public string ProcessShortDomain(Domain domain, Parser parser)
        {
            string result;
            if (this.bStop)
            {
                result = null;
            }
            else
            {
                Random random = new Random();
                string referralServer = "";
                // AddDomain admits only names whose zone has a group, so the lookup finds one;
                // Next(count) picks an index from 0 to count - 1.
                ListViewItem listViewItem = this.dlgServers.listViewServers.Groups[domain.Zone].Items[random.Next(this.dlgServers.listViewServers.Groups[domain.Zone].Items.Count)];
                string server = listViewItem.Text;
                // A failed query gives no reply, so nothing below is found in it and the result is
                // null.
                string response = this.RawQuery("=" + domain.DomainName, server, domain) ?? "";
                MatchCollection matchCollection = Regex.Matches(response, "Server Name.*?Referral URL", RegexOptions.Singleline);

                for (int i = 0; i < matchCollection.Count; i++)
                {
                    if (Regex.Match(matchCollection[i].Groups[0].Value, "Server Name: (.*?)\\n").Groups[1].Value.ToLower() == domain.DomainName)
                    {
                        referralServer = Regex.Match(matchCollection[i].Groups[0].Value, "Whois Server: (.*?)\\n").Groups[1].Value;
                        break;
                    }
                }
                // No matching Server Name block, so the answer must come from the first server's
                // own reply.
                if (string.IsNullOrEmpty(referralServer))
                {
                    if (Regex.IsMatch(response, "Domain Name: " + domain.DomainName + "\\n.*?\\n+\\n+", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        result = Regex.Match(response, "Domain Name: " + domain.DomainName + "\\n.*?\\n+\\n+", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value;
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    // The referral server gets the name with no "=" prefix.
                    result = this.RawQuery(domain.DomainName, referralServer, domain);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the last one or two dot-separated labels of 2 to 4 letters at the end of the name.
        /// "example.co.uk" gives "co.uk", "example.com" gives "com", "mail.ab.com" gives "ab.com"
        /// because "ab" fits the first alternative, and a name ending in a 5-letter label gives "",
        /// as does any name without a match.
        /// </summary>
        public string GetZone(string domain)
        {
            string zone = "";
            try
            {
                zone = Regex.Match(domain, "\\.([a-z]{2,4}\\.[a-z]{2,4}|[a-z]{2,4})$", RegexOptions.IgnoreCase).Groups[1].Value;
            }
            catch (Exception ex)
            {
                // Regex.Match throws on a null input; the message is shown and "" returned.
                MessageBox.Show(ex.Message);
            }
            return zone;
        }

        /// <summary>
        /// Text that ProcessDomain puts before the domain in the first query: "example.de" is sent
        /// as "-T dn example.de", and every other zone sends the bare name.
        /// </summary>
        public string GetQueryPrefix(string zone)
        {
            string result;
            if (zone == "de")
            {
                result = "-T dn ";
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Layout: the string "bwp", the save time as an Int64 file time, the Int32 row count, then
        /// six length-prefixed strings per row for cells 0 to 5, with "" for an empty cell. Days
        /// left and age are not stored; OpenFile works them out again. Dates are written with
        /// ToString and read back with DateTime.Parse. The output file is the one named by
        /// fileName, which both callers also pass in.
        /// </summary>
        public unsafe void SaveFile(string path)
        {
            BinaryWriter binaryWriter = null;

            FileStream fileStream = null;

            // When Protection.Registered is true and LicenseCore returns a state code other than
            // the one this tests for, nothing is written and bChanged stays set.
            if (Protection.Registered && LicenseCore.GetStateCode(LicenseCore.GetState(), 16u) != -12)
            {
                return;
            }

            try
            {
                fileStream = new FileStream(this.fileName, FileMode.OpenOrCreate);
                binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Write("bwp");

                binaryWriter.Write(DateTime.Now.ToFileTimeUtc());
                // The grid has no placeholder row, so this count matches the rows written below.
                binaryWriter.Write(this.dataGridView.Rows.Count);

                foreach (DataGridViewRow row in this.dataGridView.Rows)
                {
                    // AddDomain always fills cell 0, so it needs no null check.
                    binaryWriter.Write(row.Cells[0].Value.ToString());

                    if (row.Cells[1].Value != null)
                    {
                        binaryWriter.Write(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        binaryWriter.Write("");
                    }

                    if (row.Cells[2].Value != null)
                    {
                        binaryWriter.Write(row.Cells[2].Value.ToString());
                    }
                    else
                    {
                        binaryWriter.Write("");
                    }

                    if (row.Cells[3].Value != null)
                    {
                        binaryWriter.Write(row.Cells[3].Value.ToString());
                    }
                    else
                    {
                        binaryWriter.Write("");
                    }

                    if (row.Cells[4].Value != null)
                    {
                        binaryWriter.Write(row.Cells[4].Value.ToString());
                    }
                    else
                    {
                        binaryWriter.Write("");
                    }

                    if (row.Cells[5].Value != null)
                    {
                        binaryWriter.Write(row.Cells[5].Value.ToString());
                    }
                    else
                    {
                        binaryWriter.Write("");
                    }
                }

                // Closing flushes; if that throws, the catch runs and bChanged stays true.
                fileStream.Close();
                this.bChanged = false;
                // Updates the title and disables Save now that bChanged is false.
                this.CheckFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (fileStream != null)
                {
                    // Closing again after the close above has no further effect; on a failure this
                    // is the close that releases the file.
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads a project that SaveFile wrote. Each row goes through AddDomain, its status,
        /// whois server and dates come back into cells 1-5, and days left and age are worked out
        /// again. A file without the "bwp" tag is refused and adds nothing.
        /// </summary>
        public void OpenFile(string path)
        {
            BinaryReader binaryReader = null;

            try
            {
                // A missing file throws here; the message is shown and the method still goes on to
                // clear bChanged and refresh the buttons.
                binaryReader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
                if (binaryReader.ReadString() != "bwp")
                {
                    MessageBox.Show("Wrong project file!", Globals.AppName);
                    // Returning here runs the finally but skips the refresh at the end, and
                    // nothing has been added.
                    return;
                }

                // The saved time is read only to move past it.
                binaryReader.ReadInt64();
                int count = binaryReader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string[] cells = new string[6];
                    for (int j = 0; j < 6; j++)
                    {
                        cells[j] = binaryReader.ReadString();
                    }

                    // AddDomain returns -1 for a duplicate or unsupported zone; all six strings of
                    // that row have already been read, so the next row still starts in the right
                    // place.
                    int index = this.AddDomain(cells[0]);
                    if (index >= 0)
                    {
                        // "" goes back to null, so a never-checked row looks the same as one just
                        // added.
                        this.ShowResults(this.dataGridView.Rows[index], cells[1] == "" ? null : cells[1], cells[2] == "" ? null : cells[2], ReadDate(cells[3]), ReadDate(cells[4]), ReadDate(cells[5]));
                    }
                }

                // Set only once every row has been read; after a failure partway, the rows read so
                // far stay and fileName keeps its earlier value.
                this.fileName = path;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (binaryReader != null)
                {
                    binaryReader.Close();
                }
            }

            // AddDomain set bChanged for each row, but a freshly opened project counts as saved.
            this.bChanged = false;
            // Enables Start and Filter for the new rows and lists any zones that were refused.
            this.CheckDataGridDomains();
        }

        /// <summary>
        /// A date as SaveFile wrote it, or null for an empty cell.
        /// </summary>
        private static DateTime? ReadDate(string text)
        {
            return text == "" ? (DateTime?)null : DateTime.Parse(text);
        }

        /// <summary>
        /// Writes what the parser reads from a whois reply into the domain's row.
        /// </summary>
        public void ProcessResults(Domain domain, string result, Parser parser)
        {
            // Must run on the window's thread; this clears red text left by an earlier error or
            // demo notice.
            domain.Row.Cells[1].Style.ForeColor = Color.Empty;
            this.ShowResults(domain.Row, parser.GetStatus(result), parser.GetWhoisServer(result), parser.GetCreationDate(result), parser.GetExpirationDate(result), parser.GetUpdatedDate(result));
        }

        /// <summary>
        /// Fills cells 1-7 of a row: dates as DateTime, days left and age as int, and null where
        /// a date is missing. The potential-expired filter becomes usable.
        /// </summary>
        private void ShowResults(DataGridViewRow row, string status, string server, DateTime? creation, DateTime? expiration, DateTime? updated)
        {
            row.Cells[1].Value = status;
            row.Cells[2].Value = server;
            row.Cells[3].Value = creation;
            row.Cells[4].Value = expiration;
            row.Cells[5].Value = updated;
            // The casts to object give both branches one type; the cell then holds a boxed int,
            // which OnFilterTable unboxes with (int).
            row.Cells[6].Value = expiration.HasValue ? (object)this.CalculateDaysLeft(expiration.Value) : null;
            row.Cells[7].Value = creation.HasValue ? (object)this.CalculateAge(creation.Value) : null;
            this.checkBoxPotentialExpired.Enabled = true;
        }

        public void ShowProgressWindow(string text, int max)
        {
            // The caller then loops on the window's thread without pumping messages, so Update
            // forces a paint now.
            this.dlgProgress.label.Text = text;
            this.dlgProgress.progressBar.Maximum = max;
            // Modeless with this window as owner, so the loop that follows keeps running.
            this.dlgProgress.Show(this);
            this.dlgProgress.Update();
        }

        public void TickProgressWindow(int value)
        {
            // Must lie between 0 and Maximum; the callers pass counts that never exceed the
            // maximum they set.
            this.dlgProgress.progressBar.Value = value;
            this.dlgProgress.progressBar.Update();
        }

        public void CloseProgressWindow()
        {
            // Hidden rather than closed, so the same dialog comes back on the next call.
            this.dlgProgress.Hide();
        }

        /// <summary>
        /// Called at the end of each batch of additions through CheckDataGridDomains, so each batch
        /// gives at most one dialog, listing the refused zones one per line.
        /// </summary>
        public void CheckUnsupportedZones()
        {
            if (this.iExcludedDomainCount != 0)
            {
                this.dlgUnsupportedZones.labelDomainCount.Text = this.iExcludedDomainCount.ToString();
                this.dlgUnsupportedZones.textBoxZoneList.Text = "";
                foreach (string zone in this.colUnsupportedZones)
                {
                    this.dlgUnsupportedZones.textBoxZoneList.Text = this.dlgUnsupportedZones.textBoxZoneList.Text + zone + "\r\n";
                }

                this.dlgUnsupportedZones.ShowDialog();
            }

            // Reset whether or not the dialog was shown.
            this.iExcludedDomainCount = 0;
            this.colUnsupportedZones.Clear();
        }

        public void CheckFile()
        {
            // The title reads "<app name> - <path>" when a project file is set.
            if (!string.IsNullOrEmpty(this.fileName))
            {
                this.Text = Globals.AppName + " - " + this.fileName;
            }
            else
            {
                this.Text = Globals.AppName;
            }
            if (this.bChanged)
            {
                this.toolStripButtonSave.Enabled = true;
                return;
            }

            this.toolStripButtonSave.Enabled = false;
        }

        /// <summary>
        /// Returns the new row's index, or -1 when the name's zone has no server group or the exact
        /// name is already in that zone. Domain works out the zone from DomainName, so the name is
        /// set first.
        /// </summary>
        public int AddDomain(string domain)
        {
            Domain newDomain = new Domain();
            newDomain.DomainName = domain;

            // No group under the zone's name means no server is known for it.
            if (this.dlgServers.listViewServers.Groups[newDomain.Zone] == null)
            {
                this.iExcludedDomainCount++;

                if (!this.colUnsupportedZones.Contains(newDomain.Zone))
                {
                    this.colUnsupportedZones.Add(newDomain.Zone);
                }

                return -1;
            }

            if (this.mainDic.ContainsKey(newDomain.Zone))
            {
                if (this.mainDic[newDomain.Zone].ContainsKey(newDomain.DomainName))
                {
                    return -1;
                }

                this.mainDic[newDomain.Zone].Add(newDomain.DomainName, newDomain);
            }
            else
            {
                Dictionary<string, Domain> dictionary = new Dictionary<string, Domain>();
                dictionary.Add(newDomain.DomainName, newDomain);
                this.mainDic.Add(newDomain.Zone, dictionary);
            }

            // Rows.Add() returns the index of the new row.
            int index = this.dataGridView.Rows.Add();
            this.dataGridView.Rows[index].Cells[0].Value = newDomain.DomainName;
            // Domain keeps its grid row, so a check writes its results into it on the window's thread.
            newDomain.Row = this.dataGridView.Rows[index];
            this.bChanged = true;
            return index;
        }

        public void RemoveDomain(string domain)
        {
            // The zone lookup throws if the zone is unknown; a name already gone is simply not
            // found. The zone key stays even when its dictionary empties, so StartCheckDomains
            // still starts a thread for it.
            this.mainDic[Domain.GetZoneFromDomainName(domain)].Remove(domain);
            this.bChanged = true;
            this.CheckDataGridDomains();
        }

        /// <summary>
        /// Runs after every batch of changes: it enables Start and Filter only when rows exist,
        /// then updates the title and Save and reports refused zones.
        /// </summary>
        public void CheckDataGridDomains()
        {
            if (this.dataGridView.RowCount > 0)
            {
                this.toolStripButtonStart.Enabled = true;
                this.toolStripButtonFilter.Enabled = true;
                this.filterToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.toolStripButtonStart.Enabled = false;
                this.toolStripButtonFilter.Enabled = false;
                this.filterToolStripMenuItem.Enabled = false;
            }

            this.CheckFile();
            this.CheckUnsupportedZones();
        }

        /// <summary>
        /// Runs on a worker thread and writes to the grid only through InvokeWhileOpen.
        /// </summary>
        public void ProcessDomain(Domain domain)
        {
            if (this.bStop)
            {
                return;
            }

            if (domain.Row == null)
            {
                return;
            }

            // Rows hidden by the filter are not checked, so a filter limits the next run to the
            // rows still shown.
            if (!domain.Row.Visible)
            {
                return;
            }

            // Index 20 passes this test, so unregistered copies query the rows with indexes 0 to
            // 20 and mark every later row in red.
            if (!Protection.Registered && domain.Row.Index > 20)
            {
                this.InvokeWhileOpen(delegate
                {
                    domain.Row.Cells[1].Value = "Demo version limited";
                    domain.Row.Cells[1].Style.ForeColor = Color.Red;
                });
                return;
            }

            Random random = new Random();
            ListViewItem listViewItem = this.dlgServers.listViewServers.Groups[domain.Zone].Items[random.Next(this.dlgServers.listViewServers.Groups[domain.Zone].Items.Count)];
            string server = listViewItem.Text;
            Parser parser;
            // An item's second subitem, when not empty, names its parser; otherwise the ".ORG"
            // parser is used.
            if (listViewItem.SubItems.Count == 2 && !string.IsNullOrEmpty(listViewItem.SubItems[1].Text))
            {
                parser = this.dlgServers.parserDic[listViewItem.SubItems[1].Text];
            }
            else
            {
                parser = this.dlgServers.parserDic[".ORG"];
            }

            string reply = this.RawQuery(this.GetQueryPrefix(domain.Zone) + domain.DomainName, server, domain);
            // A short reply is replaced by the result of the referral lookup.
            if (Parser.IsShortDomain(reply))
            {
                reply = this.ProcessShortDomain(domain, parser);
            }

            // A failed query has already written its message into the row, so there is nothing
            // more to show.
            if (string.IsNullOrEmpty(reply))
            {
                return;
            }

            // The worker waits until the row has been written, or until the window closes.
            this.InvokeWhileOpen(delegate { this.ProcessResults(domain, reply, parser); });
            this.bChanged = true;
        }

        /// <summary>
        /// Splits the zone's domains into one dictionary per configured thread and starts a thread
        /// for each, counting it in workinThreadCount before it starts. StartCheckDomains counted
        /// this method, which leaves the count once its threads are started.
        /// </summary>
        public void ProcessPerZone(object obj)
        {
            string zone = obj as string;
            // A zone with 3 domains and 5 threads per zone gets 5 workers, two of them with empty
            // slices, which are counted and end at once.
            int threadsPerZone = (int)this.dlgSettings.numericUpDownThreadsPerZone.Value;
            Dictionary<string, Domain>[] slices = this.SplitDictionary(this.mainDic[zone], threadsPerZone);
            for (int i = 0; i < threadsPerZone; i++)
            {
                Thread thread = new Thread(this.ProcessDomainDictionary);
                this.PlusThreadCount();
                thread.Start(slices[i]);
            }

            // Leaves only after every worker has been counted, so the total never dips to zero
            // between them.
            this.MinusThreadCount();
        }

        /// <summary>
        /// Checks a zone one domain at a time, pausing the zone's configured number of seconds
        /// between queries. Zones that share the same first server take turns through timeoutDic.
        /// StartCheckDomains counted it in workinThreadCount, and it leaves the count when it ends.
        /// </summary>
        public void ProcessPerZoneWithTimeout(object obj)
        {
            bool skipPause = true;
            string zone = obj as string;
            // The cast to int requires an int value for the zone in the settings dictionary.
            TimeSpan pause = TimeSpan.FromSeconds((int)this.dlgSettings.dictTimeOutZones[zone]);
            // The claim key is the name of the group's first server, whatever server ProcessDomain
            // then picks at random.
            string server = this.dlgServers.listViewServers.Groups[zone].Items[0].Text;

            // Polls every two seconds while another zone holds this server. The lock, let go
            // while waiting, makes the test and the claim below one step for each zone.
            Monitor.Enter(this.timeoutDic);
            while (this.timeoutDic.ContainsKey(server) && this.timeoutDic[server])
            {
                Monitor.Wait(this.timeoutDic, 2000);
            }

            // skipPause stays true only the first time a server key is seen. When the key was used
            // before, the pause also runs before the first query, so the gap after the previous
            // zone is kept.
            if (!this.timeoutDic.ContainsKey(server))
            {
                this.timeoutDic.Add(server, true);
            }
            else
            {
                this.timeoutDic[server] = true;
                skipPause = false;
            }

            Monitor.Exit(this.timeoutDic);

            // WorkStarted turns off row deletion, so RemoveDomain cannot change this dictionary
            // while it is enumerated. With a 5-second pause and 3 domains on a new server: query,
            // 5 s, query, 5 s, query; a later zone on the same server starts with a 5-second wait.
            foreach (Domain domain in this.mainDic[zone].Values)
            {
                if (!skipPause)
                {
                    Thread.Sleep(pause);
                }
                else
                {
                    skipPause = false;
                }

                // Tested after the pause, so Stop takes effect at most one pause later.
                if (this.bStop)
                {
                    break;
                }

                this.ProcessDomain(domain);
            }

            // Nothing pulses the waiting zones; they see the release on their next two-second
            // wake-up.
            lock (this.timeoutDic)
            {
                this.timeoutDic[server] = false;
            }
            this.MinusThreadCount();
        }

        /// <summary>
        /// Worker body for one slice produced by SplitDictionary. ProcessPerZone counted it in
        /// workinThreadCount before it started, and it leaves the count when it ends.
        /// </summary>
        public void ProcessDomainDictionary(object obj)
        {
            Dictionary<string, Domain> dictionary = obj as Dictionary<string, Domain>;
            // The slice is its own dictionary, so this loop does not enumerate mainDic.
            foreach (Domain domain in dictionary.Values)
            {
                if (this.bStop)
                {
                    break;
                }

                this.ProcessDomain(domain);
            }

            this.MinusThreadCount();
        }

        /// <summary>
        /// Runs a worker's write to the window on the window's thread and waits for it. Once the
        /// window closes for good the write is skipped, and one it no longer runs is not waited for.
        /// </summary>
        private void InvokeWhileOpen(MethodInvoker write)
        {
            // Must be called off the window's thread: there the wait below would block the very
            // message loop that runs the write. Only worker, zone and dispatcher threads call it.
            IAsyncResult result;
            try
            {
                // Once the window is closing, BeginInvoke could fail for lack of a handle, so the
                // write is dropped first.
                if (this.bClosed)
                {
                    return;
                }

                result = this.BeginInvoke(write);
            }
            catch (Exception) when (this.bClosed)
            {
                return;
            }

            // Polls every 100 ms rather than blocking in EndInvoke, so a worker is not left
            // waiting on a window that has stopped running messages.
            while (!result.AsyncWaitHandle.WaitOne(100))
            {
                if (this.bClosed)
                {
                    return;
                }
            }

            this.EndInvoke(result);
        }

        /// <summary>
        /// Counts on the worker thread; the status label is set on the window's thread.
        /// </summary>
        public void PlusThreadCount()
        {
            Interlocked.Increment(ref Form1.workinThreadCount);
            // Copied to a local so the label shows the value from this call, not whatever the
            // count is when the window runs the write.
            int count = Form1.workinThreadCount;
            this.InvokeWhileOpen(delegate
            {
                this.toolStripStatusLabel.Text = "Working threads: " + count.ToString();
                this.toolStrip1.Update();
            });
        }

        public void MinusThreadCount()
        {
            // The count drops at once; the zero test runs later on the window's thread.
            Interlocked.Decrement(ref Form1.workinThreadCount);
            this.InvokeWhileOpen(delegate
            {
                // Read on the window's thread, so the last of these calls sees zero and restores
                // the UI through WorkDone.
                if (Form1.workinThreadCount == 0)
                {
                    this.WorkDone();
                    return;
                }

                int count = Form1.workinThreadCount;
                this.toolStripStatusLabel.Text = "Working threads: " + count.ToString();
                this.toolStrip1.Update();
            });
        }

        /// <summary>
        /// Locks out everything that would change mainDic or the rows while workers enumerate them:
        /// New, Add, Open, import, row deletion and sorting. Start stays enabled so it can act as
        /// Stop.
        /// </summary>
        public void WorkStarted()
        {
            this.toolStripButtonNew.Enabled = false;
            this.toolStripButtonAdd.Enabled = false;
            this.toolStripButtonSave.Enabled = false;
            this.toolStripButtonOpen.Enabled = false;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripSplitButtonImport.Enabled = false;
            this.toolStripDropDownButtonExport.Enabled = false;
            this.fileToolStripMenuItem.Enabled = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            foreach (DataGridViewColumn column in this.dataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            this.toolStripProgressBar.Visible = true;
        }

        /// <summary>
        /// Runs on the window's thread from the MinusThreadCount that brings the count to zero.
        /// Save is enabled regardless, since written results set bChanged.
        /// </summary>
        public void WorkDone()
        {
            this.toolStripButtonStart.Text = "Start";
            // Image 1 of the list is the play image and image 0 the stop image.
            this.toolStripButtonStart.Image = this.imageListToolBar.Images[1];
            this.toolStripButtonStart.Enabled = true;
            this.toolStripButtonNew.Enabled = true;
            this.toolStripButtonAdd.Enabled = true;
            this.toolStripButtonSave.Enabled = true;
            this.toolStripButtonOpen.Enabled = true;
            this.toolStripButtonFilter.Enabled = true;
            this.toolStripSplitButtonImport.Enabled = true;
            this.toolStripDropDownButtonExport.Enabled = true;
            this.fileToolStripMenuItem.Enabled = true;
            this.dataGridView.AllowUserToDeleteRows = true;
            foreach (DataGridViewColumn column in this.dataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            this.toolStripStatusLabel.Text = "Done";
            this.toolStripProgressBar.Visible = false;
        }

        public int CalculateDaysLeft(DateTime dt)
        {
            // TimeSpan.Days truncates toward zero: an expiration 36 hours ahead gives 1, one 12
            // hours past gives 0, and one 36 hours past gives -1.
            return (dt - DateTime.Now).Days;
        }

        /// <summary>
        /// Whole years, using 365-day years, truncated: 800 days gives 2 and 364 days gives 0.
        /// </summary>
        public int CalculateAge(DateTime dt)
        {
            return (DateTime.Now - dt).Days / 365;
        }

        /// <summary>
        /// Deals domains round-robin into count dictionaries. For example, five domains with
        /// count = 2 give sizes 3 and 2. count must be at least 1. With more slots than domains,
        /// the extra dictionaries stay empty.
        /// </summary>
        public Dictionary<string, Domain>[] SplitDictionary(Dictionary<string, Domain> dic, int count)
        {
            Dictionary<string, Domain>[] slices = new Dictionary<string, Domain>[count];

            for (int i = 0; i < count; i++)
            {
                slices[i] = new Dictionary<string, Domain>();
            }

            int slot = 0;

            foreach (Domain domain in dic.Values)
            {
                // The source keys are the same names, so no key repeats within a slice.
                slices[slot].Add(domain.DomainName, domain);
                slot++;

                if (slot >= count)
                {
                    slot = 0;
                }
            }

            return slices;
        }

        private void OnClickAdd(object sender, EventArgs e)
        {
            // The dialog is reused, so the previous entry is cleared first.
            this.dlgAddDomains.textBoxAddDomains.Clear();

            if (this.dlgAddDomains.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            int count;

            // For unregistered copies only the first 20 lines are read, blank ones included: 25
            // lines with 2 blanks among the first 20 add at most 18 names.
            if (!Protection.Registered && this.dlgAddDomains.textBoxAddDomains.Lines.Length > 20)
            {
                count = 20;

                if (MessageBox.Show("In the demo version you can add only 20 domain names.\r\nDo you want to register application and get access to all of its features?", Globals.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.OnClickRegistration(null, null);
                }
            }
            else
            {
                count = this.dlgAddDomains.textBoxAddDomains.Lines.Length;
            }

            this.ShowProgressWindow("Adding domain names...", count);

            for (int i = 0; i < count; i++)
            {
                string line = this.dlgAddDomains.textBoxAddDomains.Lines[i].Trim();

                if (!string.IsNullOrEmpty(line))
                {
                    this.AddDomain(line);

                    // Ticks at i = 0, 100, 200 and so on, and only when that line holds a name.
                    if (i % 100 == 0)
                    {
                        this.TickProgressWindow(i);
                    }
                }
            }

            this.CloseProgressWindow();
            // Enables the buttons and reports any zones that were refused in this batch.
            this.CheckDataGridDomains();
        }

        private unsafe void OnServersClick(object sender, EventArgs e)
        {
            // When the license state check fails, the dialog is not shown.
            if (Protection.Registered && !LicenseCore.IsStateValid(LicenseCore.GetState()))
            {
                return;
            }

            this.dlgServers.ShowDialog();
        }

        private unsafe void OnNewClick(object sender, EventArgs e)
        {
            if (Protection.Registered && !LicenseCore.IsStateConsistent(LicenseCore.GetState()))
            {
                return;
            }

            if (this.bChanged)
            {
                // Yes saves first, No discards, and Cancel keeps the project as it is.
                DialogResult dialogResult = MessageBox.Show("Do you want to save a file?", "Current file is modified", MessageBoxButtons.YesNoCancel);

                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }

                if (dialogResult == DialogResult.Yes)
                {
                    this.OnSave(null, null);
                }
            }

            this.bChanged = false;
            this.fileName = null;
            // mainDic is emptied before the rows, so the RowsRemoved that clearing raises finds no
            // names left to remove.
            this.mainDic.Clear();
            this.dataGridView.Rows.Clear();

            // Nothing has been checked in the new project, so the potential-expired filter is off
            // again.
            this.checkBoxPotentialExpired.Enabled = false;
            this.CheckDataGridDomains();
            this.CheckFile();
        }

        private unsafe void OnOpenClick(object sender, EventArgs e)
        {
            if (this.bChanged)
            {
                DialogResult dialogResult = MessageBox.Show("Do you want to save a file?", "Current file is modified", MessageBoxButtons.YesNoCancel);

                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }

                if (dialogResult == DialogResult.Yes)
                {
                    this.OnSave(null, null);
                }
            }

            if (this.openFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Cleared so the OnNewClick below does not ask to save a second time.
            this.bChanged = false;
            this.OnNewClick(null, null);

            // When the state code from LicenseCore differs from the one tested here, the project
            // has already been cleared and nothing is opened.
            if (Protection.Registered && LicenseCore.GetStateCode(LicenseCore.GetState(), 48u) != 15)
            {
                return;
            }

            this.OpenFile(this.openFileDialog.FileName);
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            // Start: the demo notice only offers registration, and the run goes ahead either way.
            if (this.toolStripButtonStart.Text == "Start")
            {
                if (!Protection.Registered && this.dataGridView.Rows.Count > 20 && MessageBox.Show("In the demo version you can check only 20 domain names.\r\nDo you want to register application and get access to all of its features?", Globals.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.OnClickRegistration(null, null);
                }

                // Cleared before the dispatcher starts, so no worker sees a stale Stop.
                this.bStop = false;
                // The dispatcher runs on its own thread, so this window keeps running messages,
                // which every InvokeWhileOpen waits on.
                this.thread = new Thread(this.StartCheckDomains);
                this.thread.Start();
                this.toolStripButtonStart.Text = "Stop";
                this.toolStripButtonStart.Image = this.imageListToolBar.Images[0];
                this.WorkStarted();
            }
            else if (this.toolStripButtonStart.Text == "Stop")
            {
                // Workers finish their current query and then quit; WorkDone re-enables Start once
                // the count reaches zero.
                this.toolStripButtonStart.Text = "Stopping";
                this.toolStripButtonStart.Enabled = false;
                this.bStop = true;
            }
        }

        private unsafe void OnSettingsClick(object sender, EventArgs e)
        {
            if (Protection.Registered && !LicenseCore.IsStateConsistent(LicenseCore.GetState()))
            {
                return;
            }

            this.dlgSettings.ShowDialog();
        }

        private void OnExportAvaliableShow(object sender, EventArgs e)
        {
            this.dlgShowList.textBoxList.Clear();
            for (int i = 0; i < this.dataGridView.RowCount; i++)
            {
                // Only a status that is exactly "Available" counts.
                if (this.dataGridView.Rows[i].Cells[1].Value != null && this.dataGridView.Rows[i].Cells[1].Value.ToString() == "Available")
                {
                    this.dlgShowList.textBoxList.Text = this.dlgShowList.textBoxList.Text + this.dataGridView.Rows[i].Cells[0].Value.ToString() + "\r\n";
                }
            }

            this.dlgShowList.ShowDialog();
        }

        private void OnExportAvailableSaveText(object sender, EventArgs e)
        {
            if (this.saveFileDialogText.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Opened with append false, so an existing file is overwritten.
            StreamWriter streamWriter = new StreamWriter(this.saveFileDialogText.FileName, false);

            try
            {
                for (int i = 0; i < this.dataGridView.RowCount; i++)
                {
                    if (this.dataGridView.Rows[i].Cells[1].Value != null && this.dataGridView.Rows[i].Cells[1].Value.ToString() == "Available")
                    {
                        streamWriter.WriteLine(this.dataGridView.Rows[i].Cells[0].Value.ToString());
                    }
                }
            }
            finally
            {
                streamWriter.Close();
            }
        }

        private void OnColumnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // WorkStarted already made the columns unsortable; this only tells the user why.
            if (this.toolStripButtonStart.Text != "Start")
            {
                MessageBox.Show("You can't sort column during this process.");
            }
        }

        private void OnClickRegistration(object sender, EventArgs e)
        {
            this.registrationDlg.ShowDialog();

            // Hides the registration items if the dialog registered the copy.
            if (Protection.Registered)
            {
                this.toolStripButtonRegistration.Visible = false;
                this.toolStripSeparatorReg.Visible = false;
                this.registrationToolStripMenuItem.Visible = false;
                this.toolStripSeparatorMenuReg.Visible = false;
            }
        }

        private void OnClickAbout(object sender, EventArgs e)
        {
            this.aboutDlg.ShowDialog();
        }

        private void OnExit(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing, so OnAppClosing can still ask to save or
            // cancel.
            Application.Exit();
        }

        private unsafe void OnCheckAllZones(object sender, EventArgs e)
        {
            if (Protection.Registered && !LicenseCore.IsStateConsistent(LicenseCore.GetState()))
            {
                return;
            }

            // The generator is given the servers list to draw zones from.
            this.dlgCheckAllZones.ZonesListView = this.dlgServers.listViewServers;

            if (this.dlgCheckAllZones.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < this.dlgCheckAllZones.textBoxGenerated.Lines.Length; i++)
                {
                    string line = this.dlgCheckAllZones.textBoxGenerated.Lines[i];

                    // Generated lines are not trimmed, unlike typed and text-file lines.
                    if (!string.IsNullOrEmpty(line))
                    {
                        this.AddDomain(line);
                    }
                }
            }

            // Runs after Cancel as well, which simply refreshes the buttons.
            this.CheckDataGridDomains();
        }

        private void OnImportFromInternet(object sender, EventArgs e)
        {
            this.dlgImportFromInternet.dataGridView.Rows.Clear();
            // The dialog is reused, so its grid is emptied and the address field reset before it
            // opens.
            this.dlgImportFromInternet.textBoxURL.Text = "http://";

            if (this.dlgImportFromInternet.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            int count;

            // For unregistered copies only the first 20 rows are taken.
            if (!Protection.Registered && this.dlgImportFromInternet.dataGridView.Rows.Count > 20)
            {
                count = 20;

                if (MessageBox.Show("In the demo version you can add only 20 domain names.\r\nDo you want to register application and get access to all of its features?", Globals.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.OnClickRegistration(null, null);
                }
            }
            else
            {
                count = this.dlgImportFromInternet.dataGridView.Rows.Count;
            }

            for (int i = 0; i < count; i++)
            {
                // Cell 0 of each imported row must hold a value.
                this.AddDomain(this.dlgImportFromInternet.dataGridView.Rows[i].Cells[0].Value.ToString());
            }

            this.CheckDataGridDomains();
        }

        private void OnSave(object sender, EventArgs e)
        {
            // A project that was never saved goes through Save As to get a file name.
            if (string.IsNullOrEmpty(this.fileName))
            {
                this.OnSaveAs(null, null);
                return;
            }

            this.SaveFile(this.fileName);
        }

        private unsafe void OnOpenTextFile(object sender, EventArgs e)
        {
            string line;

            StreamReader streamReader = null;

            if (this.openFileDialogDomainsText.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // The license state is checked after the file is picked; on failure nothing is read.
            if (Protection.Registered && !LicenseCore.IsStateValid(LicenseCore.GetState()))
            {
                return;
            }

            try
            {
                streamReader = new StreamReader(this.openFileDialogDomainsText.FileName);

                // Each line is trimmed, and blank lines are skipped, as Add skips them.
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        this.AddDomain(line.Trim());
                    }
                }
                // The finally closes it again, which has no further effect; on a failure that
                // close is the one that releases the file.
                streamReader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }

            this.CheckDataGridDomains();
        }

        /// <summary>
        /// Every row is made visible and then each enabled filter may hide it, so a row stays only
        /// if it passes all of them. The name test is a case-sensitive substring match. The date
        /// casts rely on ShowResults storing DateTime and int values.
        /// </summary>
        private void OnFilterTable(object sender, EventArgs e)
        {
            // With no filter set, the rows keep whatever visibility they already had.
            if (string.IsNullOrEmpty(this.textBoxDomainFilter.Text) && !this.checkBoxPotentialExpired.Checked && !this.checkBoxDeysLeft.Checked && !this.checkBoxAge.Checked)
            {
                return;
            }

            bool noNameFilter = string.IsNullOrEmpty(this.textBoxDomainFilter.Text);
            string nameFilter = this.textBoxDomainFilter.Text;
            bool potentialExpired = this.checkBoxPotentialExpired.Checked;
            bool daysLeftEnabled = this.checkBoxDeysLeft.Checked;
            bool ageEnabled = this.checkBoxAge.Checked;
            int daysLeft = (int)this.numericUpDownDaysLeft.Value;
            int age = (int)this.numericUpDownAge.Value;
            DateTime now = DateTime.Now;
            DateTime yearAgo = now.AddYears(-1);
            this.ShowProgressWindow("Filtering...", this.dataGridView.Rows.Count);

            int rowsDone = 0;
            foreach (DataGridViewRow dataGridViewRow in this.dataGridView.Rows)
            {
                dataGridViewRow.Visible = true;

                if (!noNameFilter && !dataGridViewRow.Cells[0].Value.ToString().Contains(nameFilter))
                {
                    dataGridViewRow.Visible = false;
                }

                // A row stays if its expiration has passed; with no expiration, if its update is
                // over a year old; with neither, if its creation is over a year old. A row with no
                // dates at all stays. Expired three days ago stays; no expiration and updated six
                // months ago is hidden.
                if (potentialExpired)
                {
                    if (dataGridViewRow.Cells[4].Value != null && (DateTime)dataGridViewRow.Cells[4].Value > now)
                    {
                        dataGridViewRow.Visible = false;
                    }
                    else if (dataGridViewRow.Cells[4].Value == null && dataGridViewRow.Cells[5].Value != null && (DateTime)dataGridViewRow.Cells[5].Value > yearAgo)
                    {
                        dataGridViewRow.Visible = false;
                    }
                    else if (dataGridViewRow.Cells[4].Value == null && dataGridViewRow.Cells[5].Value == null && dataGridViewRow.Cells[3].Value != null && (DateTime)dataGridViewRow.Cells[3].Value > yearAgo)
                    {
                        dataGridViewRow.Visible = false;
                    }
                }

                // With a threshold of 30, a row with 45 days left is hidden, while 30 and -5 stay;
                // a row with no days left is hidden.
                if (daysLeftEnabled && dataGridViewRow.Cells[6].Value != null && (int)dataGridViewRow.Cells[6].Value > daysLeft)
                {
                    dataGridViewRow.Visible = false;
                }
                else if (daysLeftEnabled && dataGridViewRow.Cells[6].Value == null)
                {
                    dataGridViewRow.Visible = false;
                }

                // With a threshold of 2, age 1 is hidden and age 2 stays; a row with no age is
                // hidden.
                if (ageEnabled && dataGridViewRow.Cells[7].Value != null && (int)dataGridViewRow.Cells[7].Value < age)
                {
                    dataGridViewRow.Visible = false;
                }
                else if (ageEnabled && dataGridViewRow.Cells[7].Value == null)
                {
                    dataGridViewRow.Visible = false;
                }

                rowsDone++;

                // Ticks every 100 rows; the dialog closes without a final tick.
                if (rowsDone % 100 == 0)
                {
                    this.TickProgressWindow(rowsDone);
                }
            }

            this.CloseProgressWindow();
        }

        private void OnRemoveFilter(object sender, EventArgs e)
        {
            // Only the text is cleared; the check boxes keep their state for the next filtering.
            this.textBoxDomainFilter.Text = "";
            foreach (DataGridViewRow row in this.dataGridView.Rows)
            {
                row.Visible = true;
            }
        }

        private void OnFilterClick(object sender, EventArgs e)
        {
            if (this.splitContainer.Panel1Collapsed)
            {
                // Opens the panel at 94 pixels; a second click closes it.
                this.splitContainer.SplitterDistance = 94;
                this.splitContainer.Panel1Collapsed = false;
                return;
            }

            this.OnCloseFilter(null, null);
        }

        private void OnCloseFilter(object sender, EventArgs e)
        {
            // Only the panel closes; rows stay as the last filtering left them.
            this.splitContainer.SplitterDistance = 0;
            this.splitContainer.Panel1Collapsed = true;
        }

        private void OnImportCSV(object sender, EventArgs e)
        {
            if (this.dlgImportCSV.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            if (!Protection.Registered && this.dlgImportCSV.dataGridView.Rows.Count > 20 && MessageBox.Show("In the demo version you can add only 20 domain names.\r\nDo you want to register application and get access to all of its features?", Globals.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.OnClickRegistration(null, null);
            }

            foreach (DataGridViewRow dataGridViewRow in this.dlgImportCSV.dataGridView.Rows)
            {
                // Takes, from each row, the column chosen in the dialog; every row of its grid
                // goes through AddDomain.
                this.AddDomain(dataGridViewRow.Cells[this.dlgImportCSV.selectedColumnIndex].Value.ToString());
            }

            this.CheckDataGridDomains();
        }

        private void OnFind(object sender, EventArgs e)
        {
        }

        private void OnDaysLeftFilterEnable(object sender, EventArgs e)
        {
            // OnFilterTable reads only the check box, not whether the spinner is enabled.
            this.labelDaysLeft.Enabled = this.checkBoxDeysLeft.Checked;
            this.numericUpDownDaysLeft.Enabled = this.checkBoxDeysLeft.Checked;
        }

        private void OnAgeFilterEnable(object sender, EventArgs e)
        {
            this.labelAge.Enabled = this.checkBoxAge.Checked;
            this.numericUpDownAge.Enabled = this.checkBoxAge.Checked;
        }

        private void OnSaveAs(object sender, EventArgs e)
        {
            // Cancel keeps the old fileName.
            if (this.saveFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            this.fileName = this.saveFileDialog.FileName;
            this.SaveFile(this.fileName);
        }

        private unsafe void OnExportCSV(object sender, EventArgs e)
        {
            string separator;
            string line;

            StreamWriter streamWriter = null;

            if (this.dlgExportCSV.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            this.exportFileDialog.Filter = "CSV files|*.csv|All files|*.*";
            this.exportFileDialog.Title = "Export CSV";

            if (this.exportFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Checked after both dialogs; on failure nothing is written.
            if (Protection.Registered && !LicenseCore.IsStateValid(LicenseCore.GetState()))
            {
                return;
            }

            separator = this.dlgExportCSV.textBoxSeparator.Text;
            try
            {
                streamWriter = new StreamWriter(this.exportFileDialog.FileName);

                if (this.dlgExportCSV.checkBoxIncludeHeader.Checked)
                {
                    // Each row below has 8 fields, the same as this header.
                    streamWriter.WriteLine("Domain" + separator + "Status" + separator + "Whois Server" + separator + "Creation Date" + separator + "Expiration Date" + separator + "Last Updated" + separator + "Deys Left" + separator + "Age");
                }

                foreach (DataGridViewRow dataGridViewRow in this.dataGridView.Rows)
                {
                    line = "";

                    // A separator follows every cell except column 7: a row becomes
                    // "a.com;Available;...;12;3" with ";". Values are written as their ToString
                    // text, an empty cell as an empty field.
                    foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
                    {
                        if (dataGridViewCell.Value != null)
                        {
                            line = line + dataGridViewCell.Value;
                        }

                        if (dataGridViewCell.ColumnIndex != 7)
                        {
                            line += separator;
                        }
                    }

                    streamWriter.WriteLine(line);
                }

                streamWriter.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Mono's grid raises no UserDeletingRow, so a name whose row has left the grid is
        /// removed from mainDic here.
        /// </summary>
        private void OnRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            foreach (Dictionary<string, Domain> zone in this.mainDic.Values)
            {
                // Enumerates a copy, because RemoveDomain removes from the dictionary being
                // scanned; a row that has left the grid has DataGridView set to null.
                foreach (Domain domain in new List<Domain>(zone.Values))
                {
                    if (domain.Row != null && domain.Row.DataGridView == null)
                    {
                        this.RemoveDomain(domain.DomainName);
                    }
                }
            }

            // UserDeletingRow refreshes the buttons while the row is still there; now it is gone.
            this.CheckDataGridDomains();
        }

        private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Runs before the row leaves the grid, so the CheckDataGridDomains in RemoveDomain
            // still counts it, and OnRowsRemoved refreshes again afterwards.
            this.RemoveDomain(e.Row.Cells[0].Value.ToString());
        }

        private void OnOnlineHelp(object sender, EventArgs e)
        {
            // Hands the address to the shell, which opens it in the default browser.
            Process.Start("http://www.help.example/support");
        }

        private unsafe void OnAppClosing(object sender, FormClosingEventArgs e)
        {
            // When the license state check fails, the method returns at once: no save prompt, and
            // bStop and bClosed stay as they are.
            if (Protection.Registered && !LicenseCore.IsStateValid(LicenseCore.GetState()))
            {
                return;
            }

            if (this.bChanged)
            {
                DialogResult dialogResult = MessageBox.Show("Do you want to save a file?", "Current file is modified", MessageBoxButtons.YesNoCancel);

                if (dialogResult == DialogResult.Cancel)
                {
                    // Cancel keeps the window open, and any running check keeps going.
                    e.Cancel = true;
                    return;
                }

                if (dialogResult == DialogResult.Yes)
                {
                    this.OnSave(null, null);
                }
            }

            // The window closes for good: a running check stops as Stop stops it, and its
            // workers leave the window alone.
            this.bStop = true;
            this.bClosed = true;
        }

        private void OnMainWindowLoad(object sender, EventArgs e)
        {
            // Runs on the window's thread after its handle exists; the grid and mainDic are both
            // empty at this point.
            if (!string.IsNullOrEmpty(Form1.m_ShellOpenFileName))
            {
                this.OpenFile(Form1.m_ShellOpenFileName);
            }
        }
    }
}
