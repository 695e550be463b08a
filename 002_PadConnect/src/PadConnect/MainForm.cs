/*
 * Main window of a tray application that takes PDF documents either from a socket protocol server
 * (config._WatcherSystem 0) or from a watched input folder (1), opens each in a DocForm embedded
 * in its own tab, and tracks per-document status codes in documents.xml in the startup folder.
 * Connector, watcher and DocForm callbacks are marshalled with Invoke onto the UI thread. There,
 * tabs, the connector's receivedDocs list and the status table are updated together, and each
 * tab's Tag holds the document id. A signature-pad driver is loaded by reflection, and its
 * connection state colours the tray icon. When signing completes, ClearSignedDocForm or
 * GetSignedDoc closes the tab and, in watcher mode, FinalOperations emails the file and moves or
 * copies it to the out folder, moving its status through 1007 and 1008; cancellation paths delete
 * files instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Global;
using PadConnectDLL;
using IPadDevices;
using System.Reflection;


namespace PadConnect
{
    public class MainForm : Form
    {
        /// <summary>
        /// Replaced by every StartWatcher call; OnError disposes the current instance before each
        /// retry.
        /// </summary>
        private FileSystemWatcher fsWatcher;
        /// <summary>
        /// Loaded from sIniPath in MainForm_Load; SendDocToEmail and Tabs_MouseClick create it
        /// themselves if it is still null when they run.
        /// </summary>
        private Configure config;
        /// <summary>
        /// Holds the protocol server and the receivedDocs list; NewDocReceived adds every opened
        /// Doc to that list, so GetReceivedDocByID finds documents from either the socket or the
        /// watched folder.
        /// </summary>
        private PadConnectDLL.PadConnectDLL connector = new PadConnectDLL.PadConnectDLL();
        private string sIniPath = Application.StartupPath + "\\PadConnect.ini";
        
        /// <summary>
        /// Set only by the tray Close item, so MainForm_FormClosing takes its exit path instead of
        /// hiding the window; the exit path resets it.
        /// </summary>
        private bool bCloseFromMenu = false;
        /// <summary>
        /// True while RemoveDoc or MoveDocToOut delete or move files themselves, so OnDeleted skips
        /// those deletions instead of also removing status entries; both methods reset it on
        /// success and in their catch blocks.
        /// </summary>
        private bool bAutoMoved = false;
        /// <summary>
        /// Mirrors tsbManualMode.Checked via checkManualMode; SetToolBarEnabled reads it to keep
        /// page navigation enabled even after AutoNextSign has just disabled it.
        /// </summary>
        private bool bManualMode = false;

        /// <summary>
        /// Created by RegPad from whichever driver assembly the pad type selects; GetState treats a
        /// null pad as not connected, and CancelAll clears it only when non-null.
        /// </summary>
        internal IPadContract _pad;
        /// <summary>
        /// Set by the pad's arrival and removal events; the one-second timer asks _pad.IsConnected
        /// directly instead, so the tray icon follows whichever of the two updates it last.
        /// </summary>
        private bool _padConnected;
      
        private Sign[] signData;
       
        #region Windows Form Designer generated code
        
        private IContainer components;
        private OpenFileDialog dlgOpenFile;
        private TabControl Tabs;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contMenu;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.Timer tmpPadConnected;
        private System.Windows.Forms.ToolStrip tsDoc;
        private System.Windows.Forms.ToolStripButton tsbFirst;
        private System.Windows.Forms.ToolStripButton tsbPrev;
        private System.Windows.Forms.ToolStripTextBox tstbPage;
        private System.Windows.Forms.ToolStripButton tsbNext;
        private System.Windows.Forms.ToolStripButton tsbLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbActual;
        private System.Windows.Forms.ToolStripButton tsbFitPage;
        private System.Windows.Forms.ToolStripButton tsbFitWidth;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbPrevSign;
        private System.Windows.Forms.ToolStripButton tsbSign;
        private System.Windows.Forms.ToolStripButton tsbNextSign;
        private System.Windows.Forms.ToolStripButton tsbClean;
        private System.Windows.Forms.ToolStripButton tsbAbout;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbOK;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private PrintDialog dlgPrint;
        private System.Windows.Forms.ToolStripButton tsbCancelAll;
        private System.Windows.Forms.ToolStripButton tsbClearSigns;
        private System.Windows.Forms.ToolStripButton tsbPrt;
        private System.Windows.Forms.ToolStripButton tsbEml;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbManualMode;
        private System.Windows.Forms.ToolStripButton tsbMMPlus;
        private System.Windows.Forms.ToolStripButton tsbMMMinus;
        private System.Windows.Forms.ToolStripButton tsbMMClose;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Points that matter elsewhere: tmpPadConnected ticks every 1000 ms but
        /// only starts once RegPad succeeds; the four manual-mode buttons carry Tag "m" so
        /// SetToolBarEnabled never touches them, and three of them start disabled until
        /// checkManualMode enables them; tsbPrt and tsbEml toggle their Checked state on click; the
        /// form starts minimized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.Tabs = new System.Windows.Forms.TabControl();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmpPadConnected = new System.Windows.Forms.Timer(this.components);
            this.tsDoc = new System.Windows.Forms.ToolStrip();
            this.tsbFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbPrev = new System.Windows.Forms.ToolStripButton();
            this.tstbPage = new System.Windows.Forms.ToolStripTextBox();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsbLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbActual = new System.Windows.Forms.ToolStripButton();
            this.tsbFitPage = new System.Windows.Forms.ToolStripButton();
            this.tsbFitWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrevSign = new System.Windows.Forms.ToolStripButton();
            this.tsbSign = new System.Windows.Forms.ToolStripButton();
            this.tsbNextSign = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbManualMode = new System.Windows.Forms.ToolStripButton();
            this.tsbMMPlus = new System.Windows.Forms.ToolStripButton();
            this.tsbMMMinus = new System.Windows.Forms.ToolStripButton();
            this.tsbMMClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbClean = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrt = new System.Windows.Forms.ToolStripButton();
            this.tsbEml = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOK = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.tsbCancelAll = new System.Windows.Forms.ToolStripButton();
            this.tsbClearSigns = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAbout = new System.Windows.Forms.ToolStripButton();
            this.dlgPrint = new System.Windows.Forms.PrintDialog();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contMenu.SuspendLayout();
            this.tsDoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tabs
            // 
            this.Tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tabs.Location = new System.Drawing.Point(0, 54);
            this.Tabs.Name = "Tabs";
            this.Tabs.SelectedIndex = 0;
            this.Tabs.Size = new System.Drawing.Size(1265, 623);
            this.Tabs.TabIndex = 1;
            this.Tabs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Tabs_DrawItem);
            this.Tabs.SelectedIndexChanged += new System.EventHandler(this.Tabs_SelectedIndexChanged);
            this.Tabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.Tabs_Selecting);
            this.Tabs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Tabs_MouseClick);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contMenu;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "PadConnect";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // contMenu
            // 
            this.contMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.configureToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.licenseToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.contMenu.Name = "contMenu";
            this.contMenu.Size = new System.Drawing.Size(153, 136);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.showToolStripMenuItem.Text = "Restore";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.configureToolStripMenuItem.Text = "Configure";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // tmpPadConnected
            // 
            this.tmpPadConnected.Interval = 1000;
            this.tmpPadConnected.Tick += new System.EventHandler(this.tmpPadConnected_Tick);
            // 
            // tsDoc
            // 
            this.tsDoc.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsDoc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFirst,
            this.tsbPrev,
            this.tstbPage,
            this.tsbNext,
            this.tsbLast,
            this.toolStripSeparator1,
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.toolStripSeparator2,
            this.tsbActual,
            this.tsbFitPage,
            this.tsbFitWidth,
            this.toolStripSeparator3,
            this.tsbPrevSign,
            this.tsbSign,
            this.tsbNextSign,
            this.toolStripSeparator8,
            this.tsbManualMode,
            this.tsbMMPlus,
            this.tsbMMMinus,
            this.tsbMMClose,
            this.toolStripSeparator6,
            this.tsbPrint,
            this.tsbClean,
            this.toolStripSeparator4,
            this.tsbPrt,
            this.tsbEml,
            this.toolStripSeparator7,
            this.tsbOK,
            this.tsbClear,
            this.tsbCancel,
            this.tsbCancelAll,
            this.tsbClearSigns,
            this.toolStripSeparator5,
            this.tsbAbout});
            this.tsDoc.Location = new System.Drawing.Point(0, 0);
            this.tsDoc.Name = "tsDoc";
            this.tsDoc.Size = new System.Drawing.Size(1265, 54);
            this.tsDoc.TabIndex = 0;
            this.tsDoc.Text = "toolStrip1";
            this.tsDoc.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsDoc_ItemClicked);
            // 
            // tsbFirst
            // 
            this.tsbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFirst.Image = PadConnect.Properties.Resources.Button_First;
            this.tsbFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFirst.Name = "tsbFirst";
            this.tsbFirst.Size = new System.Drawing.Size(36, 51);
            this.tsbFirst.Text = "toolStripButton1";
            this.tsbFirst.ToolTipText = "First Page";
            this.tsbFirst.Click += new System.EventHandler(this.tsbFirst_Click);
            // 
            // tsbPrev
            // 
            this.tsbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrev.Image = PadConnect.Properties.Resources.Button_Back;
            this.tsbPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrev.Name = "tsbPrev";
            this.tsbPrev.Size = new System.Drawing.Size(36, 51);
            this.tsbPrev.Text = "toolStripButton1";
            this.tsbPrev.ToolTipText = "Previous Page";
            this.tsbPrev.Click += new System.EventHandler(this.tsbPrev_Click);
            // 
            // tstbPage
            // 
            this.tstbPage.Name = "tstbPage";
            this.tstbPage.Size = new System.Drawing.Size(100, 54);
            this.tstbPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbPage_KeyDown);
            this.tstbPage.Click += new System.EventHandler(this.tstbPage_Click);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = PadConnect.Properties.Resources.Button_Next;
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(36, 51);
            this.tsbNext.Text = "toolStripButton1";
            this.tsbNext.ToolTipText = "Next Page";
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // tsbLast
            // 
            this.tsbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLast.Image = PadConnect.Properties.Resources.Button_Last;
            this.tsbLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLast.Name = "tsbLast";
            this.tsbLast.Size = new System.Drawing.Size(36, 51);
            this.tsbLast.Text = "toolStripButton1";
            this.tsbLast.ToolTipText = "Last Page";
            this.tsbLast.Click += new System.EventHandler(this.tsbLast_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = PadConnect.Properties.Resources.Zoom_in;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(36, 51);
            this.tsbZoomIn.Text = "toolStripButton1";
            this.tsbZoomIn.ToolTipText = "Zoom In";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = PadConnect.Properties.Resources.Zoom_out;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(36, 51);
            this.tsbZoomOut.Text = "toolStripButton1";
            this.tsbZoomOut.ToolTipText = "Zoom Out";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbActual
            // 
            this.tsbActual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbActual.Image = PadConnect.Properties.Resources.actual;
            this.tsbActual.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbActual.Name = "tsbActual";
            this.tsbActual.Size = new System.Drawing.Size(36, 51);
            this.tsbActual.Text = "toolStripButton1";
            this.tsbActual.ToolTipText = "Actual Size";
            this.tsbActual.Click += new System.EventHandler(this.tsbActual_Click);
            // 
            // tsbFitPage
            // 
            this.tsbFitPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFitPage.Image = PadConnect.Properties.Resources.fitpage;
            this.tsbFitPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFitPage.Name = "tsbFitPage";
            this.tsbFitPage.Size = new System.Drawing.Size(36, 51);
            this.tsbFitPage.Text = "toolStripButton2";
            this.tsbFitPage.ToolTipText = "Fit Page";
            this.tsbFitPage.Click += new System.EventHandler(this.tsbFitPage_Click);
            // 
            // tsbFitWidth
            // 
            this.tsbFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFitWidth.Image = PadConnect.Properties.Resources.fitwidth;
            this.tsbFitWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFitWidth.Name = "tsbFitWidth";
            this.tsbFitWidth.Size = new System.Drawing.Size(36, 51);
            this.tsbFitWidth.Text = "toolStripButton3";
            this.tsbFitWidth.ToolTipText = "Fit Width";
            this.tsbFitWidth.Click += new System.EventHandler(this.tsbFitWidth_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbPrevSign
            // 
            this.tsbPrevSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrevSign.Image = PadConnect.Properties.Resources.Button_Back;
            this.tsbPrevSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrevSign.Name = "tsbPrevSign";
            this.tsbPrevSign.Size = new System.Drawing.Size(36, 51);
            this.tsbPrevSign.Text = "toolStripButton1";
            this.tsbPrevSign.ToolTipText = "Previous Sign";
            this.tsbPrevSign.Click += new System.EventHandler(this.tsbPrevSign_Click);
            // 
            // tsbSign
            // 
            this.tsbSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSign.Image = PadConnect.Properties.Resources.Edit;
            this.tsbSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSign.Name = "tsbSign";
            this.tsbSign.Size = new System.Drawing.Size(36, 51);
            this.tsbSign.Text = "toolStripButton4";
            this.tsbSign.ToolTipText = "Sign";
            this.tsbSign.Click += new System.EventHandler(this.tsbSign_Click);
            // 
            // tsbNextSign
            // 
            this.tsbNextSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNextSign.Image = PadConnect.Properties.Resources.Button_Next;
            this.tsbNextSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNextSign.Name = "tsbNextSign";
            this.tsbNextSign.Size = new System.Drawing.Size(36, 51);
            this.tsbNextSign.Text = "toolStripButton2";
            this.tsbNextSign.ToolTipText = "Next Sign";
            this.tsbNextSign.Click += new System.EventHandler(this.tsbNextSign_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbManualMode
            // 
            this.tsbManualMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbManualMode.Image = ((System.Drawing.Image)(resources.GetObject("tsbManualMode.Image")));
            this.tsbManualMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbManualMode.Name = "tsbManualMode";
            this.tsbManualMode.Size = new System.Drawing.Size(36, 51);
            this.tsbManualMode.Tag = "m";
            this.tsbManualMode.Text = "Manual mode";
            this.tsbManualMode.Click += new System.EventHandler(this.tsbManualMode_Click);
            // 
            // tsbMMPlus
            // 
            this.tsbMMPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMMPlus.Enabled = false;
            this.tsbMMPlus.Image = ((System.Drawing.Image)(resources.GetObject("tsbMMPlus.Image")));
            this.tsbMMPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMMPlus.Name = "tsbMMPlus";
            this.tsbMMPlus.Size = new System.Drawing.Size(36, 51);
            this.tsbMMPlus.Tag = "m";
            this.tsbMMPlus.Text = "Add signature";
            this.tsbMMPlus.Click += new System.EventHandler(this.tsbMMPlus_Click);
            // 
            // tsbMMMinus
            // 
            this.tsbMMMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMMMinus.Enabled = false;
            this.tsbMMMinus.Image = ((System.Drawing.Image)(resources.GetObject("tsbMMMinus.Image")));
            this.tsbMMMinus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMMMinus.Name = "tsbMMMinus";
            this.tsbMMMinus.Size = new System.Drawing.Size(36, 51);
            this.tsbMMMinus.Tag = "m";
            this.tsbMMMinus.Text = "Delete signature";
            this.tsbMMMinus.Click += new System.EventHandler(this.tsbMMMinus_Click);
            // 
            // tsbMMClose
            // 
            this.tsbMMClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMMClose.Enabled = false;
            this.tsbMMClose.Image = ((System.Drawing.Image)(resources.GetObject("tsbMMClose.Image")));
            this.tsbMMClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMMClose.Name = "tsbMMClose";
            this.tsbMMClose.Size = new System.Drawing.Size(36, 51);
            this.tsbMMClose.Tag = "m";
            this.tsbMMClose.Text = "Finish";
            this.tsbMMClose.Click += new System.EventHandler(this.tsbMMClose_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbPrint
            // 
            this.tsbPrint.Image = PadConnect.Properties.Resources.print;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(53, 51);
            this.tsbPrint.Text = "Original";
            this.tsbPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPrint.ToolTipText = "Print";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tsbClean
            // 
            this.tsbClean.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClean.Image = PadConnect.Properties.Resources.Wide_brush;
            this.tsbClean.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClean.Name = "tsbClean";
            this.tsbClean.Size = new System.Drawing.Size(36, 51);
            this.tsbClean.Text = "toolStripButton1";
            this.tsbClean.ToolTipText = "Clean Sign";
            this.tsbClean.Visible = false;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbPrt
            // 
            this.tsbPrt.CheckOnClick = true;
            this.tsbPrt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrt.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrt.Image")));
            this.tsbPrt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrt.Name = "tsbPrt";
            this.tsbPrt.Size = new System.Drawing.Size(36, 51);
            this.tsbPrt.Text = "Print";
            this.tsbPrt.Click += new System.EventHandler(this.tsbPrt_Click);
            // 
            // tsbEml
            // 
            this.tsbEml.CheckOnClick = true;
            this.tsbEml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEml.Image = ((System.Drawing.Image)(resources.GetObject("tsbEml.Image")));
            this.tsbEml.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEml.Name = "tsbEml";
            this.tsbEml.Size = new System.Drawing.Size(36, 51);
            this.tsbEml.Text = "Email";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbOK
            // 
            this.tsbOK.AutoSize = false;
            this.tsbOK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbOK.Image = PadConnect.Properties.Resources.print;
            this.tsbOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOK.Name = "tsbOK";
            this.tsbOK.Size = new System.Drawing.Size(47, 36);
            this.tsbOK.Text = "OK";
            this.tsbOK.Click += new System.EventHandler(this.tsbOK_Click);
            // 
            // tsbClear
            // 
            this.tsbClear.AutoSize = false;
            this.tsbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClear.Image = ((System.Drawing.Image)(resources.GetObject("tsbClear.Image")));
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(60, 36);
            this.tsbClear.Text = "Clear Pad";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tsbCancel
            // 
            this.tsbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tsbCancel.Image")));
            this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.Size = new System.Drawing.Size(47, 51);
            this.tsbCancel.Text = "Cancel";
            this.tsbCancel.Click += new System.EventHandler(this.tsbCancel_Click);
            // 
            // tsbCancelAll
            // 
            this.tsbCancelAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCancelAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbCancelAll.Image")));
            this.tsbCancelAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancelAll.Name = "tsbCancelAll";
            this.tsbCancelAll.Size = new System.Drawing.Size(64, 51);
            this.tsbCancelAll.Text = "Cancel All";
            this.tsbCancelAll.Click += new System.EventHandler(this.tsbCancelAll_Click);
            // 
            // tsbClearSigns
            // 
            this.tsbClearSigns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClearSigns.Image = ((System.Drawing.Image)(resources.GetObject("tsbClearSigns.Image")));
            this.tsbClearSigns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearSigns.Name = "tsbClearSigns";
            this.tsbClearSigns.Size = new System.Drawing.Size(69, 51);
            this.tsbClearSigns.Text = "Clear Signs";
            this.tsbClearSigns.Click += new System.EventHandler(this.tsbClearSigns_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 54);
            // 
            // tsbAbout
            // 
            this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAbout.Image = ((System.Drawing.Image)(resources.GetObject("tsbAbout.Image")));
            this.tsbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAbout.Name = "tsbAbout";
            this.tsbAbout.Size = new System.Drawing.Size(36, 51);
            this.tsbAbout.Text = "About";
            this.tsbAbout.Click += new System.EventHandler(this.tsbAbout_Click);
            // 
            // dlgPrint
            // 
            this.dlgPrint.UseEXDialog = true;
            // 
            // licenseToolStripMenuItem
            // 
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.licenseToolStripMenuItem.Text = "License";
            this.licenseToolStripMenuItem.Click += new System.EventHandler(this.licenseToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1265, 677);
            this.Controls.Add(this.Tabs);
            this.Controls.Add(this.tsDoc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "PadConnect";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.contMenu.ResumeLayout(false);
            this.tsDoc.ResumeLayout(false);
            this.tsDoc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Errors from the designer setup are only shown, so a constructed form may still lack some
        /// controls, and Load then runs against whatever was built.
        /// </summary>
        public MainForm()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Replaces the current pad driver. The old instance is destroyed first. The DLL chosen by
        /// config._PadType is loaded from the startup folder, and the first exported type
        /// implementing an interface named IPadContract is instantiated with its parameterless
        /// constructor. The new pad is created against this form's control collection, its arrival
        /// and removal events update the tray icon, and the polling timer is started. Any failure
        /// is shown and logged.
        /// </summary>
        private void RegPad()
        {
            try
            {
                if (_pad != null)
                {
                    _pad.Destroy();
                }
               
                Assembly asmLib = null;
                // The pad type must equal one of two exact, case-sensitive strings; any other
                // value shows a message and returns before the timer is started, so the tray icon
                // is never polled.
                if (config._PadType == "Wacom STU")
                {
                    string sDllPath = Application.StartupPath + "\\PadWacomNew.dll";
                    if (!File.Exists(sDllPath))
                    {
                        MessageBox.Show("Wacom driver is missing.");
                        return;
                    }
                    asmLib = Assembly.LoadFile(sDllPath);
                }
                else if (config._PadType == "Topaz T-L460-HSB-R")
                {
                    string sDllPath = Application.StartupPath + "\\PadTopaz.dll";
                    if (!File.Exists(sDllPath))
                    {
                        MessageBox.Show("Topaz driver is missing.");
                        return;
                    }
                    asmLib = Assembly.LoadFile(sDllPath);
                }
                else
                {
                    MessageBox.Show("Pad Type not defined");
                    return;
                }

                // Types are scanned in assembly order and the first one implementing the interface
                // wins; the break keeps later implementations from replacing it.
                foreach (var definedType in asmLib.GetTypes())
                {
                    if (definedType.GetInterface("IPadContract") != null)
                    {
                        _pad = (IPadContract)asmLib.CreateInstance(definedType.FullName);
                        break;
                    }
                }

                _pad.Create(this.Controls);
                _pad.OnDeviceArrived += new VoidDelegate(_pad_OnDeviceArrived);
                _pad.OnDeviceRemoved += new VoidDelegate(_pad_OnDeviceRemoved);

                // Started only after Create and the event wiring, so each tick polls an already
                // created pad.
                tmpPadConnected.Enabled = true;
                CGlobal.Write2Log("MainForm::RegPad _pad.Create : " + _pad.GetHashCode());
               
                
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error in MainForm::RegPad : " + exc.Message);
                CGlobal.Write2Log("MainForm_RegPad :: " + exc.Message);
            }
        }
        void _pad_OnDeviceRemoved()
        {
            CGlobal.Write2Log("_pad_OnDeviceRemoved");

            _padConnected = false;
            notifyIcon.Icon = PadConnect.Properties.Resources.red;
        }
        void _pad_OnDeviceArrived()
        {
            CGlobal.Write2Log("_pad_OnDeviceArrived");

            _padConnected = true;
            notifyIcon.Icon = PadConnect.Properties.Resources.green;
        }
        /// <summary>
        /// Starts watching the input folder and reports whether it is being watched. A leading
        /// single backslash makes config._In relative to the startup folder, while a
        /// double-backslash network path is kept: "\In" becomes StartupPath + "\In". An empty or
        /// one-character value makes Substring throw, and the catch logs it and returns false.
        /// </summary>
        private bool StartWatcher() {
            try {
                string sDocDir = config._In;
                if (sDocDir.Substring(0, 1) == "\\" && sDocDir.Substring(1, 1) != "\\") {
                    sDocDir = Application.StartupPath + config._In;
                }
                // The folder is created if absent and then checked again, so a path that cannot be
                // created returns false instead of reaching the watcher.
                if (!Directory.Exists(sDocDir))
                    Directory.CreateDirectory(sDocDir);

                if (!Directory.Exists(sDocDir)) {
                    return false;
                }
                // Subfolders and every notify filter are included, so events can also arrive for
                // files below the input folder; handlers run on watcher threads, which is why they
                // pass UI and status-table work through Invoke.
                fsWatcher = new FileSystemWatcher();
                fsWatcher.Path = sDocDir;
                fsWatcher.Filter = "*.*";
                fsWatcher.IncludeSubdirectories = true;
                fsWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName
                                              | NotifyFilters.Attributes | NotifyFilters.Size
                                              | NotifyFilters.LastWrite | NotifyFilters.LastAccess
                                              | NotifyFilters.CreationTime | NotifyFilters.Security;
                fsWatcher.EnableRaisingEvents = true;
                fsWatcher.Changed += new FileSystemEventHandler(OnChanged);
                fsWatcher.Created += new FileSystemEventHandler(OnCreated);
                fsWatcher.Deleted += new FileSystemEventHandler(OnDeleted);
                fsWatcher.Renamed += new RenamedEventHandler(OnRenamed);
                fsWatcher.Error += new ErrorEventHandler(OnError);
                return true;
            }
            catch (Exception exc) {
                CGlobal.Write2Log("MainForm_StartWatcher :: " + exc.Message);
                return false;
            }
        }
        /// <summary>
        /// Runs on a watcher thread. The extension test is unanchored, so it accepts any extension
        /// containing .pdf or .ps. A .ps file is only converted: the resulting PDF lands in the
        /// same watched folder, and its own Created event later takes the PDF path. A PDF is turned
        /// into a Doc, recorded with status 0, and opened in a new tab, all on the UI thread.
        /// </summary>
        public void OnCreated(object sender, FileSystemEventArgs e) {
            string ext = System.IO.Path.GetExtension(e.FullPath);
            if (Regex.IsMatch(ext, "\\.pdf|\\.ps", RegexOptions.IgnoreCase)) {
                string fn = e.FullPath;
                if (Regex.IsMatch(ext, "\\.ps", RegexOptions.IgnoreCase)) {
                    // The converted path is discarded here; the follow-up Created event for the
                    // new PDF is what opens it.
                    this.Invoke(new Func<string, string>(ConvertToPdf), fn);
                    return;
                }
                this.Invoke(new Action(() => NewDocReceived(GetNewDocFromIn(fn), null, false)));
            }
        }
        /// <summary>
        /// Converts a PostScript file to a PDF in the same folder through the native converter and
        /// returns the new path, or an empty string on any failure. The output name is the current
        /// local time as year, month, day, a literal T, hours, minutes, seconds and milliseconds,
        /// so a.ps becomes an 18-character name plus .pdf rather than a.pdf.
        /// </summary>
        public string ConvertToPdf(string psPath) {
            string timestamp = System.DateTime.Now.ToString("yyyyMMddTHHmmssfff");
            string pdfPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(psPath), timestamp + ".pdf");
            try {
                string cmdLine=string.Empty;
                cmdLine = "ps2pdf -$ <PS2PDF_LICENSE_KEY> \"" +  psPath + "\" \"" + pdfPath + "\" ";
                // A non-zero return counts as failure; the source .ps is then kept, and callers
                // such as OnRenamed stop on the empty result.
                int ret = VeryPDF_PSToPDF(cmdLine);
                if (ret != 0) {
                    return "";
                }

                // The .ps is deleted only after a successful conversion; inside a watched folder
                // this deletion raises OnDeleted, which maps it to a PDF with the .ps file's base
                // name.
                File.Delete(psPath);
                return pdfPath;
            }
            catch (Exception exc) {
                MessageBox.Show("Failed to convert ps file to pdf : " + exc.Message);
                return "";
            }
        }
        /// <summary>
        /// Change events are accepted and ignored; only creation, rename and deletion drive the
        /// status table.
        /// </summary>
        public void OnChanged(object sender, FileSystemEventArgs e) {
        }
        /// <summary>
        /// Keeps the status table and the sidecar .xml in step with a renamed document. For a .ps
        /// target, the old name is mapped to a PDF with the same base name, and the new file is
        /// converted right here on the watcher thread. Renaming a.ps to b.ps therefore renames the
        /// entry dir\a.pdf to the timestamped PDF. A .pdf rename such as a.pdf to b.pdf renames the
        /// entry directly. Only the new path's extension is tested.
        /// </summary>
        public void OnRenamed(object sender, RenamedEventArgs e) {
            string ext = System.IO.Path.GetExtension(e.FullPath);
            if (Regex.IsMatch(ext, "\\.pdf|\\.ps", RegexOptions.IgnoreCase)) {
                string fn = e.FullPath;
                string oldfn = e.OldFullPath;
                if (Regex.IsMatch(ext, "\\.ps", RegexOptions.IgnoreCase)) {
                    oldfn = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(oldfn),
                                                   System.IO.Path.GetFileNameWithoutExtension(oldfn) + ".pdf");
                    // An empty result means the conversion failed, and the status table is left
                    // untouched.
                    fn = ConvertToPdf(fn);
                    if (fn.Length == 0)
                        return;
                }
                this.Invoke(new Action<string, string>(RenameEntryInStatusTable), new Object[] { oldfn, fn });
            }
        }
        /// <summary>
        /// While bAutoMoved is set, the deletion came from this form and is ignored. Otherwise any
        /// deleted .pdf or .ps is mapped to the PDF path with the same base name, so deleting
        /// dir\x.ps or dir\x.pdf both remove the entry for dir\x.pdf and its sidecar .xml.
        /// </summary>
        public void OnDeleted(object sender, FileSystemEventArgs e) {
            if (bAutoMoved)
                return;
            string ext = System.IO.Path.GetExtension(e.FullPath);
            if (Regex.IsMatch(ext, "\\.pdf|\\.ps", RegexOptions.IgnoreCase)) {
                string fn = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(e.FullPath),
                                                        System.IO.Path.GetFileNameWithoutExtension(e.FullPath) +
                                                        ".pdf");
                this.Invoke(new Action<string>(RemoveEntryFromStatusTable), new Object[] { fn });
            }
        }
        /// <summary>
        /// The message box blocks this watcher thread until it is dismissed. The loop then keeps
        /// calling StartWatcher, disposing the current watcher and waiting one second after each
        /// failed attempt, and only ends once a watcher is running again.
        /// </summary>
        public void OnError(object sender, ErrorEventArgs e) {
            MessageBox.Show("OnError");
            while (StartWatcher() == false) {
                fsWatcher.EnableRaisingEvents = false;
                fsWatcher.Dispose();
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Startup scan of the input folder's top level only, run in Load before the watcher
        /// starts, so files already present are picked up without raising watcher events. Every .ps
        /// is converted first, so the second pass also sees the new PDFs. Each PDF not yet in
        /// documents.xml then becomes a Doc and is opened. Failures are only logged.
        /// </summary>
        private void CheckNewFilesIn() {
            try {
                string sDir = config._In;
                if (sDir.Substring(0, 1) == "\\" && sDir.Substring(1, 1) != "\\") {
                    sDir = Application.StartupPath + config._In;
                }
                if (!Directory.Exists(sDir))
                    Directory.CreateDirectory(sDir);
                string[] files = Directory.GetFiles(sDir, "*.ps");
                foreach (string s in files) {
                    ConvertToPdf(s);
                }
                string[] files2 = Directory.GetFiles(sDir, "*.pdf");
                foreach (string sp in files2) {
                    if (!IsDocInQueue(sp)) {
                        Doc doc = GetNewDocFromIn(sp);
                        NewDocReceived(doc, null, false);
                    }
                }
            }
            catch (Exception exc) {
                CGlobal.Write2Log("MainForm_CheckNewFilesIn :: " + exc.Message);
            }
        }

        /// <summary>
        /// Email is usable only when sending is enabled and a type is chosen. Type 1 also needs a
        /// non-zero port and non-empty host, user, password and sender; type 2 needs no settings
        /// here; any other type returns false. For example, _SendEmail 1 and _EMType 1 with an
        /// empty password return false, and the email toggle is disabled.
        /// </summary>
        private bool CheckEmail()
        {
            if (config._SendEmail == 0 || config._EMType == 0)
                return false;

            if (config._EMType == 1) //SMTP EMAIL
            {
                if (config._EMPort == 0 || config._EMHost == "" || config._EMUser == "" || config._EMPassword == "" || config._EMFrom == "")
                    return false;
                else
                    return true;
            }
            else if (config._EMType == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true unconditionally, so the print toggle is always enabled and its checked
        /// state simply follows config._Print.
        /// </summary>
        private bool CheckPrint()
        {
            return true;
        }

        #endregion

        #region MainForm

        /// <summary>
        /// Start-up order matters. The license is checked first; if it is invalid, the license
        /// dialog gets one chance, and a second failure removes the tray icon and exits with code
        /// 1. Then configuration is loaded, the socket server or folder watcher is started, the pad
        /// is registered, previously received documents are reopened, and the toolbar state is set.
        /// Any exception is shown in a message box.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try {
                bool isGlobalLicenseValid = CGlobal.CheckLicense();
                if (isGlobalLicenseValid == false)
                {
                    frmLicense frm = new frmLicense();
                    frm.ShowDialog();
                    if (CGlobal.CheckLicense() == false)
                    {
                        CGlobal.Write2Log("CheckLicense failed");
                        // The icon is cleared and disposed and pending messages are pumped before
                        // Environment.Exit, so the tray icon disappears instead of lingering in
                        // the notification area.
                        notifyIcon.Icon = null;
                        notifyIcon.Dispose();
                        Application.DoEvents();
                        Environment.Exit(1);
                        return;
                    }
                    
                }

                this.config = new Configure(sIniPath);
                
                // Socket mode: every connector handler is attached before StartServer, so no
                // callback is raised without a receiver. In watcher mode no server is started.
                if (config._WatcherSystem == 0) {
                    connector.OnDocReceived += new ProtocolServer.docReceivedHandler(connector_DocReceived);
                    connector.OnGetSignedDoc += new ProtocolServer.getSignedDocHandler(connector_OnGetSignedDoc);
                    connector.OnGetState += new ProtocolServer.getStateHandler(connector_OnGetState);
                    connector.OnCancelFile += new ProtocolServer.cancelFileHandler(connector_OnCancelFile);
                    connector.OnFreeFile += new ProtocolServer.freeFileHandler(connector_OnFreeFile);
                    connector.OnStartReceive += new ProtocolServer.startReceiveHandler(connector_OnStartReceive);
                    connector.StartServer(config._Port, "");
                } 
                RegPad();

                MoveWindowToCurPos();
                TopMost = false;
                this.MinimizeBox = true;
                // Whatever state MoveWindowToCurPos restored, the form is set back to minimized,
                // and whenever Resize sees the minimized state it hides the form so only the tray
                // icon shows.
                this.WindowState = FormWindowState.Minimized;

                string fn = Application.StartupPath + "\\documents.xml";
                if (File.Exists(fn)) {
                    List<Doc> receivedDocs = XMLUtility.GetDocs(fn);
                    if (receivedDocs != null) {
                        foreach (Doc doc in receivedDocs) {
                            // Documents from a previous run are reopened with bOldDoc true when
                            // FileToReload accepts their status and the file still exists; entries
                            // whose file is gone are deleted from the table.
                            if (FileToReload(doc.State)) {
                                if (File.Exists(doc.DocPath)) {
                                    NewDocReceived(doc, null, true);
                                }
                                else {
                                    XMLUtility.DeleteStatus(fn, doc.DocID.ToString());
                                }
                            }
                        }
                    }
                }

                // Files are scanned before the watcher starts, so documents present at start-up
                // are opened once through CheckNewFilesIn rather than through watcher events.
                if (config._WatcherSystem == 1) {
                    CheckNewFilesIn();
                    StartWatcher();
                }

                // With no open documents the method returns here, so manual mode, email, print and
                // tab selection are left for NewDocReceived to apply when the first document
                // arrives.
                if (Tabs.TabCount == 0) {
                    SetToolBarEnabled(false);

                    return;
                }
                else {
                    SetToolBarEnabled(true);
                }
               
                
                if (config._StartManual == 1)
                {
                    tsbManualMode.Checked = true;
                    checkManualMode();
                }

                #region Email settings
                if (!CheckEmail()) {
                    tsbEml.Enabled = false;
                }
                else {
                    tsbEml.Enabled = true;
                    // The email toggle starts checked only when a type is set, sending is on and
                    // _Pressed is 1.
                    tsbEml.Checked = (((config._EMType != 0) && (config._SendEmail == 1)) && (config._Pressed == 1));
                }
                #endregion
                
                #region Print settings
                if (!CheckPrint()) { 
                    tsbPrt.Enabled = false;
                }
                else {
                    tsbPrt.Enabled = true;
                    tsbPrt.Checked = config._Print == 1;
                }
                #endregion

                #region Set first or last page in tabs
                CGlobal.Write2Log("MainForm_Load SetSelectedTab");
                // FIFO selects the oldest tab and anything else selects the newest; NewDocReceived
                // applies the same rule.
                if (config._Fifo == 1) {
                    this.Tabs.SelectedTab = this.Tabs.TabPages[0];
                }
                else {
                    int pos = this.Tabs.TabPages.Count - 1;
                    this.Tabs.SelectedTab = this.Tabs.TabPages[pos];
                }
                #endregion
            }
            catch (Exception exc) {
                MessageBox.Show("MainForm::Load : " + exc.Message);
            }
        }
        /// <summary>
        /// Each connector callback below is marshalled with Invoke, which blocks the calling thread
        /// until the UI-thread method returns; state and signed-document requests are therefore
        /// answered on their socket from the UI thread before the connector continues.
        /// </summary>
        public void connector_OnStartReceive(Doc receivedDoc)
        {
            this.Invoke(new Action<Doc>(StartReceive), new Object[] { receivedDoc });
        }
        public void connector_OnCancelFile(long docID)
        {
            this.Invoke(new Action<long>(CancelFile), new Object[] { docID });
        }
        public void connector_OnFreeFile(long docID)
        {
            this.Invoke(new Action<long>(FreeFile), new Object[] { docID });
        }
        public void connector_OnGetState(long docID, Socket sock)
        {
            this.Invoke(new Action<long, Socket>(GetState), new Object[] { docID, sock });
        }
        public void connector_OnGetSignedDoc(long docID, Socket sock)
        {
            this.Invoke(new Action<long, Socket>(GetSignedDoc), new Object[] { docID, sock });
        }
        public void connector_DocReceived(Doc receivedDoc, Socket sock)
        {
            this.Invoke(new Action<Doc, Socket, bool>(NewDocReceived), new Object[] { receivedDoc, sock, false });
        }
        /// <summary>
        /// Closes every tab whose Tag equals docID as text, closing its DocForm first. Unlike
        /// CancelDocForm, it leaves files, the status table and tab selection untouched.
        /// </summary>
        public void CancelFile(long docID)
        {
            try
            {
                CGlobal.Write2Log("MainForm::CancelFile");
                foreach (TabPage tp in Tabs.TabPages)
                {
                    if (tp.Tag.ToString() == docID.ToString())
                    {
                        foreach (Control ctrl in tp.Controls)
                        {
                            if (ctrl.GetType().Name == "DocForm")
                            {
                                DocForm docForm = (DocForm)ctrl;
                                docForm.Close();
                                break;
                            }
                        }
                        Tabs.TabPages.Remove(tp);
                    }
                }

            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("MainForm::CancelFile " + exc.Message);
            }
        }
        /// <summary>
        /// Records a document as received: the status table is created if absent, the document is
        /// appended, and its status is set to 0 with its path. GetNewDocFromIn calls this for
        /// folder documents, and the connector's start-receive event calls it for socket documents.
        /// </summary>
        public void StartReceive(Doc receivedDoc)
        {
            try
            {
                string fn = Application.StartupPath + "\\documents.xml";
                if (!File.Exists(fn))
                    XMLUtility.CreateStatusTable(fn);

                XMLUtility.AppendDocument(fn, receivedDoc, false);
                XMLUtility.ChangeStatus(fn, receivedDoc.DocID.ToString(), "0", receivedDoc.DocPath);
    
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("MainForm::StartReceive " + exc.Message);
            }

        }

        /// <summary>
        /// Decides which statuses Load reopens: any status up to 1000, plus 1002, 1003 and 1005.
        /// For example, 0 and 1003 are reopened, while 1001, 1006, 1007 and 1008 are not.
        /// </summary>
        private bool FileToReload(int Status) {
            if (Status > 1000 && Status != 1002 && Status != 1003 && Status != 1005)
                return false;
            return true;
        }
        /// <summary>
        /// Handles the free command from the connector: the document's tab is closed, its status
        /// entry deleted, and the file deleted from disk. The Doc is fetched after the tab loop; if
        /// the connector does not hold it, reading DocPath throws after the status entry is already
        /// gone, and the catch only logs.
        /// </summary>
        public void FreeFile(long docID)
        {
            try
            {

                foreach (TabPage tp in Tabs.TabPages)
                {
                    if (tp.Tag.ToString() == docID.ToString())
                    {
                        foreach (Control ctrl in tp.Controls)
                        {
                            if (ctrl.GetType().Name == "DocForm")
                            {
                                DocForm docForm = (DocForm)ctrl;
                                docForm.Close();
                                break;
                            }
                        }
                        Tabs.TabPages.Remove(tp);
                    }
                }
                Doc receivedDoc = connector.GetReceivedDocByID(docID);
                               
                    string fn = Application.StartupPath + "\\documents.xml";
                    if (!File.Exists(fn))
                        XMLUtility.CreateStatusTable(fn);

                    XMLUtility.DeleteStatus(fn, docID.ToString());
                    
                    CGlobal.Write2Log("Free file command received - try to delete signed document.");
                    File.Delete(receivedDoc.DocPath);
               
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("MainForm::FreeFile Error : " + exc.Message);
            }

        }

        /// <summary>
        /// A missing status table is created and the document counted as not queued, so in that
        /// case the start-up scan opens every PDF.
        /// </summary>
        private bool IsDocInQueue(string sDocPath)
        {
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
            {
                XMLUtility.CreateStatusTable(fn);
                return false;
            }

            return XMLUtility.IsDocInQueue(fn,sDocPath);

        }

        /// <summary>
        /// Cancels one document. In watcher mode, RemoveDoc first deletes the file and, when
        /// bDeleteBackup is true, its sidecar .xml and .back copy; if that fails, the tab stays
        /// open. The form is then cleared and closed, and the tab removed. Removing the last tab
        /// minimizes the window and disables the toolbar. Otherwise, with _Lifo 1 the newest tab is
        /// enabled and selected, else the oldest, and the page box shows the new current form's
        /// position.
        /// </summary>
        public void CancelDocForm(long docID, bool bDeleteBackup = true)
        {
            try
            {
                CGlobal.Write2Log("MainForm::CancelDocForm");

                foreach (TabPage tp in Tabs.TabPages)
                {
                    if (tp.Tag.ToString() == docID.ToString())
                    {
                        foreach (Control ctrl in tp.Controls) {
                            if (ctrl.GetType().Name == "DocForm") {
                                if (config._WatcherSystem == 1) {
                                    if (!RemoveDoc(docID, bDeleteBackup))
                                        return;
                                }
                                DocForm docForm = (DocForm)ctrl;
                                docForm.Clear(false);
                                docForm.Close();
                                break;
                            }
                        }
                        Tabs.TabPages.Remove(tp);
                        if (Tabs.TabCount == 0) {
                            TopMost = false;
                            this.MinimizeBox = true;
                            SetToolBarEnabled(false);
                            this.WindowState = FormWindowState.Minimized;
                            return;
                        }
                        if (config._Lifo == 1) {
                            Tabs.TabPages[Tabs.TabCount - 1].Enabled = true;
                            this.Tabs.SelectedTab = this.Tabs.TabPages[Tabs.TabCount - 1];
                        } else {
                            Tabs.TabPages[0].Enabled = true;
                            this.Tabs.SelectedTab = this.Tabs.TabPages[0];
                        }

                        DocForm curf = getCurDocForm();
                        if (curf != null) {
                            curf.SetFocus();
                            if (tstbPage.Control.InvokeRequired) {
                                // The page box is updated through Invoke when called from another
                                // thread; its text has the form "3 of 10", which tstbPage_KeyDown
                                // parses back.
                                tstbPage.Control.Invoke(new Action(() => { tstbPage.Text = curf.GetCurPageNo().ToString() + " of " + curf.GetPageCount().ToString(); }));
                            }
                            else
                            {
                                tstbPage.Text = curf.GetCurPageNo().ToString() + " of " + curf.GetPageCount().ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("MainForm::CancelDocForm " + exc.Message);
            }
        }

        /// <summary>
        /// Completes a signed document. Printing happens first, while the form still holds the
        /// document, and only if both the configuration and the print toggle allow it. The form is
        /// then cleared, disconnected and closed, and the tab removed. In watcher mode,
        /// FinalOperations then emails and moves the file. Tab reselection follows the same rules
        /// as CancelDocForm.
        /// </summary>
        public void ClearSignedDocForm(long docID)
        {
            CGlobal.Write2Log("MainForm::ClearSignedDocForm");

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (TabPage tp in Tabs.TabPages)
                {
                    if (tp.Tag.ToString() == docID.ToString())
                    {
                        foreach (Control ctrl in tp.Controls)
                        {
                            if (ctrl.GetType().Name == "DocForm")
                            {
                                DocForm docForm = (DocForm)ctrl;

                                if (config._Print == 1 && tsbPrt.Checked && docForm != null)
                                {
                                    docForm.PrintDocument("");
                                }

                                docForm.Clear(false);
                                docForm.Disconnect();
                                docForm.Close();

                                break;
                            }
                        }
                        Tabs.TabPages.Remove(tp);

                        if (config._WatcherSystem == 1)
                            FinalOperations(docID);

                        if (Tabs.TabCount == 0)
                        {
                            TopMost = false;
                            this.MinimizeBox = true;
                            SetToolBarEnabled(false);
                            this.WindowState = FormWindowState.Minimized;
                            return;
                        }
                        if (config._Lifo == 1)
                        {
                            Tabs.TabPages[Tabs.TabCount - 1].Enabled = true;
                            this.Tabs.SelectedTab = this.Tabs.TabPages[Tabs.TabCount - 1];
                        }
                        else
                        {
                            Tabs.TabPages[0].Enabled = true;
                            this.Tabs.SelectedTab = this.Tabs.TabPages[0];
                        }

                        DocForm curf = getCurDocForm();
                        if (curf != null)
                        {
                            curf.SetFocus();
                            
                            if (tstbPage.Control.InvokeRequired)
                                tstbPage.Control.Invoke(new Action(() => { tstbPage.Text = curf.GetCurPageNo().ToString() + " of " + curf.GetPageCount().ToString(); }));
                            else
                            {
                                tstbPage.Text = curf.GetCurPageNo().ToString() + " of " + curf.GetPageCount().ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exc) {
                // A new topmost form is passed as owner, so the error appears above this window
                // even when _OnTop has made it topmost.
                MessageBox.Show(new Form { TopMost = true }, "MainForm::ClearSignedDocForm : " + exc.Message);
            }
            finally {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the toolbar state. No tabs forces everything off; every item without Tag "m"
        /// gets bEnable, and About is always re-enabled. AutoNextSign then disables sign and page
        /// navigation, and manual mode re-enables only page navigation. For example, with
        /// AutoNextSign 1, manual mode on and one tab, the page buttons are on while Previous Sign,
        /// Sign and Next Sign stay off.
        /// </summary>
        private void SetToolBarEnabled(bool bEnable)
        {
            if (Tabs.TabPages.Count == 0)
                bEnable = false;

            foreach (ToolStripItem tsb in tsDoc.Items)
            {
                if (tsb.Tag == null || (tsb.Tag.ToString() != "m"))
                {
                    tsb.Enabled = bEnable;
                }
            }
            tsbAbout.Enabled = true;

            if (config._AutoNextSign == 1)
            {
                this.tsbPrevSign.Enabled = false;
                this.tsbSign.Enabled = false;
                this.tsbNextSign.Enabled = false;

                this.tsbFirst.Enabled = false;
                this.tsbPrev.Enabled = false;
                this.tsbNext.Enabled = false;
                this.tsbLast.Enabled = false;
                this.tstbPage.Enabled = false;
            }
            if (bManualMode)
            {
                this.tsbFirst.Enabled = bEnable;
                this.tsbPrev.Enabled = bEnable;
                this.tsbNext.Enabled = bEnable;
                this.tsbLast.Enabled = bEnable;
                this.tstbPage.Enabled = bEnable;
            }
        }

        /// <summary>
        /// DocForm raises these events; Invoke runs the completion or cancellation on the UI
        /// thread.
        /// </summary>
        public void DocForm_CloseDoc(long docID)
        {
            this.Invoke(new Action<long>(ClearSignedDocForm), new Object[] { docID });
        }
        public void DocForm_CancelDoc(long docID)
        {
            // Cancellation coming from the form always deletes the backups.
            this.Invoke(new Action<long, bool>(CancelDocForm), new Object[] { docID, true });
        }

        /// <summary>
        /// Called by DocForm when its page changes; the count comes from the selected tab's form,
        /// so page 4 of a 12-page document shows "4 of 12".
        /// </summary>
        public void DocForm_SetPage(int page)
        {
            DocForm curf = getCurDocForm();
            if (tstbPage.Control.InvokeRequired)
                tstbPage.Control.Invoke(new Action(() => { tstbPage.Text = page.ToString() + " of " + curf.GetPageCount().ToString(); }));
            else
            {
                tstbPage.Text = page.ToString() + " of " + curf.GetPageCount().ToString();
            }
        }
        #region Doc to Out

        /// <summary>
        /// Deletes a document on cancellation and returns true unless an exception occurs.
        /// bAutoMoved is raised for the duration, so OnDeleted ignores the resulting events. With
        /// bDeleteBackup false, the sidecar .xml and .back copy survive, which tsbClearSigns_Click
        /// relies on to restore the original. A document the connector does not hold only loses its
        /// status entry.
        /// </summary>
        private bool RemoveDoc(long docID, bool bDeleteBackup = true) {
            try {
                Doc receivedDoc = connector.GetReceivedDocByID(docID);
                bAutoMoved = true;
                if (receivedDoc != null) {
                    File.Delete(receivedDoc.DocPath);
                    if (bDeleteBackup) {
                        string xmlPath = Path.GetDirectoryName(receivedDoc.DocPath) + "\\"
                                         + Path.GetFileNameWithoutExtension(receivedDoc.DocPath)
                                         + ".xml";
                        if (File.Exists(xmlPath))
                            File.Delete(xmlPath);
                        if (File.Exists(receivedDoc.DocPath + ".back"))
                            File.Delete(receivedDoc.DocPath + ".back");
                    }
                }

                string fn = Application.StartupPath + "\\documents.xml";
                if (File.Exists(fn))
                    XMLUtility.DeleteStatus(fn, docID.ToString());
                
                bAutoMoved = false;

                return true;
            }
            catch (Exception exc) {
                bAutoMoved = false;
                MessageBox.Show("Failed remove document : " + exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs on the UI thread for OnRenamed. The sidecar .xml follows the document's base name,
        /// so renaming a.pdf to b.pdf moves a.xml to b.xml before the status entry's path is
        /// rewritten.
        /// </summary>
        private void RenameEntryInStatusTable(string sOldPath, string sNewPath)
        {
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
            {
                XMLUtility.CreateStatusTable(fn);
            }
            try
            {
                string oldfn = Path.GetDirectoryName(sOldPath) + "\\" + Path.GetFileNameWithoutExtension(sOldPath) + ".xml";
                string newfn = Path.GetDirectoryName(sNewPath) + "\\" + Path.GetFileNameWithoutExtension(sNewPath) + ".xml";
                if (File.Exists(oldfn))
                    File.Move(oldfn, newfn);
                XMLUtility.RenamePath(fn, sOldPath, sNewPath);
			}
			catch (Exception exc) {
                CGlobal.Write2Log("Failed to rename entry in status table: " + exc.Message);
                MessageBox.Show(new Form { TopMost = true }, "Failed to rename entry in status table : " + exc.Message);
            }
        }
        /// <summary>
        /// Runs on the UI thread for OnDeleted. Without a status table nothing is recorded, so
        /// nothing is removed; otherwise the sidecar .xml is deleted and the entry removed by path.
        /// </summary>
        private void RemoveEntryFromStatusTable(string sDocPath)
        {
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
            {
                return;
            }
            try {
                string xmlPath = Path.GetDirectoryName(sDocPath) + "\\"
                                     + Path.GetFileNameWithoutExtension(sDocPath)
                                     + ".xml";
                if (File.Exists(xmlPath))
                    File.Delete(xmlPath);


                XMLUtility.DeleteStatusByPath(fn, sDocPath);
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("Failed to move signed document to Out : " + exc.Message);
                MessageBox.Show(new Form { TopMost = true }, "Failed to move signed document to Out : " + exc.Message);
            }
        }
        /// <summary>
        /// Отправка подписанного файла на почтовый ящик
        /// </summary>
        /// <param name="sDocID"></param>
        /// <returns></returns>
        private bool SendDocToEmail(string sDocID)
        {
            // Emails one signed document by id and reports whether the caller may continue. A
            // missing table, disabled sending or type 0 all count as done and return true.
            string docStatus = "";
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
                return true;
            string sDocPath = XMLUtility.ReadDocPath(fn, sDocID);
            docStatus = XMLUtility.ReadStatus(fn, sDocID);

            try
            {
                if (config == null)
                {
                    config = new Configure(sIniPath);
                }
                
                if (config._SendEmail == 0)
                    return true;

                if (config._EMType == 0)
                    return true;

                

                string sEmail = XMLUtility.ReadEmail(fn, sDocID);
                string sError = "";

                bool bSent = true;
                // With no stored address, type 1 asks for one and stores it on OK; a cancelled
                // prompt leaves the address empty, and the send is still attempted.
                if (sEmail == "")
                {
                    if (config._EMType == 1)
                        if (CGlobal.InputBox("Send Email for " + sDocPath, "Email To:", ref sEmail) == DialogResult.OK)
                        {
                            XMLUtility.AddEmail(fn, sDocID, sEmail);
                        }
                }
                // A false result is logged as cancelled by the user, and the error text is logged
                // separately further down.
                bSent = EmailUtility.SendEmail(ref sError, sDocPath, sEmail);
				if (bSent)
					CGlobal.Write2Log("Signed document " + sDocPath + " emailed.");
				else
					CGlobal.Write2Log("Sending signed document " + sDocPath + " by email canceled by user.");
                if (bSent)
                {
                    CGlobal.Write2Log("Status of document after trying to send email" + sDocPath + " is " + docStatus);
                    // Status 1008 means MoveDocToOut already copied the file to the out folder, so
                    // after emailing, RemoveDoc deletes the original with its sidecar, backup and
                    // entry. Any other status becomes 1007, so MoveDocToOut will move the file
                    // next; for example, a document at 0 is emailed and set to 1007.
                    if (docStatus.Equals("1008"))
                        RemoveDoc(Convert.ToInt64(sDocID), true);
                    else
                        XMLUtility.ChangeStatus(fn, sDocID, "1007", sDocPath);
                    
                    return true;
                    
                }
                else
                {
                    CGlobal.Write2Log("SendDocToEmail : " + sError);
                    return false;
                }
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("SendDocToEmail : " + exc.Message);
                return false;
            }
        }
        /// <summary>
        /// Перемещение всех подписанных документов в каталог out
        /// </summary>
        private void MoveAllSignedDocsToOut()
        {
            // Moves every document left at status 1007. Each successful move deletes that entry,
            // so the next lookup finds another document, and the first failure ends the loop.
            string id = "";
            string docPath = "";
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
                return;
            while (XMLUtility.GetSignedDocInfo(fn, "1007", ref id, ref docPath))
            {
                if (!MoveDocToOut(Convert.ToInt64(id)))
                    break;
            }
        }
        /// <summary>
        /// Отправка всех подписанных документов по почте
        /// </summary>
        private void SendAllSignedDocsToEmail()
        {
            // Emails every document left at 1008, which MoveDocToOut copied to out without a
            // successful email. Each successful send removes the entry through RemoveDoc, and the
            // first failure ends the loop.
            string id = "";
            string docPath = "";
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
                return;
            while (XMLUtility.GetSignedDocInfo(fn, "1008", ref id, ref docPath))
            {
                if (!SendDocToEmail(id))
                    break;
            }
        }
        /// <summary>
        /// Финальные операции с документом (отправка по почте(если разрешено), перемещение в каталог out (если он существует)
        /// </summary>
        /// <param name="docID"></param>
        private void FinalOperations(long docID)
        {
            // Runs after a document is signed in watcher mode. With email enabled and the email
            // toggle on, the document is emailed, which sets 1007, and on success earlier 1008
            // documents are retried; otherwise it is marked 1007 directly. MoveDocToOut then moves
            // a 1007 document, or copies any other and marks it 1008, and on success earlier 1007
            // documents follow. A failed email leaves the status unchanged, so the file is copied
            // and waits at 1008 for a later successful send.
            try
            {
                string fn = Application.StartupPath + "\\documents.xml";
                if (!File.Exists(fn))
                    return;

                string sDocPath = XMLUtility.ReadDocPath(fn, docID.ToString());

                if (config._SendEmail != 0 && this.tsbEml.Enabled && this.tsbEml.Checked)
                {
                    bool bSend = SendDocToEmail(docID.ToString());
                    if (bSend)
                        SendAllSignedDocsToEmail();
                }
                else
                {
                    XMLUtility.ChangeStatus(fn, docID.ToString(), "1007", sDocPath);
                }



                bool bMove = MoveDocToOut(docID);
                if (bMove)
                    MoveAllSignedDocsToOut();
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("FinalOperations : " + exc.Message);
            }
        }
        /// <summary>
        /// Перемещение подписанного документа в каталог out
        /// </summary>
        /// <param name="docID"></param>
        /// <returns></returns>
        private bool MoveDocToOut(long docID)
        {
            // The out folder follows the same single-backslash rule as the input folder and is
            // created if absent.
            string sOutDir = config._Out;
            if (sOutDir.Substring(0, 1) == "\\" && sOutDir.Substring(1, 1) != "\\") {
                sOutDir = Application.StartupPath + config._Out;
            }
            if (!Directory.Exists(sOutDir))
                Directory.CreateDirectory(sOutDir);


            string xmlFn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(xmlFn))
            {
                // Without a status table there is nothing to move, and true lets callers carry on.
                return true;
            }

            string docStatus = XMLUtility.ReadStatus(xmlFn, docID.ToString());
            string sDocPath = XMLUtility.ReadDocPath(xmlFn, docID.ToString());
            CGlobal.Write2Log("Status of " + sDocPath + " is " + docStatus);

            string sOutPath = sOutDir + "\\" + Path.GetFileName(sDocPath);

            try
            {
                // With _Prompt 1 the user can type a new base name; the extension is kept, and a
                // cancelled prompt keeps the original name. RenameFile then avoids overwriting an
                // existing file.
                if (config._Prompt == 1)
                {//Prompt user for new filename
                    string sFileName = "";
                    if (CGlobal.InputBox("New File Name", "Type New File Name:", ref sFileName) == DialogResult.OK)
                    {
                        sOutPath = Path.Combine(Path.GetDirectoryName(sOutPath), sFileName + Path.GetExtension(sOutPath));
                    }
                }
                sOutPath = RenameFile(sOutPath);
                CGlobal.Write2Log("Signed document " + sOutPath + " moved to out.");
                // Status 1007 (emailed, or email skipped) moves the file and removes its .back,
                // sidecar .xml and status entry, with bAutoMoved hiding the deletions from
                // OnDeleted. Any other status copies the file and marks it 1008, so
                // SendAllSignedDocsToEmail can send and delete it later.
                if (docStatus.Equals("1007"))
                {
                    bAutoMoved = true;
                    File.Move(sDocPath, sOutPath);
                    if (File.Exists(sDocPath + ".back"))
                        File.Delete(sDocPath + ".back");
                    string xmlPath = Path.GetDirectoryName(sDocPath) + "\\"
                                     + Path.GetFileNameWithoutExtension(sDocPath)
                                     + ".xml";
                    if (File.Exists(xmlPath))
                        File.Delete(xmlPath);
                    
                    XMLUtility.DeleteStatus(xmlFn, docID.ToString());
                    
                    bAutoMoved = false;
                    CGlobal.Write2Log("XML document " + xmlPath + " deleted.");
                }
                else
                {
                    File.Copy(sDocPath, sOutPath);
                    XMLUtility.ChangeStatus(xmlFn, docID.ToString(), "1008", sDocPath);
                    CGlobal.Write2Log("Status " + sDocPath + " changed.");
                }
                CGlobal.Write2Log("Signed document moved to Out.");
                return true;
            }
            catch (Exception exc)
            {
                bAutoMoved = false;
                CGlobal.Write2Log("Failed to move signed document to Out : " + exc.Message);
                MessageBox.Show(new Form { TopMost = true }, "Failed to move signed document to Out : " + exc.Message);
                return false;
            }
        }
        /// <summary>
        /// Переименование файла
        /// </summary>
        /// <param name="sOldName">Исходный путь к файлу</param>
        /// <returns>Новое имя файла</returns>
        private string RenameFile(string sOldName)
        {
            // Returns the first free path by appending a two-digit counter. If out\doc.pdf exists,
            // the name becomes doc_01.pdf, then doc_02.pdf: from the second try on, the part after
            // the last underscore is cut before the next counter is added. A name that already has
            // an underscore, such as a_b.pdf, gives a_b_01.pdf and then a_b_02.pdf. Counters past
            // 99 use more digits. On error, the last candidate is returned.
            try
            {
                int i = 1;
                String strExtension = Path.GetExtension(sOldName);
                String strNewPathWithOutExtension = Path.GetFileNameWithoutExtension(sOldName);
                String strContainingFolderFullName = Path.GetDirectoryName(sOldName);
                while (File.Exists(sOldName))
                {
                    int iUnderscore = strNewPathWithOutExtension.LastIndexOf('_');
                    if (iUnderscore > 0 && i > 1)
                        strNewPathWithOutExtension = strNewPathWithOutExtension.Substring(0, iUnderscore);
                    strNewPathWithOutExtension += String.Format("_{0:00}", i++);
                    sOldName = strContainingFolderFullName + "\\" + strNewPathWithOutExtension + strExtension;
                }
                return sOldName;
            }
            catch (Exception exc) {
                CGlobal.Write2Log("MainForm::RenameFile : " + exc.Message);
                return sOldName;
            }
        }
        #endregion

        /// <summary>
        /// Answers a client's request for the signed document. The Doc is taken before the tab is
        /// removed. The form prints if configured and is cleared and closed; in watcher mode,
        /// FinalOperations may move the file to out before the reply. The reply uses the
        /// connector's Doc when it still holds one, otherwise the path stored in the status table;
        /// an unknown id sends nothing.
        /// </summary>
        public void GetSignedDoc(long docID, Socket sock)
        {
            try
            {
                CGlobal.Write2Log("MainForm::GetSignedDoc");
                Doc receivedDoc = connector.GetReceivedDocByID(docID);
                foreach (TabPage tp in Tabs.TabPages)
                {
                    if (tp.Tag.ToString() == docID.ToString())
                    {
                        foreach (Control ctrl in tp.Controls)
                        {
                            if (ctrl.GetType().Name == "DocForm")
                            {
                                DocForm docForm = (DocForm)ctrl;
                                if (config._Print == 1 && tsbPrt.Checked && docForm != null)
                                {
                                    docForm.PrintDocument("");
                                }
                                docForm.Clear(false);
                                docForm.Close();
                                if (config._WatcherSystem != 1)
                                    break;

                                FinalOperations(docID); //Здесь происходит перемещение файла файла в каталог out		
                                
                                break;
                            }
                        }
                        Tabs.TabPages.Remove(tp);
                    }
                }

                if (receivedDoc == null)
                {
                    string fn = Application.StartupPath + "\\documents.xml";
                    if (!File.Exists(fn))
                        XMLUtility.CreateStatusTable(fn);

                    string docPath = XMLUtility.ReadDocPath(fn, docID.ToString());
                    if (docPath != "")
                    {
                        connector.SendSignedDocByPath(docPath, sock);
                    }
                }
                else
                {
                    connector.SendSignedDoc(receivedDoc, sock);
                }
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("MainForm::GetSignedDoc : " + exc.Message);
            }
        }
        /// <summary>
        /// Sends a numeric state to the client. A stored status that does not parse becomes 1006.
        /// Any other value, including the 1006 that a missing table yields, is replaced by 1005
        /// when no pad exists or it is disconnected. For example, status 0 with the pad unplugged
        /// sends 1005, and 1007 with the pad connected sends 1007.
        /// </summary>
        public void GetState(long docID, Socket sock)
        {
            string status = GetDocState(docID.ToString());
            int state = -1;
            if (!int.TryParse(status, out state))
                state = -1;
            
            if (state < 0)
                state = 1006;
            else if (_pad == null || !_pad.IsConnected())
            {
                state = 1005;
            }


            connector.SendState(state, sock);
        }
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private static object locker = new object();

        /// <summary>
        /// Builds a document id from the local time down to seconds plus the tenths digit, which
        /// the F specifier omits when it is zero, so ids have 14 or 15 digits. The lock and the
        /// one-second sleep make two calls in this process differ at least in the seconds field.
        /// </summary>
        private static long Generate15UniqueDigits()
        {
            lock (locker)
            {
                Thread.Sleep(1000);
                return Convert.ToInt64((DateTime.Now.ToString("yyyyMMddHHmmssF")));
            }
        }
        /// <summary>
        /// Возвращает количество страниц в документе
        /// </summary>
        /// <param name="sDocPath">Путь к документу</param>
        /// <returns>Input: Путь к документу
        /// Output: количество страниц в документе</returns>
        private int GetPageCount(string sDocPath) {
            // Returns the page count of a PDF through the PDF library DLL in the startup folder,
            // or 0 when the library does not load or the key is not accepted. With neither
            // default-page flag set, GetNewDocFromIn then places no boxes.
            string drvDllPath = Application.StartupPath + "\\DebenuPDFLibraryDLL1016.dll";
            DebenuPDFLibraryDLL1016.PDFLibrary QP = new DebenuPDFLibraryDLL1016.PDFLibrary(drvDllPath);
            if (!QP.LibraryLoaded()) {
                return 0;
            }
            QP.UnlockKey("<DEBENU_LICENSE_KEY>");
            if (QP.Unlocked() == 0) {
                CGlobal.Write2Log("DocForm_OpenFile:: QP.Unlocked==0");
                return 0;
            }
            QP.LoadFromFile(sDocPath, "");
            return QP.PageCount();

        }

        /// <summary>
        /// Обработка нового входящего документа (если не с конвертера)
        /// </summary>
        /// <param name="sDocPath">Путь к документу</param>
        /// <returns>Документ класса Doc</returns>
        private Doc GetNewDocFromIn(string sDocPath)
        {
            // Builds the Doc for a PDF from the input folder. A sidecar .xml with the same base
            // name supplies the first Doc it lists, keeping its id and signatures. Otherwise a new
            // id is generated, and default signature boxes are placed from the configuration.
            // Either way, the document is recorded with status 0. On error, whatever was built,
            // possibly null, is returned.
            Doc receivedDoc = null;
            try {
                CGlobal.Write2Log("Received new document in input folder " + sDocPath);
                string pdfName = Path.GetFileNameWithoutExtension(sDocPath);
                string configPath = Path.GetDirectoryName(sDocPath) + "\\" + pdfName + ".xml";
                if (File.Exists(configPath)) {
                    receivedDoc = XMLUtility.GetDocs(configPath)[0];
                }
                else {
                    receivedDoc = new Doc(Generate15UniqueDigits(), sDocPath);
                    int page = 1;
                    int pageCount = GetPageCount(sDocPath);
                    // _DefIsPage takes precedence over _DefLastPage. With neither set, one box of
                    // the default size goes on every page, so a 3-page PDF gets boxes on pages 1,
                    // 2 and 3.
                    if (config._DefIsPage == 1)
                        page = config._DefPage;
                    else if (config._DefLastPage == 1)
                        page = pageCount;
                    if (config._DefLastPage == 1 || config._DefIsPage == 1) {
                        receivedDoc.AddSignature(config._DefLeft, config._DefTop, config._DefWidth, config._DefHeight,
                                                 page, config._Force == 1);
                    }
                    else {
                        for (int i = 1; i <= pageCount; i++) {
                            receivedDoc.AddSignature(config._DefLeft, config._DefTop, config._DefWidth, config._DefHeight
                                                     , i, config._Force == 1);
                        }
                    }
                }

                StartReceive(receivedDoc);

                return receivedDoc;
            }
            catch (Exception exc) {
                CGlobal.Write2Log("MainForm_GetNewDocFromIn :: " + exc.Message);
                return receivedDoc;
            }
        }
        /// <summary>
        /// Добавление документа класса Doc в форму просмотра и создание закладки
        /// </summary>
        /// <param name="receivedDoc">Новый документ, полученный от сервиса или из закладки in</param>
        public void NewDocReceived(Doc receivedDoc, Socket sock, bool bOldDoc = false)
        {
            // Opens a document in a new tab and adds it to the queue.
            try
            {
                CGlobal.Write2Log("MainForm::NewDocReceived " + receivedDoc.DocPath);
                this.Show();
                if (config._ShowDoc == 1)
                    MoveWindowToCurPos();
				
                // If the current form is mid-signature, OK completes that signature first; Cancel
                // does nothing here.
                if (CheckCurDocInSignProc())
                {
                    DialogResult drres = MessageBox.Show("Current Document waits to complete signing. If you want to complete sign press 'OK', else press 'Cancel' to remove sign you begin.", "New Document Received", MessageBoxButtons.OKCancel);
                    if (drres == DialogResult.OK)
                    {
                        DocForm curf = getCurDocForm();
                        if (curf != null) 
                            curf.SignOK();
                    }
                }
                // In LIFO mode the current form is deactivated, because the new document takes
                // over.
                if (config._Lifo == 1)
                {
                    DocForm curf = getCurDocForm();
                    if (curf != null)
                    {
                        curf.LostFocus();
                        curf.bActive = false;
                    }
                }

                Application.UseWaitCursor = true;
                // The .back copy, overwritten if present, preserves the unsigned original;
                // tsbClearSigns_Click restores from it, and RemoveDoc and MoveDocToOut delete it.
                string FileName = receivedDoc.DocPath;

                // Create back-up of source file
                File.Copy(FileName, FileName + ".back", true);

                //Create new form
                DocForm docForm = new DocForm(this);
                //Add handlers for form
                docForm.CloseDoc += new DocForm.CloseDocHandler(DocForm_CloseDoc);
                docForm.SetPage += new DocForm.DocSetPageHandler(DocForm_SetPage);
                docForm.CancelDoc += new DocForm.CancelDocHandler(this.DocForm_CancelDoc);

                //Устанавливаем документ в форму просмотра
                if (!docForm.OpenFile(FileName))
                {
                    // A file that cannot be opened gets status 1006 and no tab, and it is not
                    // added to the connector's list.
                    string fn = Application.StartupPath + "\\documents.xml";
                    if (!File.Exists(fn))
                    {
                        XMLUtility.CreateStatusTable(fn);
                    }

                    XMLUtility.ChangeStatus(fn, receivedDoc.DocID.ToString(), "1006", receivedDoc.DocPath);
                    Application.UseWaitCursor = false;
                    CGlobal.Write2Log("MainForm::NewDocReceived : Failed to open file " + receivedDoc.DocPath);
                    return;
                }
                //Continue if document was loading to form

                Application.UseWaitCursor = false;

                // The DocForm is embedded as a borderless child control filling the tab page.
                docForm.TopLevel = false;
                docForm.FormBorderStyle = FormBorderStyle.None;
                docForm.Dock = DockStyle.Fill;

                //If LIFO mode - disable previous opened icons
                if (config._Lifo == 1)
                {
                    if (Tabs.SelectedTab != null)
                        Tabs.SelectedTab.Enabled = false;
                }

                //Create new tab                
                TabPage tp = new TabPage(FileName);
                // The tab text is the full file path, which tsbClearSigns_Click uses as the
                // document path. The Tag is the DocID, which every lookup by id compares as text.
                tp.Tag = receivedDoc.DocID;

                Tabs.TabPages.Add(tp);
                tp.Controls.Add(docForm);
                
                docForm.Visible = true;
                Tabs.SelectedTab = tp;

                //Добавление дока полученного от сервиса в коллекцию docs
                connector.receivedDocs.Add(receivedDoc);
                //Добавление дока в doc формы
                docForm.InitReceivedDoc(receivedDoc, bOldDoc);
                docForm.Dock = DockStyle.Fill;

                docForm.ResizeSplit();

                #region Activate tab
                // The new tab starts disabled and is enabled only if it ends up selected: FIFO
                // selects and enables the first tab, otherwise the last tab, which is the new one.
                // Tabs_Selecting then blocks clicks on disabled tabs.
                tp.Enabled = false;

                if (config._Fifo == 1)
                {//Fifo mode - select first page:
                    Tabs.SelectedTab = this.Tabs.TabPages[0];
                    Tabs.SelectedTab.Enabled = true;
                }
                else
                {//Otherwise - select last page:
                    int pos = this.Tabs.TabPages.Count - 1;
                    Tabs.SelectedTab = this.Tabs.TabPages[pos];
                    Tabs.SelectedTab.Enabled = true;
                }
                #endregion
                SetToolBarEnabled(true);

                if (config._StartManual == 1)
                {
                    tsbManualMode.Checked = true;
                    checkManualMode();
                }

                #region Email
                if (!CheckEmail())
                {
                    tsbEml.Enabled = false;
                }
                else
                {
                    tsbEml.Enabled = true;
                    tsbEml.Checked = ((config._EMType != 0 && (config._SendEmail == 1) && (config._Pressed == 1)));
                }
                #endregion

                #region Printer
                if (!CheckPrint())
                {
                    tsbPrt.Enabled = false;
                }
                else
                {
                    tsbPrt.Enabled = true;
                    tsbPrt.Checked = config._Print == 1;
                }
                #endregion

                // _OnTop keeps the window above others and removes the minimize box; CancelDocForm
                // and ClearSignedDocForm restore the box when the last tab goes.
                if (config._OnTop == 1)
                {
                    this.TopMost = true;
                    this.MinimizeBox = false;
                }

                // In FIFO mode every form except the first loses focus and is marked inactive, and
                // the selected one gets focus. Controls.Find matches the control's Name, while
                // getCurDocForm matches the type name.
                if (config._Fifo == 1)
                {//Fifo mode - select first page:
                    Control[] tpCtrls = null;
                    for (int i = 1; i < Tabs.TabCount; i++)
                    {
                        tpCtrls = Tabs.TabPages[i].Controls.Find("DocForm", true);
                        if (tpCtrls.Length > 0)
                        {
                            ((DocForm)tpCtrls[0]).LostFocus();
                            ((DocForm)tpCtrls[0]).bActive = false;
                        }
                    }
                    tpCtrls = Tabs.SelectedTab.Controls.Find("DocForm", true);
                    if (tpCtrls.Length > 0)
                    {
                        ((DocForm)tpCtrls[0]).SetFocus();
                        ((DocForm)tpCtrls[0]).bActive = true;
                    }
                }
            }

            catch (Exception exc) {
                CGlobal.Write2Log("MainForm_NewDocReceived :: " + exc.Message);
            }


        }


        /// <summary>
        /// False when there is no current form.
        /// </summary>
        private bool CheckCurDocInSignProc()
        {
            DocForm docForm = getCurDocForm();
            if (docForm != null)
                return docForm.GetInSignProc();
            return false;
        }


        /// <summary>
        /// Перемещение окна программы в текущую позицию
        /// </summary>
        private void MoveWindowToCurPos()
        {
            // "Normal" restores the saved bounds, "Max" maximizes and "Min" minimizes; any other
            // value leaves the window as it is.
            if (config._WindowState == "Normal")
            {
                WindowState = FormWindowState.Normal;
                this.Left = config._CurLeft;
                this.Top = config._CurTop;
                this.Width = config._CurWidth;
                this.Height = config._CurHeight;
            }
            else if (config._WindowState == "Max")
            {
                WindowState = FormWindowState.Maximized;
            }
            else if (config._WindowState == "Min")
            {
                WindowState = FormWindowState.Minimized;
            }
        }
        /// <summary>
        /// Writes a status with an empty path, creating the table first if needed.
        /// </summary>
        private void SetDocState(string docID, string status)
        {
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
                XMLUtility.CreateStatusTable(fn);
            XMLUtility.WriteStatus(fn, docID, status, "");
        }
        /// <summary>
        /// Возвращает состояние документа
        /// </summary>
        /// <param name="docID">идентификатор документа</param>
        /// <returns>
        /// Input: идентификатор документа
        /// Output: Состояние документа
        /// </returns>
        private string GetDocState(string docID)
        {
            // A missing table is created and the document reported as 1006.
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
            {
                XMLUtility.CreateStatusTable(fn);
                return "1006";
            }
            return XMLUtility.ReadStatus(fn, docID);
        }

        /// <summary>
        /// In the normal state the bounds are recorded in config. Minimizing hides the form so only
        /// the tray icon remains. Maximizing records "Max" but keeps the last normal bounds.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                config._CurLeft = this.Left;
                config._CurTop = this.Top;
                config._CurWidth = this.Width;
                config._CurHeight = this.Height;
                config._WindowState = "Normal";
                ShowInTaskbar = true;
                CGlobal.Write2Log("MainForm::Resize WindowState = Normal");
            }
            else if (WindowState == FormWindowState.Minimized)
            {
                CGlobal.Write2Log("MainForm::Resize WindowState = Minimized");
                this.Hide();
            }
            else
            {
                CGlobal.Write2Log("MainForm::Resize WindowState = Maximized");
                config._WindowState = "Max";
                ShowInTaskbar = true;
            }
        }

        /// <summary>
        /// Show comes first because minimizing hid the form; setting Normal then raises Resize,
        /// which records the bounds.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            CGlobal.Write2Log("MainForm::notifyIcon DoubleClick");
        }

        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            CGlobal.Write2Log("MainForm::ShowMenu Click");
        }


        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigForm form = new ConfigForm();
            form.Show();
        }

        /// <summary>
        /// Records the window state, then sets bCloseFromMenu so FormClosing exits the process
        /// instead of hiding.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                config._CurLeft = this.Left;
                config._CurTop = this.Top;
                config._CurWidth = this.Width;
                config._CurHeight = this.Height;
                config._WindowState = "Normal";
                CGlobal.Write2Log("MainForm::CloseMenu WindowState = Normal");
            }
            else if (WindowState == FormWindowState.Maximized)
            {
                config._WindowState = "Max";
                CGlobal.Write2Log("MainForm::CloseMenu WindowState = Maximized");
            }
            bCloseFromMenu = true;
            Close();
            Application.Exit();
        }

        private void sign_DeviceArrived(object sender, EventArgs e)
        {
            this.notifyIcon.Icon = PadConnect.Properties.Resources.green;
        }

        private void sign_DeviceRemoved(object sender, EventArgs e)
        {
            this.notifyIcon.Icon = PadConnect.Properties.Resources.red;
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The window's close button does not exit. With documents open, it starts the
        /// password-protected CancelAll, which restarts the application unless the password step is
        /// cancelled or wrong. With no documents open, it records the bounds and hides to the tray.
        /// Menu close, shutdown and other reasons record the bounds, remove the tray icon and exit
        /// with code 0.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && (!bCloseFromMenu))
            {
                if (Tabs.TabCount > 0) {
                    CancelAll();
                    e.Cancel = true;
                    return;
                }
                CGlobal.Write2Log("MainForm::FormClosing UserClosing");
                e.Cancel = true;
                if (WindowState == FormWindowState.Normal)
                {
                    CGlobal.Write2Log("MainForm::FormClosing WindowState = Normal Closing from menu");
                    config._CurLeft = this.Left;
                    config._CurTop = this.Top;
                    config._CurWidth = this.Width;
                    config._CurHeight = this.Height;
                    config._WindowState = "Normal";
                }
                else if (WindowState == FormWindowState.Maximized)
                {
                    config._WindowState = "Max";
                    CGlobal.Write2Log("MainForm::FormClosing WindowState = Maximized Closing from menu");
                }
                this.Hide();
            }
            else
            {
                bCloseFromMenu = false;
                if (WindowState == FormWindowState.Normal)
                {
                    CGlobal.Write2Log("MainForm::FormClosing WindowState = Normal Closing from menu");
                    config._CurLeft = this.Left;
                    config._CurTop = this.Top;
                    config._CurWidth = this.Width;
                    config._CurHeight = this.Height;
                    config._WindowState = "Normal";
                }
                else if (WindowState == FormWindowState.Maximized)
                {
                    config._WindowState = "Max";
                    CGlobal.Write2Log("MainForm::FormClosing WindowState = Maximized Closing from menu");
                }

                notifyIcon.Icon = null;
                notifyIcon.Dispose();
                Application.DoEvents();
                Environment.Exit(0);
            }
        }

        #endregion

        /// <summary>
        /// Polls the pad every second; an exception shows a message box on every tick where it
        /// occurs.
        /// </summary>
        private void tmpPadConnected_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_pad.IsConnected())
                {
                    notifyIcon.Icon = PadConnect.Properties.Resources.green;
                }
                else
                {
                    notifyIcon.Icon = PadConnect.Properties.Resources.red;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// With AutoNextSign, any click on the tab strip forces selection back to the queue head
        /// and enables it: the first tab for FIFO, otherwise the last.
        /// </summary>
        private void Tabs_MouseClick(object sender, MouseEventArgs e)
        {
            if (config == null) config = new Configure(sIniPath);
            if (config._AutoNextSign == 1)
            {
                if (Tabs.TabCount < 1) return;

                if (config._Fifo == 1)
                {
                    Tabs.SelectedTab = this.Tabs.TabPages[0];
                    Tabs.SelectedTab.Enabled = true;
                }
                else
                {
                    int pos = this.Tabs.TabPages.Count - 1;
                    Tabs.SelectedTab = this.Tabs.TabPages[pos];
                    Tabs.SelectedTab.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads the selected tab through Invoke when called from another thread, then returns its
        /// first child whose type name is DocForm, or null.
        /// </summary>
        private DocForm getCurDocForm() {
            TabPage myTabPage = null;
            if (this.InvokeRequired) {
                this.Invoke (new Action(() => { myTabPage = Tabs.SelectedTab; }));
            } else {
                myTabPage = Tabs.SelectedTab;
            }
            if (myTabPage == null)
                return null;
            foreach (Control ctrl in myTabPage.Controls) {
                if (ctrl.GetType().Name == "DocForm") {
                    return (DocForm)ctrl;
                }
            }

            return null;
        }

        #region Buttons
        //ZoomIn, ZoomOut - увеличение уменьшение масштаба страницы в DocForm
        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocZoomIn();
        }

        private void tsbFirst_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocFirstPage();
        }

        private void tsbPrev_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocPrevPage();
        }

        private void tsbNext_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocNextPage();
        }

        private void tsbLast_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocLastPage();
        }

        private void tstbPage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter parses the number before "of": "3 of 10" splits to "3 ", which converts to 3
        /// because surrounding spaces are allowed, and a bare "7" also works. Anything non-numeric
        /// is ignored.
        /// </summary>
        private void tstbPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                int page;
                string[] sep = new string[] { "of" };
                string[] arrPage = tstbPage.Text.Split(sep, StringSplitOptions.None);
                try
                {
                    page = Convert.ToInt32(arrPage[0]);
                }
                catch
                {
                    return;
                }
                DocForm curf = getCurDocForm();
                if (curf != null)
                    curf.DocSetPage(page);
            }
        }

        private void tsbAbout_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        private void tsbPrint_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.PrintOriginalDocument();
        }

        private void tsbOK_Click(object sender, EventArgs e)
        {
            try
            {
                DocForm curf = getCurDocForm();
                if (curf != null)
                    curf.SignOK();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error : " + exc.Message);
            }
        }

        private void tsbClear_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.SignClear();
        }

        /// <summary>
        /// A correct password cancels the selected document and deletes its backups; a cancelled
        /// prompt does nothing.
        /// </summary>
        private void tsbCancel_Click(object sender, EventArgs e)
        {
            string password = "";
            if (CGlobal.InputBox("Password", "Insert Password :", ref password, '*') == DialogResult.OK)
            {
                if (password == config._Pass)
                {
                    if (Tabs.TabCount == 0)
                        return;
                    TabPage tpsel = Tabs.SelectedTab;
                    string id = tpsel.Tag.ToString();
                    CancelDocForm(Convert.ToInt64(id));
                }
                else
                {
                    MessageBox.Show(new Form { TopMost = true }, "Incorrect Password");
                }
            }
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocZoomOut();
        }

        private void tsbFitPage_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.FitPage();
        }

        private void tsbActual_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.ActualSize();
        }

        private void tsbFitWidth_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.FitWidth();
        }

        #endregion

        /// <summary>
        /// Disabled tabs cannot be selected, which holds the queue order set by NewDocReceived and
        /// the cancel methods.
        /// </summary>
        private void Tabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if(e.TabPage == null)
                return;

            if (!e.TabPage.Enabled)
                e.Cancel = true;
        }

        /// <summary>
        /// Disabled tabs are drawn in gray text, so the active document stands out.
        /// </summary>
        private void Tabs_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage tp = Tabs.TabPages[e.Index];

            if (!tp.Enabled)
            {
                using(var br = new SolidBrush(System.Drawing.SystemColors.GrayText))
                    e.Graphics.DrawString(tp.Text, tp.Font, br, e.Bounds);
            }
            else
            {
                using(var br = new SolidBrush(tp.ForeColor))
                    e.Graphics.DrawString(tp.Text, tp.Font, br, e.Bounds);
            }
        }

        #region Cancel all
        /// <summary>
        /// Resets everything after a password check. All tabs are cancelled from last to first,
        /// every file and subfolder in the input folder is deleted, the status table removed and
        /// the pad cleared. A wrong password or a cancelled prompt returns without further effect.
        /// Any other path, including an exception, ends by starting a new instance of the
        /// executable and exiting with code 1.
        /// </summary>
        private void CancelAll()
        {
            try
            {
				string password = "";
				if (CGlobal.InputBox("Password", "Insert Password :", ref password, '*') == DialogResult.OK)
				{
					if (password == config._Pass)
					{
						string sDocDir = config._In;
						if (sDocDir.Substring(0, 1) == "\\" && sDocDir.Substring(1, 1) != "\\")
						{
							sDocDir = Application.StartupPath + config._In;
						}
						// Iterating from the end keeps the remaining indexes valid while
						// CancelDocForm removes tabs.
						for (int i = Tabs.TabPages.Count - 1; i >= 0 ; i--)
						{
							TabPage tp = Tabs.TabPages[i];
							string id = tp.Tag.ToString();
							CancelDocForm(Convert.ToInt64(id));
						}

						if (Directory.Exists(sDocDir))
						{
							DirectoryInfo di = new DirectoryInfo(sDocDir);
							foreach (FileInfo fi in di.GetFiles())
							{
								fi.Delete();
							}

							foreach (DirectoryInfo dir in di.GetDirectories())
							{
								dir.Delete(true);
							}
						}


						string fn = Application.StartupPath + "\\documents.xml";
						if (File.Exists(fn)) File.Delete(fn);

						if(_pad != null)
							_pad.Clear();
					}
					else
					{
						MessageBox.Show(new Form { TopMost = true }, "Incorrect Password");
						return;
					}
				}
				else
				{
					return;
				}
			}
            catch (Exception exc) {
                MessageBox.Show("Failed to Cancel All : " + exc.Message);
            }
            System.Diagnostics.Process.Start(Application.ExecutablePath);
            notifyIcon.Icon = null;
            notifyIcon.Dispose();
            Application.DoEvents();

            Environment.Exit(1);
        }

        private void tsbCancelAll_Click(object sender, EventArgs e)
        {
            CancelAll();
        }

        #endregion

        /// <summary>
        /// Restores the original document. The tab is cancelled with its sidecar .xml and .back
        /// copy kept, the signed file is deleted, the .back is renamed back to the document path,
        /// and the file is opened again. GetNewDocFromIn reuses the sidecar when it is present;
        /// otherwise it builds default boxes with a new id.
        /// </summary>
        private void tsbClearSigns_Click(object sender, EventArgs e)
        {
            if (Tabs.TabCount == 0)
                return;
            TabPage tpsel = Tabs.SelectedTab;
            string id = tpsel.Tag.ToString();
            string sDocPath = tpsel.Text;
            
            CancelDocForm(Convert.ToInt64(id), false);

            if (File.Exists(sDocPath))
                File.Delete(sDocPath);
            File.Move(sDocPath + ".back", sDocPath);
            this.Invoke(new Action<Doc, Socket, bool>(NewDocReceived), new Object[] { GetNewDocFromIn(sDocPath), null, false });
        }

        private void tsDoc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tsbPrt_Click(object sender, EventArgs e)
        {
        }

        private void globalEventProvider1_MouseDown_1(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Syncs bManualMode and the three manual-mode buttons with the toggle. Turning manual mode
        /// on enables page navigation; turning it off does not disable navigation here.
        /// </summary>
        private void checkManualMode()
        {
            bManualMode = this.tsbManualMode.Checked;
            this.tsbMMPlus.Enabled = this.tsbManualMode.Checked;
            this.tsbMMMinus.Enabled = this.tsbManualMode.Checked;
            this.tsbMMClose.Enabled = this.tsbManualMode.Checked;
            if (bManualMode)
            {
                this.tsbFirst.Enabled = true;
                this.tsbPrev.Enabled = true;
                this.tsbNext.Enabled = true;
                this.tsbLast.Enabled = true;
                this.tstbPage.Enabled = true;
            }
        }
        /// <summary>
        /// The button has no CheckOnClick, so its state is flipped here; only switching on calls
        /// SetAbleToMove(true) on the current form.
        /// </summary>
        private void tsbManualMode_Click(object sender, EventArgs e)
        {
            this.tsbManualMode.Checked = !this.tsbManualMode.Checked;
            checkManualMode();
            if (this.tsbManualMode.Checked)
            {
                DocForm curf = getCurDocForm();
                if (curf != null)
                    curf.SetAbleToMove(true);
            }
        }
        /// <summary>
        /// The add and delete buttons call the same DocForm method, passing true here and false in
        /// tsbMMMinus_Click.
        /// </summary>
        private void tsbMMPlus_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.AddSignature(true);
        }
        private void tsbNextSign_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocNextSign();
        }
        private void tsbPrevSign_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocPrevSign();
        }
        private void tsbSign_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.DocSign();
        }
        private void tsbMMClose_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.FinishDoc();
        }
        private void tsbMMMinus_Click(object sender, EventArgs e)
        {
            DocForm curf = getCurDocForm();
            if (curf != null)
                curf.AddSignature(false);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        private void licenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLicense frmLic = new frmLicense();
            frmLic.ShowDialog();
        }

        /// <summary>
        /// Native converter entry point that takes one command-line string; ConvertToPdf treats a
        /// return of 0 as success. The string is marshalled with the default ANSI character set.
        /// </summary>
        [DllImport("ps2pdfsdk.dll", EntryPoint = "VeryPDF_PSToPDF")]
        static internal extern Int32 VeryPDF_PSToPDF(string strCommandLine);
    }

	
}
