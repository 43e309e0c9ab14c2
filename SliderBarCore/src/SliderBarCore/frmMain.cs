/*
 * Lets the user pick a published survey, reads its questions into the shared @global.survFile and
 * @global.prevFile, and manages which questions carry slider settings. Toolbar buttons, Ctrl
 * shortcuts and list keys all lead to the add, clone, edit, delete, preview, load and save
 * routines. The editing routines open frmAddModify modally and then rebuild lstList from
 * survFile.qList through redrawList. Process publishes the slider pictures and adds the slider
 * function to the survey, and Remove takes it out again. A one-second timer watches the survey's
 * last-write time and re-reads the file when it changes; f_processing keeps those ticks out while
 * a read or a process is running.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace SliderBarCore
{
	internal class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbFile;
		private System.Windows.Forms.TextBox txtIn;
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.GroupBox gbList;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.Button cmdProcess;
		private System.Windows.Forms.Button cmdRemove;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// True while the survey is being read or processed; timer1_Tick does nothing while it is
		/// set. handleFormError clears it, so an exception never leaves ticks blocked by this flag.
		/// </summary>
		private bool f_processing = false;
		/// <summary>
		/// Most recent add, clone or edit dialog; timer1_Tick closes it without a prompt when the
		/// survey file changes under it.
		/// </summary>
		private frmAddModify f_addModForm;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListBox lstList;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbAdd;
		private System.Windows.Forms.ToolBarButton tbClone;
		private System.Windows.Forms.ToolBarButton tbDelete;
		private System.Windows.Forms.ToolBarButton tbEdit;
		private System.Windows.Forms.ToolBarButton tbPreview;
		private System.Windows.Forms.Panel pnlHidesToolbarTopline;
		private System.Windows.Forms.ImageList imageListQlist;
		private System.Windows.Forms.ToolBarButton tbSeperator;
		private System.Windows.Forms.ToolBarButton tbLoad2;
		private System.Windows.Forms.ToolBarButton tbSave;
		private System.Windows.Forms.ToolBarButton tbOptions;
		/// <summary>
		/// Options dialog; each open creates a new one, and timer1_Tick closes it if the survey
		/// changes while it is shown.
		/// </summary>
		private frmOptions f_optionsForm;

		/// <summary>
		/// Commands a keyboard shortcut can trigger; ProcessCmdKey finds them through _accelHash,
		/// which frmMain_Load fills.
		/// </summary>
		private enum Accelerators
		{
			Unspecified,
			Browse,
			Add,
			Clone,
			Delete,
			Edit,
			Preview,
			Load,
			Save,
			Options,
			/// <summary>
			/// Ctrl+Shift+P is registered as its own key value, separate from Ctrl+P, because the
			/// Keys value carries every modifier flag.
			/// </summary>
			ShiftControlP
		}

		/// <summary>
		/// Maps AcceleratorKey to Accelerators. Lookups build a new AcceleratorKey from the pressed
		/// keys, so they find an entry only when AcceleratorKey treats two instances made from the
		/// same Keys value as equal. The table stays empty until frmMain_Load runs.
		/// </summary>
		private Hashtable _accelHash = new Hashtable();
		private bool f_ShiftDown = false;
		internal frmPreview f_prevForm;
		/// <summary>
		/// Absolute survey path taken from the command line. frmMain_Load copies it into txtIn, and
		/// that change starts the first read.
		/// </summary>
		private string f_startPath;

		/// <summary>
		/// Form built with no command-line survey; f_startPath stays null, so Load leaves txtIn
		/// empty.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Started from the command line. An argument that is not an option ("-...") is the survey
		/// path that fills txtIn once the form has loaded.
		/// </summary>
		internal frmMain( string surveyPath ) : this()
		{
			// Null, blank and option-style arguments such as "-debug" are ignored, which leaves
			// f_startPath null.
			if( surveyPath != null && surveyPath.Trim() != string.Empty && !surveyPath.StartsWith( "-" ) )
			{
				// A relative argument such as "survey.htm" is resolved against the current
				// directory, so the text box always shows a full path.
				this.f_startPath = System.IO.Path.GetFullPath( surveyPath );
			}
		}

		/// <summary>
		/// Disposes the designer's component container, which owns timer1 and the image list.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout and event wiring. toolBar1_ButtonClick switches on each button's
		/// position in toolBar1.Buttons, so the order of the AddRange array must stay the same: add
		/// 0, clone 1, delete 2, edit 3, preview 4, separator 5, load 6, save 7, options 8.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.gbFile = new System.Windows.Forms.GroupBox();
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.txtIn = new System.Windows.Forms.TextBox();
			this.gbList = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHidesToolbarTopline = new System.Windows.Forms.Panel();
			this.lstList = new System.Windows.Forms.ListBox();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbAdd = new System.Windows.Forms.ToolBarButton();
			this.tbClone = new System.Windows.Forms.ToolBarButton();
			this.tbDelete = new System.Windows.Forms.ToolBarButton();
			this.tbEdit = new System.Windows.Forms.ToolBarButton();
			this.tbPreview = new System.Windows.Forms.ToolBarButton();
			this.tbSeperator = new System.Windows.Forms.ToolBarButton();
			this.tbLoad2 = new System.Windows.Forms.ToolBarButton();
			this.tbSave = new System.Windows.Forms.ToolBarButton();
			this.tbOptions = new System.Windows.Forms.ToolBarButton();
			this.imageListQlist = new System.Windows.Forms.ImageList(this.components);
			this.cmdHelp = new System.Windows.Forms.Button();
			this.cmdProcess = new System.Windows.Forms.Button();
			this.cmdRemove = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.gbFile.SuspendLayout();
			this.gbList.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbFile
			// 
			this.gbFile.Controls.Add(this.cmdBrowse);
			this.gbFile.Controls.Add(this.txtIn);
			this.gbFile.Location = new System.Drawing.Point(8, 8);
			this.gbFile.Name = "gbFile";
			this.gbFile.Size = new System.Drawing.Size(328, 64);
			this.gbFile.TabIndex = 1;
			this.gbFile.TabStop = false;
			this.gbFile.Text = "&Published survey";
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Location = new System.Drawing.Point(296, 24);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size(24, 24);
			this.cmdBrowse.TabIndex = 3;
			this.cmdBrowse.Text = "&...";
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			// 
			// txtIn
			// 
			this.txtIn.Location = new System.Drawing.Point(8, 24);
			this.txtIn.Name = "txtIn";
			this.txtIn.Size = new System.Drawing.Size(288, 20);
			this.txtIn.TabIndex = 2;
			this.txtIn.TextChanged += new System.EventHandler(this.txtIn_TextChanged);
			this.txtIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIn_KeyDown);
			// 
			// gbList
			// 
			this.gbList.Controls.Add(this.panel1);
			this.gbList.Location = new System.Drawing.Point(8, 80);
			this.gbList.Name = "gbList";
			this.gbList.Size = new System.Drawing.Size(328, 141);
			this.gbList.TabIndex = 4;
			this.gbList.TabStop = false;
			this.gbList.Text = "&Slider question list";
			this.gbList.Enter += new System.EventHandler(this.gbList_Enter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pnlHidesToolbarTopline);
			this.panel1.Controls.Add(this.lstList);
			this.panel1.Controls.Add(this.toolBar1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(322, 122);
			this.panel1.TabIndex = 14;
			// 
			// pnlHidesToolbarTopline
			// 
			this.pnlHidesToolbarTopline.Location = new System.Drawing.Point(0, 2);
			this.pnlHidesToolbarTopline.Name = "pnlHidesToolbarTopline";
			this.pnlHidesToolbarTopline.Size = new System.Drawing.Size(328, 2);
			this.pnlHidesToolbarTopline.TabIndex = 19;
			// 
			// lstList
			// 
			this.lstList.Location = new System.Drawing.Point(4, 32);
			this.lstList.Name = "lstList";
			this.lstList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstList.Size = new System.Drawing.Size(312, 82);
			this.lstList.TabIndex = 6;
			this.lstList.SelectedIndexChanged += new System.EventHandler(this.lstList_SelectedIndexChanged);
			this.lstList.DoubleClick += new System.EventHandler(this.editItems);
			this.lstList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstList_KeyPress);
			this.lstList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstList_KeyDown);
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbAdd,
																						this.tbClone,
																						this.tbDelete,
																						this.tbEdit,
																						this.tbPreview,
																						this.tbSeperator,
																						this.tbLoad2,
																						this.tbSave,
																						this.tbOptions});
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageListQlist;
			this.toolBar1.Location = new System.Drawing.Point(0, 2);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(394, 30);
			this.toolBar1.TabIndex = 18;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbAdd
			// 
			this.tbAdd.ImageIndex = 0;
			this.tbAdd.Name = "tbAdd";
			this.tbAdd.ToolTipText = "Add item (Ctrl + A)";
			// 
			// tbClone
			// 
			this.tbClone.ImageIndex = 1;
			this.tbClone.Name = "tbClone";
			this.tbClone.ToolTipText = "Clone item (Ctrl + O)";
			// 
			// tbDelete
			// 
			this.tbDelete.ImageIndex = 2;
			this.tbDelete.Name = "tbDelete";
			this.tbDelete.ToolTipText = "Delete item (Ctrl + D)";
			// 
			// tbEdit
			// 
			this.tbEdit.ImageIndex = 3;
			this.tbEdit.Name = "tbEdit";
			this.tbEdit.ToolTipText = "Edit item (Ctrl + E)";
			// 
			// tbPreview
			// 
			this.tbPreview.ImageIndex = 4;
			this.tbPreview.Name = "tbPreview";
			this.tbPreview.ToolTipText = "Preview item (Ctrl + P)";
			// 
			// tbSeperator
			// 
			this.tbSeperator.Name = "tbSeperator";
			this.tbSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbLoad2
			// 
			this.tbLoad2.ImageIndex = 5;
			this.tbLoad2.Name = "tbLoad2";
			this.tbLoad2.ToolTipText = "Load settings (Ctrl + L)";
			// 
			// tbSave
			// 
			this.tbSave.ImageIndex = 6;
			this.tbSave.Name = "tbSave";
			this.tbSave.ToolTipText = "Save settings (Ctrl + S)";
			// 
			// tbOptions
			// 
			this.tbOptions.ImageIndex = 7;
			this.tbOptions.Name = "tbOptions";
			this.tbOptions.ToolTipText = "View options (Ctrl + T)";
			// 
			// imageListQlist
			// 
			this.imageListQlist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListQlist.ImageStream")));
			this.imageListQlist.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageListQlist.Images.SetKeyName(0, "");
			this.imageListQlist.Images.SetKeyName(1, "");
			this.imageListQlist.Images.SetKeyName(2, "");
			this.imageListQlist.Images.SetKeyName(3, "");
			this.imageListQlist.Images.SetKeyName(4, "");
			this.imageListQlist.Images.SetKeyName(5, "");
			this.imageListQlist.Images.SetKeyName(6, "");
			this.imageListQlist.Images.SetKeyName(7, "");
			// 
			// cmdHelp
			// 
			this.cmdHelp.Location = new System.Drawing.Point(8, 231);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(64, 24);
			this.cmdHelp.TabIndex = 11;
			this.cmdHelp.Text = "&Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// cmdProcess
			// 
			this.cmdProcess.Location = new System.Drawing.Point(184, 231);
			this.cmdProcess.Name = "cmdProcess";
			this.cmdProcess.Size = new System.Drawing.Size(64, 24);
			this.cmdProcess.TabIndex = 13;
			this.cmdProcess.Text = "Pr&ocess";
			this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
			// 
			// cmdRemove
			// 
			this.cmdRemove.Location = new System.Drawing.Point(96, 231);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.Size = new System.Drawing.Size(64, 24);
			this.cmdRemove.TabIndex = 12;
			this.cmdRemove.Text = "&Remove";
			this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(272, 231);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(64, 24);
			this.cmdClose.TabIndex = 14;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 261);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdRemove);
			this.Controls.Add(this.cmdProcess);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.gbList);
			this.Controls.Add(this.gbFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Slider Control";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.gbFile.ResumeLayout(false);
			this.gbFile.PerformLayout();
			this.gbList.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs before the focused control sees a key. A combination found in _accelHash runs its
		/// command, and the method returns true to consume the key. Keys that are not mapped, and
		/// refused commands, return false, so normal key handling goes on. base.ProcessCmdKey is
		/// not called.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool processed = false;
			Accelerators accelCmd = Accelerators.Unspecified;
			this.f_ShiftDown = false;

			AcceleratorKey checkKey = new AcceleratorKey( keyData );

			if( _accelHash.ContainsKey( new AcceleratorKey(keyData) ) == true )
			{
				// Read before the guards, so @global.survFile has to exist even when the key is
				// only a Browse request.
				questionList qlist = @global.survFile.qList;

				accelCmd = (Accelerators)_accelHash[ checkKey ];

				fileUtil fu = new fileUtil();

				// Browse is exempt from both guards, because it is the way to get a survey loaded
				// in the first place.
				if( accelCmd != Accelerators.Browse )
				{
					// The same three-part test as toolBar1_ButtonClick and loadItems: a blank path
					// or one that fileUtil rejects blocks every other shortcut.
					if(	txtIn.Text.Trim() == "" || txtIn.Text.Trim() == null ||
						fu.isValidFileName(	txtIn.Text.Trim() ) == false )
					{
						msgBox(	"You must first browse for a survey.",
								@global.MSGBOX_EXCL );
						// processed is still false here, so the key passes on to the focused
						// control after the message.
						return( processed );
					}
				}

				// A survey with zero questions loaded still blocks every command except Browse.
				if( qlist.list.Count == 0 &&
					accelCmd != Accelerators.Browse )
				{
					msgBox(	"You must first browse for a survey that has at least one question.",
							@global.MSGBOX_EXCL );
					return( processed );
				}

				// Any exception thrown by the command goes to handleFormError, which also stops
				// timer1; the next txtIn_TextChanged starts it again.
				try
				{
				switch( accelCmd )
				{
					case (	Accelerators.Unspecified ) :
					{
						break;
					}
					case (	Accelerators.Browse ) :
					{
						browseForSurvey();
						processed = true;
						break;
					}
					case ( Accelerators.Add ) :
					{
						addItems();
						processed = true;
						break;
					}
					case ( Accelerators.Clone) :
					{
						cloneItems();
						processed = true;
						break;
					}
					case ( Accelerators.Delete ) :
					{
						deleteItems();
						processed = true;
						break;
					}
					case ( Accelerators.Edit ) :
					{
						editItems();
						processed = true;
						break;
					}
					case ( Accelerators.Preview ) :
					{
						previewItems();
						processed = true;
						break;
					}
					case ( Accelerators.Load ) :
					{
						loadItems();
						processed = true;
						break;
					}
					case ( Accelerators.Save ) :
					{
						saveItems();
						processed = true;
						break;
					}
					case ( Accelerators.Options ) :
					{
						// A new options dialog is created for every open, so nothing from an
						// earlier instance carries over.
						f_optionsForm = new frmOptions();
						this.f_optionsForm.ShowDialog();
						processed = true;
						break;
					}
					case ( Accelerators.ShiftControlP ) :
					{
						// processed is left false for this command, so the key is also passed on
						// after the survey preview starts.
						previewSurvey();
						break;
					}
				}
				}
				catch( System.Exception f )
				{
					this.handleFormError(	f,
											"ProcessCmdKey" );
				}
			}
			return( processed );
		}
		
		private void previewSurvey()
		{
			try
			{
				fileUtil fu = new fileUtil();

				if( fu.checkFileExists( @global.survFile.filePath ) == true )
				{
					// GetType() equality matches only these two exact classes, so a subclass of
					// either starts nothing.
					if( @global.survFile.GetType() == typeof( msfSurveyFile ) )
					{
						System.Diagnostics.Process.Start(   @"C:\Program Files\Snap Interviewer 5\Interviewer.exe",
															"\"" + @global.survFile.filePath + "\"" );
					}
					else if( @global.survFile.GetType() == typeof( webSurveyFile ) )
					{
						webSurveyFile web_sf = (webSurveyFile)@global.survFile;
						string url = web_sf.getAccessNamePath();

						System.Diagnostics.Process.Start(   @"C:\Program Files\Internet Explorer\IEXPLORE.EXE",
															"\"" + url + "\"" );
					}
				}
			}
			catch( System.Exception e )
			{
				string busMsg = e.Message;
			}
		}

		/// <summary>
		/// Startup. It places the window, creates the options and preview forms, starts polling and
		/// registers the shortcuts before any survey is read.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.AutoScaleMode = AutoScaleMode.Font;
				// The left edge is set 70 pixels left of the primary screen's centre: on a
				// 1920-pixel-wide screen, Left = 960 - 70 = 890. Top is pinned to the top of the
				// screen.
				this.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width/2) - 70;
				this.Top = 0;

				this.f_optionsForm = new frmOptions();
				// A hidden preview form is created up front so previewItems and the other handlers
				// can test f_prevForm.Visible without a null check.
				this.f_prevForm = new frmPreview( null );
				// Poll the survey file's last-write time once a second.
				this.timer1.Interval = 1000;
				this.timer1.Start();

				// Hashtable.Add throws on a duplicate key, so each combination may be registered
				// once only.
				_accelHash.Add(new AcceleratorKey(Keys.B | Keys.Control), Accelerators.Browse);
				_accelHash.Add(new AcceleratorKey(Keys.A | Keys.Control), Accelerators.Add);
				_accelHash.Add(new AcceleratorKey(Keys.O | Keys.Control), Accelerators.Clone);
				_accelHash.Add(new AcceleratorKey(Keys.D | Keys.Control), Accelerators.Delete);
				_accelHash.Add(new AcceleratorKey(Keys.E | Keys.Control), Accelerators.Edit);
				_accelHash.Add(new AcceleratorKey(Keys.P | Keys.Control), Accelerators.Preview);
				_accelHash.Add(new AcceleratorKey(Keys.L | Keys.Control), Accelerators.Load);
				_accelHash.Add(new AcceleratorKey(Keys.S | Keys.Control), Accelerators.Save);
				_accelHash.Add(new AcceleratorKey(Keys.T | Keys.Control), Accelerators.Options);
				_accelHash.Add(new AcceleratorKey(Keys.P | Keys.Shift | Keys.Control), Accelerators.ShiftControlP);

				// Done last so that the shortcuts already exist when the TextChanged read
				// triggered by this assignment runs.
				if( this.f_startPath != null )
				{
					this.txtIn.Text = this.f_startPath;
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"frmMain_Load" );
			}
		}

		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Application.Exit raises FormClosing on open forms, so frmMain_FormClosing can still
		/// cancel the exit when there are unsaved items.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				Application.Exit();
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdClose_Click" );
			}
		}

		/// <summary>
		/// Every message box carries the program name as its title and has an OK button only.
		/// </summary>
		private void msgBox(	string msgStr,
								MessageBoxIcon icon )
		{
			MessageBox.Show(	msgStr,
								@global.appSett.programName,
								MessageBoxButtons.OK,
								icon );

		}

		/// <summary>
		/// Switches everything that works on a loaded survey. Browse, Help, Remove and Close stay
		/// usable, so the user can always pick another file or leave.
		/// </summary>
		private void enableControls( bool enable )
		{
			this.gbList.Enabled = enable;
			this.lstList.Enabled = enable;
			this.toolBar1.Enabled = enable;
			this.cmdProcess.Enabled = enable;
		}

		private void readInputFile()
		{
			string busMsg = null;
			bool invalidVariable = false;
            surveyFile inputFile = new surveyFile();

			if( inputFile.checkFileExists( txtIn.Text.Trim() ) )
			{
				surveyFile setFile;

				if( inputFile.isValidFileName( txtIn.Text.Trim() ) )
				{
					// getNewSurveyFile returns the object for this file; a non-null busMsg means
					// it could not, and the shared state is then left untouched.
					setFile = inputFile.getNewSurveyFile(   this.txtIn.Text,
															ref busMsg );
					if( busMsg == null )
					{
						// Cleared here and not refilled; redrawList fills it again after add,
						// clone, edit, delete or load.
						this.lstList.Items.Clear();
						@global.prevFile = setFile.getNewPreviewFile();

						// The preview window shows lines of the previous survey, so it is closed
						// before @global.prevFile is filled from the new one.
						if( this.f_prevForm != null && this.f_prevForm.Visible )
						{
							this.f_prevForm.Close();
						}

						// setDetails parses the questions. invalidVariable keeps the editing
						// controls disabled even when the file itself is usable.
						bool goodFile = setFile.setDetails(	ref busMsg,
															ref invalidVariable );

						if( goodFile )
						{
							@global.prevFile.fillLines( ref setFile );
							// Controls are re-enabled only on a good file with no invalid
							// variable; otherwise they stay disabled from txtIn_TextChanged.
							this.enableControls( invalidVariable == false );
						}

						// setDetails may return a warning text even when it succeeds, so the
						// message is shown in either case.
						if( busMsg != null && busMsg != string.Empty )
						{
							this.msgBox(	busMsg,
											@global.MSGBOX_EXCL );
						}

						// Assigned even when setDetails reported a bad file, so @global.survFile
						// always refers to the last file that opened. The survey it replaces
						// gives up the folder its .zip was extracted to.
						if( @global.survFile != setFile )
						{
							@global.survFile.checkDeleteSOLzipTemp();
						}
						@global.survFile = setFile;
					}
					else
					{
						this.msgBox(	busMsg,
										@global.MSGBOX_EXCL );
					}
				}
				else //invalid file extension
				{
					this.msgBox(   	"You must browse for a Snap survey file with the extension \"" + @global.appSett.web_file_extension + "\" or \"" + @global.appSett.msf_file_extension + "\".\nClick Help for further details.",
									@global.MSGBOX_EXCL );
				}
			}
		}

		/// <summary>
		/// Runs on every edit of txtIn, on Enter and after Browse. It disables the list controls,
		/// raises f_processing and stops the timer so no tick re-reads the file halfway through,
		/// then reads the file. readInputFile re-enables the controls only for a usable survey.
		/// </summary>
		private void txtIn_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				enableControls( false );
				this.f_processing = true;
				this.timer1.Stop();

				this.readInputFile();

				this.f_processing = false;
				this.timer1.Start();
			}
			catch( System.Exception f )
			{
				// On failure the timer is started again before handleFormError, which also clears
				// f_processing.
				this.timer1.Start();
				this.handleFormError(	f,
										"txtIn_textChanged" );
			}
		}

		/// <summary>
		/// Shows an open dialog and returns the chosen path, or null on Cancel. initialPath may be
		/// a directory, which becomes the starting folder, or an existing file, whose name alone is
		/// pre-filled. loadItems passes the survey path, so the settings dialog opens with the
		/// survey's own file name filled in.
		/// </summary>
		private string getOpenFilePath(	string initialPath,
										string filterStr )
		{
			OpenFileDialog ofd = new OpenFileDialog();

			ofd.ShowReadOnly = false;

			ofd.Filter = filterStr;

			fileUtil fu = new fileUtil();

			if( fu.checkDirExists( initialPath ) )
			{
				ofd.InitialDirectory = initialPath;
			}
			if( fu.checkFileExists( initialPath ) )
			{
				string fileName = fu.getFileName( initialPath );
				ofd.FileName = fileName;
			}

			if( ofd.ShowDialog() == DialogResult.OK )
			{
				return( ofd.FileName );
			}

			return( null );
		}

		/// <summary>
		/// Returns the chosen save path, or null when the user cancels.
		/// </summary>
		private string getSaveAsFilePath( string filterStr )
		{
			SaveFileDialog sfd = new SaveFileDialog();

			sfd.Filter = filterStr;

			if( sfd.ShowDialog() == DialogResult.OK )
			{
				return( sfd.FileName );
			}

			return( null );
		}

		#region
		/// <summary>
		/// Lets the user pick an .htm, .msf or .zip survey and puts its path in txtIn, which starts
		/// the read.
		/// </summary>
		private void browseForSurvey()
		{
			try
			{
				string newPath = this.getOpenFilePath(	this.txtIn.Text,
														"Published Snap surveys | *.htm; *.msf; *.zip" );

				if( newPath != null &&
					newPath != string.Empty )
				{
					// Clearing first guarantees a TextChanged even when the same file is picked
					// again, so re-selecting a survey always re-reads it from disk.
					this.txtIn.Text = null;
					this.txtIn.Text = newPath;
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"browseForSurvey" );
			}
		}

		#endregion

		/// <summary>
		/// Button route to browseForSurvey; Ctrl+B reaches the same routine through ProcessCmdKey.
		/// </summary>
		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			this.browseForSurvey();
		}

		/// <summary>
		/// Shared catch handler. It clears f_processing, stops timer1 and leaves it stopped; only
		/// callers that start it again resume polling. In debug mode the message gets the procedure
		/// name and the log path and is logged; for example "Access denied" from cmdProcess_Click
		/// becomes "cmdProcess_Click: Access denied" followed by the log file line.
		/// </summary>
		private void handleFormError(	Exception e,
										string procName )
		{
			bool showMessage = true;
			this.f_processing = false;

			string errStr = e.Message;

			if( @global.appSett.debug_mode )
			{
				errStr = procName + ": " + errStr;
			}

			this.timer1.Stop();

			// Outside debug mode this block does nothing, so the box shows e.Message alone.
			try
			{
				if( @global.appSett.debug_mode )
				{
					@global.errHandler.logError(	e );
				}
			}
			catch( System.Exception e_2 )
			{
				errStr += "\nCould not update error log file";

				if( @global.appSett.debug_mode )
				{
					errStr = errStr + ":\n" + e_2.Message;
				}

				errStr += ".";

				showMessage = false;
			}

			if( showMessage == true )
			{
				if( @global.appSett.debug_mode )
				{
					errStr = errStr + "\n\nSee log file for details:\n" + @global.appSett.error_log_filePath;
				}

				this.msgBox(	errStr,
								@global.MSGBOX_WARNING );
			}
		}

		#region
		private void setSelectedQnames()
		{
			@global.selectedQNames.Clear();

			for( int i = 0; i < this.lstList.SelectedItems.Count; i++ )
			{
				@global.selectedQNames.Add( this.lstList.SelectedItems[ i ].ToString() );
			}
		}

		/// <summary>
		/// Opens the edit dialog for the selected questions. With a single list entry, that entry
		/// is selected automatically. Several selected questions must pass checkSelItemsIdent,
		/// which appends the conflicting pair to the message. A disabled or empty list makes this a
		/// silent no-op.
		/// </summary>
		private void editItems()
		{
			if( this.lstList.Enabled &&
				this.lstList.Items.Count > 0 )
			{
				if( this.lstList.Items.Count == 1 )
				{
					this.lstList.SetSelected( 0, true );
				}

				if( this.lstList.SelectedItems.Count > 0 )
				{
                    string busMsg = "You cannot edit multiple items if the items have different slider settings.\n";

					if( this.checkSelItemsIdent( ref busMsg ) )
					{
						this.setSelectedQnames();

                        // The preview and help windows are closed before the modal dialog opens,
                        // so neither stays open while the question settings are edited.
                        if (this.f_prevForm != null && this.f_prevForm.Visible)
                        {
                            this.f_prevForm.Close();
                        }

						if( @global.helpForm != null &&
							@global.helpForm.Visible )
						{
							@global.helpForm.Close();
						}

                        @global.action.setIsEditing();
                        @global.fromMainForm = true;

                        // The dialog is aligned with the main form's left edge and with its
                        // bottom: for Top 300, Height 290 and a dialog 200 high, the dialog's Top
                        // is 300 + 90 = 390, and both bottoms sit at 590.
                        this.f_addModForm = new frmAddModify(true);
                        this.f_addModForm.Left = this.Left;
                        this.f_addModForm.Top = this.Top + (this.Height - this.f_addModForm.Height);
                        
                        this.f_addModForm.ShowDialog();

                        // Rebuilt after the modal dialog closes, because the dialog may have set
                        // or changed sliders in survFile.qList.
                        this.redrawList();
					}
					else
					{
						this.msgBox(	busMsg,
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(	"Please select an item to edit.",
									@global.MSGBOX_EXCL );

				}
			}
		}

        #endregion

		/// <summary>
		/// Double-click route into editItems.
		/// </summary>
		private void editItems( object sender, System.EventArgs e )
		{
			this.editItems();
		}

        /// <summary>
        /// Returns true when the selected questions can be edited or cloned together. Fewer than
        /// two selected always passes. Otherwise the first selected question's slider is compared
        /// with each of the others through isCompatWith, stopping at the first mismatch. Example:
        /// selecting Q1, Q2 and Q3 where Q1 and Q3 differ adds " Q1 and Q3 have different
        /// &lt;field&gt;." to msgStr and returns false. Names that getLine cannot find are skipped,
        /// and a missing first name passes.
        /// </summary>
        private bool checkSelItemsIdent( ref string msgStr )
        {
            bool different = false;

            if (this.lstList.Items.Count > 0 &&
                this.lstList.SelectedItems.Count > 1)
            {
                int startIndex = 0;

                surveyLine compareLne = @global.survFile.getLine(this.lstList.SelectedItems[startIndex].ToString());

                if (compareLne != null)
                {
                    sliderItem compareItem = compareLne.qu.slider;
                    startIndex = 1;

                    // The loop condition ends the scan on the first incompatible pair, so only one
                    // conflict is reported.
                    for (int h = startIndex; h < this.lstList.SelectedItems.Count && different == false; h++)
                    {
                        surveyLine curLne = @global.survFile.getLine(this.lstList.SelectedItems[h].ToString());

                        if (curLne != null)
                        {
                            sliderItem curItem = curLne.qu.slider;
                            string setFieldStr = null;

                            if (compareItem.isCompatWith(curItem, ref setFieldStr) == false)
                            {
                                msgStr +=  " " + compareLne.qu.name + " and " + curLne.qu.name + " have different " + setFieldStr + ".";

                                different = true;
                            }
                        }
                    }
                }
            }

            return (different == false);
        }

		/// <summary>
		/// Opens the add dialog when at least one question still has no slider, as isAnyNotSet
		/// reports; otherwise it tells the user that no more questions can take one. The current
		/// selection is still passed along through setSelectedQnames.
		/// </summary>
		private void addItems()
		{
			if( this.lstList.Enabled )
			{
				if( @global.survFile.qList.list.Count > 0 )
				{
					if( @global.survFile.qList.isAnyNotSet() )
					{
                        if (this.f_prevForm != null && this.f_prevForm.Visible)
                        {
                            this.f_prevForm.Close();
                        }

						if( @global.helpForm != null &&
							@global.helpForm.Visible )
						{
							@global.helpForm.Close();
						}

						setSelectedQnames();

                        @global.action.setIsAdding();
                        @global.fromMainForm = true;

                        this.f_addModForm = new frmAddModify(true);

                        this.f_addModForm.Left = this.Left;
                        this.f_addModForm.Top = this.Top + (this.Height - this.f_addModForm.Height);

                        this.f_addModForm.ShowDialog();

						this.redrawList();
					}
					else
					{
						this.msgBox(	"" + @global.appSett.programName + " cannot be applied to any more questions.",
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(	"There are no questions to add.",
									@global.MSGBOX_EXCL );
				}
			}
		}

		private void redrawList()
		{
            questionList ql = @global.survFile.qList;
            snapVariable curQ = new snapVariable();

			this.lstList.Items.Clear();

			int count = 0;

			for( int i = 0; i < ql.list.Count; i++ )
			{
                curQ = (snapVariable)ql.list[i];

                if (curQ.slider.isSet)
                {
                    this.lstList.Items.Add(curQ.name);
                    count++;
                }
			}

			@global.selectCurItems( ref this.lstList );

			if( this.lstList.Items.Count > 0 )
			{
				if( this.lstList.SelectedItems.Count == 0 )
				{
					this.lstList.SetSelected( 0, true );
				}
			}
			else if( this.f_prevForm != null && this.f_prevForm.Visible )
			{
				this.f_prevForm.Close();
			}

		}

		/// <summary>
		/// True only when the user presses OK; Cancel or closing the box returns false.
		/// </summary>
		private bool confirmOkCancel( string messageBoxText )
		{
			DialogResult dr = MessageBox.Show(
				messageBoxText, @global.appSett.programName,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Warning );

			if( dr == DialogResult.OK )
			{
				return( true );
			}
			else
			{
				return( false );
			}
		}

		/// <summary>
		/// Deletes every selected item after one confirmation, whose wording depends on how many
		/// are selected. Each question is removed from the preview file's lines and question list,
		/// and its slider is reset so redrawList leaves it out. lstList is rebuilt only after the
		/// loop, because changing its items inside the loop would shift SelectedItems while it is
		/// still being read.
		/// </summary>
		private void deleteItems() 
		{
			if( this.lstList.Enabled )
			{
				if( this.lstList.Items.Count > 0 )
				{
					// A single-entry list needs no selection from the user; that entry is selected
					// for them.
					if( this.lstList.Items.Count == 1 )
					{
						this.lstList.SelectedIndex = 0;
					}

					if( this.lstList.SelectedIndex >= 0 )
					{
						string confirmStr = null;

						if( this.lstList.SelectedItems.Count > 1 )
						{
							confirmStr = "Are you sure you want to delete these items?";
						}
						else
						{
							confirmStr = "Are you sure you want to delete this item?";
						}

						if( this.confirmOkCancel( confirmStr ) )
						{
							for( int i = 0; i < this.lstList.SelectedItems.Count; i++ )
							{
                                snapVariable deleteQ = @global.survFile.qList.getQuestion(this.lstList.SelectedItems[i].ToString());

								if( deleteQ != null )
								{
									@global.prevFile.removeQlinesItem( deleteQ.name );
									@global.prevFile.qList.remove( deleteQ );
									deleteQ.slider.reset();

									if( this.f_prevForm != null &&
										this.f_prevForm.Visible )
									{
										// The open preview is refreshed after each removed
										// question, so it never shows a question that has just
										// been removed.
										this.f_prevForm.updQuestionList();
									}
								}
							}

							this.redrawList();
						}
					}
					else
					{
						this.msgBox(	"Please select at least one item to delete.",
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(	"There are no items to delete.",
									@global.MSGBOX_EXCL );
				}
			}
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( this.lstList.Items.Count > 0 )
				{
					if( this.lstList.Items.Count == 1 )
					{
						this.lstList.SelectedIndex = 0;
					}

					if( this.lstList.SelectedIndex >= 0 )
					{
						snapVariable deleteQ = new snapVariable();
						deleteQ = @global.survFile.qList.getQuestion( this.lstList.SelectedItem.ToString() );
      
						// A null deleteQ, when getQuestion finds no match, would throw here and
						// end in handleFormError.
						if( 	deleteQ.name != null &&
								deleteQ.name != string.Empty &&
								this.confirmOkCancel( "Are you sure you want to delete this item?" ) )
						{
							deleteQ.slider.isSet = false;
							this.redrawList();
						}
					}
					else
					{

						this.msgBox(	"Please select an item to delete.",
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(	"There are no items to delete.",
									@global.MSGBOX_EXCL );
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdDelete_Click" );
			}
		}

		/// <summary>
		/// Writes the slider settings from getSaveFileLines to a file the user picks. Clearing
		/// isUnSavedChanges afterwards stops frmMain_FormClosing from warning about these items on
		/// exit. Cancelling the dialog writes nothing and keeps the flag.
		/// </summary>
		private void saveItems()
		{
            questionList ql = @global.survFile.qList;

			if( ql.isAnySlidersSet() )
			{
				string saveFileStr = this.getSaveAsFilePath(   	@global.appSett.programName + " settings files | *" + @global.appSett.settings_file_extension );

				if( saveFileStr != null &&
					saveFileStr != string.Empty )
				{
					StringCollection sc = new StringCollection();
					sc = @global.survFile.getSaveFileLines();

					fileUtil fu = new fileUtil( saveFileStr );
					fu.writeLines( sc );

					this.msgBox( "Your settings have been saved.",
								@global.MSGBOX_INFO );
					@global.isUnSavedChanges = false;
				}
			}
			else
			{
				this.msgBox(	"There are no items to save.",
								@global.MSGBOX_EXCL );
			}
		}

		/// <summary>
		/// Loads a settings file into the current survey. It first needs a valid survey path and at
		/// least one question. loadSettings decides success, the message and its icon. Only a
		/// successful load redraws the list; a failed one shows busMsg as a warning.
		/// </summary>
		private void loadItems()
		{
            questionList ql = @global.survFile.qList;

			fileUtil fu = new fileUtil();

			if(	this.txtIn.Text.Trim() == "" ||
				this.txtIn.Text.Trim() == null ||
				fu.isValidFileName( this.txtIn.Text.Trim() ) == false )
			{
				this.msgBox(	"You must first browse for a survey.",
								@global.MSGBOX_EXCL );
				return;
			}

			if( ql.list.Count == 0 )
			{
				this.msgBox(	"You must first browse for a survey that has at least one question.",
								@global.MSGBOX_EXCL );
				return;
			}


				// Starting from the survey path, the dialog opens pre-filled with the survey's
				// file name when that file exists.
				string loadFileStr = this.getOpenFilePath(	this.txtIn.Text,
															@global.appSett.programName + " settings files | *" + @global.appSett.settings_file_extension );
				string busMsg = null;

				if( loadFileStr	!= null &&
					loadFileStr != string.Empty )
				{
					StringCollection sc = new StringCollection();
					fileUtil loadFile = new fileUtil( loadFileStr );
					sc = loadFile.getFileLines( loadFileStr );

					MessageBoxIcon icon = MessageBoxIcon.Information;

					if( @global.survFile.loadSettings( sc, ref busMsg, ref icon ) )
					{
						this.redrawList();
						this.msgBox( busMsg,icon );
					}
					else
					{
						this.msgBox( busMsg, @global.MSGBOX_EXCL );
					}
				}
		}

		private void lstList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if( this.lstList.Items.Count > 0 )
				{
					@global.prevFile.qLines.Clear();
					@global.prevFile.qList.list.Clear();

					if( this.lstList.SelectedItems.Count > 0 )
					{
						for( int i = 0; i < this.lstList.SelectedItems.Count; i++ )
						{
                            surveyLine survLine = @global.survFile.getLine( this.lstList.SelectedItems[ i ].ToString() );

							if( survLine != null )
							{
								string wslHTML = survLine.getLineHTML( false );
								webSurveyLine wsl = new webSurveyLine();
								wsl.lstr = wslHTML;
								wsl.lineIndex = survLine.lineIndex ;
								wsl.inGrid = survLine.inGrid;

								wsl.qu = survLine.qu.getCopy();

								@global.prevFile.qLines.Add( wsl );
								@global.prevFile.qList.list.Add( wsl.qu );
							}
						}
					}

					if( this.f_prevForm != null &&
						this.f_prevForm.Visible )
					{
						@global.prevFile.activeQuestion = null;
						this.f_prevForm.updQuestionList();
					}
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"lstList_SelectedIndexChanged" );
			}
		}

		/// <summary>
		/// Adds the slider function to the survey. A survey that already uses it has the old
		/// function removed first, and a failed removal stops the whole run. Pictures are then
		/// published and the function added. Any existing pictures are overwritten only if the user
		/// agrees. A .zip survey then gets its files put back. f_processing keeps timer ticks out
		/// until the finally block.
		/// </summary>
		private void cmdProcess_Click(object sender, System.EventArgs e)
		{
			try
			{
				string busMsg = null;
				bool quitFail = false;

				this.f_processing = true;

                questionList ql = @global.survFile.qList;

				if( @global.survFile.filePath != null )
				{
					if( ql.isAnySlidersSet() )
					{
						surveyFile addToSurv = @global.survFile;

						if( addToSurv.usesSliderBar )
						{
							if( addToSurv.removeFunction( ref busMsg ) == false )
							{
								this.msgBox(    "Could not remove function from survey.\nFunction has not been added.",
												@global.MSGBOX_EXCL );
								quitFail = true;
							}
						}

						if( quitFail == false )
						{
							// Must come before addFunction, because the code being added refers to
							// the pictures this step saves.
							this.publishSliderImages( addToSurv );

							if( addToSurv.addFunction( ref busMsg ) )
							{
								bool copyImages = true;

								// Without a prompt, images are copied with overwrite allowed; with
								// one, a No answer passes false to copyImages.
								if( addToSurv.checkPromptOverwriteImages() )
								{
									copyImages = this.confirmYesNo("One or more of these pictures already exist in the survey directory.\nWould you like to overwrite these?" );
								}

								// A .zip survey takes the changed file and its pictures back once all
								// are written.
								bool copied = addToSurv.copyImages( copyImages );
								addToSurv.checkAddMsfToZip( ref busMsg );
								if( copied )
								{
									this.msgBox(    "" + @global.appSett.programName + " has been added to the survey.",
													@global.MSGBOX_INFO );
								}
								else
								{
									this.msgBox(    "" + @global.appSett.programName + " has been added to the survey.\nSome pictures could not be copied into the survey directory.",
													@global.MSGBOX_EXCL );
								}
							}
							else
							{
								this.msgBox(    busMsg,
												@global.MSGBOX_EXCL );
							}
						}
					}
					else
					{
						this.msgBox(    "You must create at least one slider item first.",
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(    "You must first browse for a survey.",
									@global.MSGBOX_EXCL );
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdProcess_Click" );
			}
			finally
			{
				this.f_processing = false;
			}
		}

		/// <summary>
		/// The slider HTML names the pictures that sliderItem.preparePublish saves
		/// (sliderbar_&lt;vName&gt;.png, sliderbutton_&lt;vName&gt;.png) under
		/// global.relativeImgSubPath, so they are saved into the survey's picture folder before
		/// the code is added. The path is relative to the page, behind the image placeholder for an
		/// .msf survey, as the hosted publish sets it.
		/// </summary>
		private void publishSliderImages( surveyFile addToSurv )
		{
			fileUtil fu = new fileUtil();
			StringCollection pubImages = new StringCollection();
			// Backslashes from getImageDir become the platform separator, so "pics\sub" turns into
			// "pics/sub" on a system that uses '/'.
			string imgDir = addToSurv.getImageDir( false, false ).Replace( '\\', System.IO.Path.DirectorySeparatorChar );
			string relPath = null;

			if( addToSurv.imgSubPath != null && addToSurv.imgSubPath.Trim() != string.Empty )
			{
				relPath = fu.checkAddSlash( addToSurv.imgSubPath, true );
			}
			if( addToSurv.GetType() == typeof( msfSurveyFile ) )
			{
				// An .msf survey with no picture subfolder gets the placeholder alone, because C#
				// concatenation treats the null relPath as empty. A web survey with no subfolder
				// keeps relPath null.
				relPath = @global.msfImagePlaceholder + relPath;
			}
			// Stored in @global as well as passed to preparePublish, so other code can read the
			// publish paths for this run.
			@global.relativeImgSubPath = relPath;
			@global.absoluteImagePath = imgDir;

			// Only questions with a slider set are published. pubImages collects across all of
			// them, so one call records every picture of the survey.
			for( int i = 0; i < addToSurv.qList.list.Count; i++ )
			{
				snapVariable qu = (snapVariable)addToSurv.qList.list[ i ];

				if( qu.slider != null && qu.slider.isSet )
				{
					sliderItem sl = qu.slider;

					// Settings loaded from an .sbs file hold the picture paths and sizes only.
					if( sl.barImage == null && sl.barImagePath != null )
					{
						// The sizes are saved before the bitmap is loaded and put back afterwards,
						// so the sizes stored in the settings win over whatever the setter
						// records.
						int w = sl.barWidth, h = sl.barHeight;
						sl.setBarBitmapFromPath( sl.barImagePath, false );
						sl.barWidth = w;
						sl.barHeight = h;
					}
					if( sl.buttonImage == null && sl.buttonImagePath != null )
					{
						int w = sl.buttonWidth, h = sl.buttonHeight;
						sl.setButtonBitmapFromPath( sl.buttonImagePath );
						sl.buttonWidth = w;
						sl.buttonHeight = h;
					}
					sl.preparePublish( fu, false, imgDir, relPath, null, qu, ref pubImages );
				}
			}
		}

		private void cmdOptions_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Removes the slider function after a Yes answer. Because of the &amp;&amp; short-circuit,
		/// removeFunction runs only when the user agrees. Declining shows nothing, because busMsg
		/// stays null. A failed removal shows the busMsg it returns. Success re-enables the
		/// controls.
		/// </summary>
		private void cmdRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				string busMsg = null;
				this.f_processing = true;

				if( @global.survFile.filePath != null )
				{
					if( @global.survFile.usesSliderBar )
					{
						if( this.confirmYesNo(	"Are you sure you want to remove " + @global.appSett.programName + "?" ) &&
							@global.survFile.removeFunction( ref busMsg ) )
						{
							this.enableControls( true );
							this.msgBox(	"" + @global.appSett.programName + " has been removed from the survey.",
											@global.MSGBOX_INFO );
						}
					}
					else
					{
						busMsg = "This survey does not use " + @global.appSett.programName + ".";
					}
				}
				else
				{
					busMsg = "You must first browse for a survey.";
				}

				if( busMsg != null && busMsg != string.Empty )
				{
					this.msgBox(	busMsg,
									@global.MSGBOX_EXCL );
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdRemove_Click" );
			}
			finally
			{
				this.f_processing = false;
			}
		}

		private void gbList_Enter(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// True only for Yes; No or closing the box returns false.
		/// </summary>
		private bool confirmYesNo( string messageBoxText )
		{
			DialogResult dr = MessageBox.Show(
				messageBoxText, @global.appSett.programName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning );

			if( dr == DialogResult.Yes )
			{
				return( true );
			}
			else
			{
				return( false );
			}
		}

		/// <summary>
		/// Polls the survey file once a second. It compares the file's current last-write time, as
		/// a string, with survFile.lastModified; a null lastModified means there is nothing to
		/// compare. On a change it offers to save any slider settings, re-reads the survey and
		/// closes any open add/modify or options dialog, whose data would belong to the old read.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if( this.f_processing == false )
				{
					this.f_processing = true;
					// Stopped while the tick works, because the Yes/No box and the save dialog
					// pump messages, and further ticks could otherwise run this code again inside
					// the first one.
					this.timer1.Stop();

					surveyFile intFile = new surveyFile();

					if( intFile.isValidFileName( @global.survFile.filePath ) &&
						intFile.checkFileExists( @global.survFile.filePath ) )
					{
						string intFileLastWriteTimeStr = intFile.getFileLastWriteTime( @global.survFile.filePath );

						if( 	@global.survFile.lastModified != null &&
								@global.survFile.lastModified != intFileLastWriteTimeStr )
						{
							if( @global.survFile.qList.isAnySlidersSet() )
							{
								string messageStr = "The survey file has been modified.\n";
								messageStr += "Would you like to save your current settings before they are reset?";

								if( this.confirmYesNo( messageStr ) )
								{
									this.saveItems();
								}
							}

							// Re-reads from txtIn.Text rather than from survFile.filePath, and
							// replaces @global.survFile, which resets every slider setting.
							this.readInputFile();

							if( this.f_addModForm != null && this.f_addModForm.Visible )
							{
								this.f_addModForm.closeWithOutPrompt();
							}

							if( this.f_optionsForm != null && this.f_optionsForm.Visible )
							{
								this.f_optionsForm.Close();
							}
						}
					}

					// Left out on an exception: handleFormError clears f_processing but keeps the
					// timer stopped.
					this.f_processing = false;
					this.timer1.Start();
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"timer1_Tick" );
			}
		}

		/// <summary>
		/// Stops polling when the window starts to close, so no tick re-reads the survey during the
		/// exit prompt. If stopping fails, the application is made to exit.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.timer1.Stop();	
			}
			catch
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Same checks and load sequence as loadItems, with its own exception handling.
		/// </summary>
		private void menuLoadSettings_Click(object sender, System.EventArgs e)
		{
			try
			{
                questionList ql = @global.survFile.qList;

				fileUtil fu = new fileUtil();

				if(	this.txtIn.Text.Trim() == "" ||
					this.txtIn.Text.Trim() == null ||
					fu.isValidFileName( this.txtIn.Text.Trim() ) == false )
				{
					this.msgBox(	"You must first browse for a survey.",
									@global.MSGBOX_EXCL );
				}
				else if( ql.list.Count == 0 )
				{
					this.msgBox(	"You must first browse for a survey that has at least one question.",
									@global.MSGBOX_EXCL );
				}
				else
				{
					string loadFileStr = this.getOpenFilePath(	this.txtIn.Text,
																@global.appSett.programName + " settings files | *" + @global.appSett.settings_file_extension );
					string busMsg = null;
					if( loadFileStr	!= null &&
						loadFileStr != string.Empty )
					{
						StringCollection sc = new StringCollection();
						fileUtil loadFile = new fileUtil( loadFileStr );
						sc = loadFile.getFileLines( loadFileStr );

						MessageBoxIcon icon = MessageBoxIcon.Information;

						if( @global.survFile.loadSettings( sc, ref busMsg, ref icon ) )
						{
							this.redrawList();
							this.msgBox( busMsg, icon );
						}
						else
						{
							this.msgBox( busMsg, @global.MSGBOX_EXCL );
						}
					}
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdLoad_Click" );
			}
		}

		/// <summary>
		/// Same save sequence as saveItems, with its own exception handling.
		/// </summary>
		private void menuSaveSettings_Click(object sender, System.EventArgs e)
		{
			try
			{
                questionList ql = @global.survFile.qList;

				if( ql.isAnySlidersSet() )
				{
					string saveFileStr = this.getSaveAsFilePath(   	@global.appSett.programName + " settings files | *" + @global.appSett.settings_file_extension );

					if( saveFileStr != null &&
						saveFileStr != string.Empty )
					{
						StringCollection sc = new StringCollection();
						sc = @global.survFile.getSaveFileLines();

						fileUtil fu = new fileUtil( saveFileStr );
						fu.writeLines( sc );

						this.msgBox( "Your settings have been saved.",
									@global.MSGBOX_INFO );
					}
				}
				else
				{
					this.msgBox(	"There are no items to save.",
									@global.MSGBOX_EXCL );
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdSave_Click" );
			}
		}

		/// <summary>
		/// Opens a new options dialog modally.
		/// </summary>
		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.f_optionsForm = new frmOptions();
				this.f_optionsForm.ShowDialog();
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdOptions_Click" );
			}

		}

		/// <summary>
		/// Opens the dialog in cloning mode to copy the selected sliders onto other questions. It
		/// needs a selection, at least one question still without a slider, and, for several
		/// selected items, settings that match under checkSelItemsIdent. The list is rebuilt after
		/// the modal dialog closes.
		/// </summary>
		private void cloneItems()
		{
			if( this.lstList.Enabled )
			{
				if( this.lstList.Items.Count > 0 )
				{
					if( this.lstList.Items.Count == 1 )
					{
						this.lstList.SelectedIndex = 0;
					}

					if( this.lstList.SelectedIndex >= 0 )
					{
                        if (@global.survFile.qList.isAnyNotSet())
                        {
                            string busMsg = "You cannot select multiple items for cloning if the items have different slider settings.\n";

                            if (this.checkSelItemsIdent(ref busMsg))
                            {
                                if (this.f_prevForm != null && this.f_prevForm.Visible)
                                {
                                    this.f_prevForm.Close();
                                }

                                if (@global.helpForm != null &&
                                    @global.helpForm.Visible)
                                {
                                    @global.helpForm.Close();
                                }

                                setSelectedQnames();

                                @global.action.setIsCloning();
                                @global.fromMainForm = true;

                                this.f_addModForm = new frmAddModify(true);
                                this.f_addModForm.Left = this.Left;
                                this.f_addModForm.Top = this.Top + (this.Height - this.f_addModForm.Height);

                                this.f_addModForm.ShowDialog();

                                this.redrawList();
                            }
                            else
                            {
                                this.msgBox(busMsg, @global.MSGBOX_EXCL);
                            }
                        }
                        else
                        {
                            this.msgBox("" + @global.appSett.programName + " cannot be applied to any more questions.",
                                @global.MSGBOX_EXCL);
                        }
					}
					else
					{
						this.msgBox(    "Please select an item to clone.",
										@global.MSGBOX_EXCL );
					}
				}
				else
				{
					this.msgBox(    "There are no items to clone.",
									@global.MSGBOX_EXCL );
				}
			}
		}

		/// <summary>
		/// Shows the preview window for the current selection, or brings it forward if it is
		/// already open. The window's contents come from lstList_SelectedIndexChanged, not from
		/// this method. f_prevForm is read without a null check, so it relies on the instance
		/// created in frmMain_Load.
		/// </summary>
		private void previewItems()
		{
			if( this.lstList.Items.Count > 0 )
			{
				if( this.lstList.Items.Count == 1 )
				{
					this.lstList.SelectedIndex = 0;
				}

				if( this.lstList.SelectedIndex >= 0 )
				{
					@global.fromMainForm = true;

					if( !this.f_prevForm.Visible )
					{
						this.f_prevForm = new frmPreview( null );

						// The first preview gets a 456 by 400 window just below the main form: for
						// Top 0 and Height 290 it opens at Top 290, with the same Left. Later
						// opens keep the size and place stored in @global.prevRec.
						if( !@global.prevRec.isSet )
						{
							@global.prevRec.width = 456;
							@global.prevRec.height = 400;
							@global.prevRec.left = this.Left;
							@global.prevRec.top = this.Top + this.Height;
							@global.prevRec.isSet = true;
						}

						this.f_prevForm.Show();
					}
					else
					{
						this.f_prevForm.BringToFront();
					}

					string findStr = this.lstList.SelectedItem.ToString();
				}
				else
				{
					this.msgBox(    "Please select an item to preview.",
									@global.MSGBOX_EXCL );
				}
			}
			else
			{
				this.msgBox(    "There are no items to preview.",
                    @global.MSGBOX_EXCL);
			}
		}

		/// <summary>
		/// Toolbar route into the same commands as the shortcuts, after the same two guards. The
		/// case numbers are positions in toolBar1.Buttons; position 5 is the separator and has no
		/// case. Options closes the help window first.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
                questionList ql = @global.survFile.qList;

				fileUtil fu = new fileUtil();

				if(	this.txtIn.Text.Trim() == "" ||
					this.txtIn.Text.Trim() == null ||
					fu.isValidFileName( this.txtIn.Text.Trim() ) == false )
				{
					this.msgBox(	"You must first browse for a survey.",
									@global.MSGBOX_EXCL );
				}
				else if( ql.list.Count == 0 )
				{
					this.msgBox(	"You must first browse for a survey that has at least one question.",
									@global.MSGBOX_EXCL );
				}
				else
				{
					switch( this.toolBar1.Buttons.IndexOf( e.Button ) )
					{
						case ( 0 ) :
						{
							this.addItems();
							break;
						}
						case ( 1 ) :
						{
							this.cloneItems();
							break;
						}
						case ( 2 ) :
						{
							this.deleteItems();
							break;
						}
						case ( 3 ) :
						{
							this.editItems();
							break;
						}
						case ( 4 ) :
						{
							this.previewItems();
							break;
						}
						case ( 6 ) :
						{
							this.loadItems();
							break;
						}
						case ( 7 ) :
						{
							this.saveItems();
							break;
						}
						case ( 8 ) :
						{
							if( @global.helpForm != null &&
								@global.helpForm.Visible )
							{
								@global.helpForm.Close();
							}

							this.f_optionsForm = new frmOptions();
							this.f_optionsForm.ShowDialog();
							break;
						}
					}
				}
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"toolBar1_ButtonClick" );
			}
		}

		/// <summary>
		/// Opens the help window, or brings it forward if it is already showing, then points it at
		/// sbar_help.html under the program's slider subfolder next to the executable.
		/// </summary>
		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( @global.helpForm == null ||
					!@global.helpForm.Visible )
				{
					@global.helpForm = new frmHelp();
					@global.helpForm.Show();
				}
				else if( @global.helpForm != null )
				{
					@global.helpForm.BringToFront();
				}

				fileUtil fu = new fileUtil();

				string initHelpPage = fu.getDirOnly(    Application.ExecutablePath,
                                                        true,
                                                        true );

				@global.helpForm.gotoUrl(	initHelpPage + @global.appSett.sliderBarSubDir + "/sbar_help.html", 
											null );
			}
			catch( System.Exception f )
			{
				this.handleFormError(	f,
										"cmdHelp_Click" );
			}
		}


		//test
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.txtIn.Text = @"C:\vb\projects\SliderBar\testing\sliderbar1\dhtml4.htm";
            this.addItems();
		}

        /// <summary>
        /// Enter re-runs the read even when the text has not changed, for example to pick up a
        /// survey edited since the last read.
        /// </summary>
        private void txtIn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtIn_TextChanged(sender, e);
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.lstList.Items.Count > 0 && @global.isUnSavedChanges)
            {
                if (!this.confirmYesNo("The unsaved items in Slider question list will be lost.\nWould you like to continue?"))
                {
                    e.Cancel = true;
                    // frmMain_Closing has stopped the re-reading; the window stays, so it goes on.
                    this.timer1.Start();
                }
                else
                {
                    this.timer1.Stop();
                }
            }
            else
            {
                this.timer1.Stop();
            }

            // The extracted .zip folder is given up only when the window really closes, so a
            // cancelled close keeps the survey usable.
            if (!e.Cancel)
            {
                @global.survFile.checkDeleteSOLzipTemp();
            }
        }

        private void lstList_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Enter edits the selection and Delete removes it. Both go through the same routines as
        /// the toolbar, so their guards and confirmations apply here too.
        /// </summary>
        private void lstList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter ||
                    e.KeyCode == Keys.Return)
                {
                    this.editItems();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    this.deleteItems();
                }
            }
            catch (System.Exception f)
            {
                this.handleFormError(f,
                    "lstList_KeyDown");
            }
        }

	}
}
