/*
 * Shows a page of HTML in an embedded WebBrowser and lets the user switch between the slider
 * version and the original version of a question. In stand-alone or style mode, the combo box is
 * filled from global.prevFile.qList and each selection loads that question's HTML; otherwise the
 * HTML of global.prevFile is written once on load. The shared flag global.showOriginalOnPreview
 * chooses which version getHTML returns, and global.prevRec carries the window bounds from one
 * preview form to the next. The first HTML found by loadComboItem is held in firstLoadHtml and
 * only shown at the first Paint. Every handler sends its exceptions to handleFormError.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;



using SliderBarCore;

namespace SliderBarCore
{
	public class frmPreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Button cmdRefresh;
		private System.Windows.Forms.Button cmdOriginal;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.ComboBox cmbQnames;
		private frmAddModify m_wizardForm;
		/// <summary>
		/// Set only while updQuestionList refills the combo, so that SelectedIndexChanged raised by
		/// the refill loads nothing; updQuestionList loads the selection itself.
		/// </summary>
		private bool f_updatingList = false;		
		private browserCapture capture;
		/// <summary>
		/// While true, loadComboItem holds its HTML in firstLoadHtml instead of showing it;
		/// writeHtml or the first Paint sets it false.
		/// </summary>
		private bool isFirstLoad = true;
		private string firstLoadHtml;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The wizard form is kept so that Activated can run the handler it left pending.
		/// </summary>
		public frmPreview(frmAddModify wizardForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_wizardForm = wizardForm;
		}

		/// <summary> 
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreview));
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdRefresh = new System.Windows.Forms.Button();
			this.cmdOriginal = new System.Windows.Forms.Button();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.cmbQnames = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdClose.Location = new System.Drawing.Point(309, 320);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(64, 1);
			this.cmdClose.TabIndex = 16;
			this.cmdClose.Text = "Close";
			this.cmdClose.Visible = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdRefresh.Location = new System.Drawing.Point(169, 320);
			this.cmdRefresh.Name = "cmdRefresh";
			this.cmdRefresh.Size = new System.Drawing.Size(64, 1);
			this.cmdRefresh.TabIndex = 16;
			this.cmdRefresh.Text = "Reset";
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			// 
			// cmdOriginal
			// 
			this.cmdOriginal.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdOriginal.Location = new System.Drawing.Point(16, 320);
			this.cmdOriginal.Name = "cmdOriginal";
			this.cmdOriginal.Size = new System.Drawing.Size(64, 1);
			this.cmdOriginal.TabIndex = 17;
			this.cmdOriginal.Text = "Original";
			this.cmdOriginal.Click += new System.EventHandler(this.cmdOriginal_Click);
			// 
			// cmdHelp
			// 
			this.cmdHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdHelp.Location = new System.Drawing.Point(239, 320);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(64, 1);
			this.cmdHelp.TabIndex = 19;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.webBrowser1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmdClose, 4, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmbQnames, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmdHelp, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmdOriginal, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmdRefresh, 2, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(472, 317);
			this.tableLayoutPanel1.TabIndex = 21;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.webBrowser1, 6);
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(472, 317);
			this.webBrowser1.TabIndex = 25;
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			// 
			// cmbQnames
			// 
			this.cmbQnames.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmbQnames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbQnames.Location = new System.Drawing.Point(99, 320);
			this.cmbQnames.Name = "cmbQnames";
			this.cmbQnames.Size = new System.Drawing.Size(64, 21);
			this.cmbQnames.TabIndex = 26;
			this.cmbQnames.SelectedIndexChanged += new System.EventHandler(this.cmbQnames_SelectedIndexChanged);
			// 
			// frmPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(472, 317);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(456, 130);
			this.Name = "frmPreview";
			this.ShowInTaskbar = false;
			this.Text = "Slider Control Preview";
			this.MinimumSizeChanged += new System.EventHandler(this.frmPreview_MinimumSizeChanged);
			this.Load += new System.EventHandler(this.preview_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmPreview_Paint);
			this.Activated += new System.EventHandler(this.frmPreview_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.preview_Closing);
			this.Resize += new System.EventHandler(this.frmPreview_Resize);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Local Functions

		internal void clearList()
		{
			cmbQnames.Items.Clear();
		}

		private void preview_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The form stays hidden while the buttons are rearranged and the saved bounds are
				// applied, and is shown again once setRect has run.
				this.Visible = false;
				capture = new browserCapture(this.Handle,webBrowser1);

				if (!global.isStandAloneMode)
				{			
					ShowIcon = false;
					cmbQnames.Visible = false;
					cmdClose.Enabled = false;
					cmdOriginal.Visible = false;
					
					// Outside stand-alone mode the Original button is taken out, and Reset, Help
					// and Close are placed in columns 2, 3 and 4 of the button row.
					tableLayoutPanel1.Controls.Remove(cmdOriginal);
					tableLayoutPanel1.Controls.Add(cmdRefresh, 2, 1);
					tableLayoutPanel1.Controls.Add(cmdHelp, 3, 1);
					tableLayoutPanel1.Controls.Add(cmdClose, 4, 1);
				}

				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.PerformAutoScale();

				webBrowser1.Left = 0;
				webBrowser1.Top = 0;
				
				AcceptButton = cmdClose;
				setRect();
				this.Visible = true;

				if (global.isStandAloneMode || global.isStyleMode())
				{				
					updQuestionList();			
				}
				else
				{
					// In this mode there is no question list, so the whole preview file's HTML is
					// written straight into the browser and this also clears isFirstLoad.
					string x = global.prevFile.getHTML(global.showOriginalOnPreview);
					writeHtml(x);
				}
				setOriginalButton();
			}
			catch(Exception err) {handleFormError(err,"preview_Load");}		
		}


		internal void setShowSlider()
		{
			
			global.showOriginalOnPreview = false;
			cmdOriginal.Text="Original";
		}


		/// <summary>
		/// Only flips the shared flag and the button caption; the caller must reload the HTML, as
		/// cmdOriginal_Click does.
		/// </summary>
		internal void toggleOriginal()
		{			
			global.showOriginalOnPreview = !global.showOriginalOnPreview;
			if (global.showOriginalOnPreview)
				cmdOriginal.Text="Slider";
			else
				cmdOriginal.Text="Original";			
		}

		internal void setOriginalButton()
		{
			if (global.showOriginalOnPreview)
				cmdOriginal.Text="Slider";
			else
				cmdOriginal.Text="Original";
		}


		/// <summary>
		/// The button is enabled only when the active question has its slider set.
		/// </summary>
		internal void setEnableOriginalButton()
		{
			if (global.prevFile.activeQuestion.slider.isSet)
				cmdOriginal.Enabled=true;
			else
				cmdOriginal.Enabled=false;
		}


		/// <summary>
		/// A negative index, meaning no selection, does nothing, and null or empty HTML leaves the
		/// view as it was. On the first call the HTML is kept and written only to the temp file;
		/// the browser gets it at the first Paint.
		/// </summary>
		internal void loadComboItem(int itemIndex ) 
		{
			if (itemIndex >= 0)
			{
				global.prevFile.setActiveQuestion(cmbQnames.Items[itemIndex].ToString());
		
				setEnableOriginalButton();
				string strHtml = global.prevFile.getHTML(global.showOriginalOnPreview);
				if (strHtml != null && strHtml != string.Empty)
				{
					if (isFirstLoad)
					{
						firstLoadHtml = strHtml;
						// Under Mono the form itself is never painted, so the file is written now.
						writePreviewFile(strHtml);
					}
					else
					{
						writeHtml(strHtml);
					}
				}
			}
		}


		/// <summary>
		/// The emptiness test is made on qLines, while the names come from qList.list. If prevFile
		/// or qLines is null, nothing changes at all.
		/// </summary>
		internal void updQuestionList()
		{
			f_updatingList = true;
				if (global.prevFile != null && global.prevFile.qLines != null)
				{
					if (global.prevFile.qLines.Count > 0)
					{
						string prevQuestionName = cmbQnames.Text;

						cmbQnames.Items.Clear();
						for (int i=0 ; i < global.prevFile.qList.list.Count ; i++)
						{							
							snapVariable targ =(snapVariable)global.prevFile.qList.list[i];
							cmbQnames.Items.Add(targ.name);												
						}
	
						// The previous name is selected again if it is still in the list,
						// otherwise the first item. For example, with a list of three names where
						// the old name is gone, index 0 is loaded.
						if (prevQuestionName != null && prevQuestionName != string.Empty)
						{
							global.setComboItem(cmbQnames,prevQuestionName);
							if (cmbQnames.SelectedIndex < 0)
								cmbQnames.SelectedIndex=0;
							loadComboItem(cmbQnames.SelectedIndex);
						}
						else if (cmbQnames.Items.Count>0)
						{
							cmbQnames.SelectedIndex=0;
							loadComboItem(0);
						}
					}	
					else
					{
						cmbQnames.Items.Clear();
						// With no questions the browser is given an empty page.
						writeHtml(@"<HTML><BODY></BODY></HTML>");																					
					}
				}
			f_updatingList = false;
		}


		private string getQuestionHtml(snapVariable qu)
		{
			
			global.prevFile.setQuSpecificLines();			
			string strFileContents = global.prevFile.getQuestionHtml(global.survFile);
			return(strFileContents);
		}

		/// <summary>
		/// Builds a message of the form procName followed by the exception text. If writing the log
		/// throws, a note is added, along with the log error's text in debug mode. The log path is
		/// added only in debug mode when the log was written.
		/// </summary>
		private void handleFormError(Exception e,string procName)
		{
			bool logWritten = true;
			string message = procName + ": " + e.Message;
			try
			{
				if (global.appSett.debug_mode)
				{
					global.errHandler.logError(e);
				}
			}
			catch (Exception writeToLogerr)
			{
				message += "\nCould not update error log file";
				if (global.appSett.debug_mode)
				{
					message +=  ":\n" + writeToLogerr.Message;
				}
				message += "."; 
				logWritten = false;
			}				

			if (logWritten)
			{
				if (global.appSett.debug_mode)
				{
					message +=  "\n\nSee log file for details:\n" + global.appSett.error_log_filePath;
				}
			}
			global.msgBox(message,global.MSGBOX_WARNING);;
		}

		internal void setRect()
		{
			// Bounds are restored only after some preview form has saved them on closing.
			if (global.prevRec.isSet) 
			{
				Left = global.prevRec.left;
				Top = global.prevRec.top;
				Width = global.prevRec.width;
				Height = global.prevRec.height;								
			}		
		}

		/// <summary>
		/// Always returns true. Clearing isFirstLoad here stops the first Paint from overwriting
		/// newer content with firstLoadHtml.
		/// </summary>
		internal bool writeHtml(string htmlStr)
		{
			Cursor = Cursors.WaitCursor;
			if (isFirstLoad)
			{
				isFirstLoad = false;
			}

			webBrowser1.DocumentText = htmlStr;
			writePreviewFile(htmlStr);
			
			Cursor = Cursors.Default;
			return(true);
		}

		/// <summary>
		/// The page is also written to a file (the temp folder's sbar_preview.htm), for browsers
		/// other than this control.
		/// </summary>
		private void writePreviewFile(string htmlStr)
		{
			// The same temp file is overwritten each time, and any failure to write it is ignored.
			try { System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sbar_preview.htm"), htmlStr); } catch (Exception) { }
		}

		private void redirectWeb(string sUrl)
		{
			webBrowser1.Navigate(sUrl);
		}

		#endregion

		#region Event Functions
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				Close();
			}
			catch(Exception err) {handleFormError(err,"cmdClose_Click");}
		}

		private void frmPreview_Resize(object sender, System.EventArgs e)
		{
			try
			{
			}
			catch(Exception err) {handleFormError(err,"frmPreview_Resize");}		
		}

		private void preview_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// These bounds are read by setRect when the next preview form loads.
				global.prevRec.left = Left;
				global.prevRec.top = Top;
				global.prevRec.width = Width;
				global.prevRec.height = Height;
				global.prevRec.isSet = true;

				if (webBrowser1 != null && !webBrowser1.IsDisposed)
				{
					webBrowser1.Dispose();
				}
			}
			catch(Exception err) {handleFormError(err,"preview_Closing");}						
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				webBrowser1.Refresh();
			}
			catch(Exception err) {handleFormError(err,"cmdRefresh_Click");}
		}

		/// <summary>
		/// Nothing is done while updQuestionList refills the list. When global.fromMainForm is set,
		/// the active question is cleared before the selected one is loaded.
		/// </summary>
		private void cmbQnames_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				if (cmbQnames.Text != null && !f_updatingList)
				{

					if (global.fromMainForm)
					{
						global.prevFile.activeQuestion = null;
					}

					loadComboItem(cmbQnames.SelectedIndex);	
					cmbQnames.Focus();
				}						
			}
			catch (Exception err) {handleFormError(err,"cmbQnames_SelectedIndexChanged");}		
		}
		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// A new help form is made if there is none or the current one is hidden. Otherwise
				// the existing one is brought to the front, and then it is pointed at
				// sbar_help.html under the executable's folder and sliderBarSubDir.
				if (global.helpForm == null || !global.helpForm.Visible) 
				{
					global.helpForm = new frmHelp();
					global.helpForm.Show();
				} 
				else if (global.helpForm!=null) 
				{
					global.helpForm.BringToFront();
				}
				fileUtil fUtil = new fileUtil();			
				string sPath = fUtil.getDirOnly(Application.ExecutablePath,true,true);
				global.helpForm.gotoUrl(sPath + global.appSett.sliderBarSubDir + "/sbar_help.html","previewing_items");
			}
			catch (Exception err) {handleFormError(err,"cmdHelp_Click");}
		}


		/// <summary>
		/// The flag is flipped first, so that loadComboItem fetches the other version of the
		/// current question.
		/// </summary>
		private void cmdOriginal_Click(object sender, System.EventArgs e)
		{
			try 
			{		
				toggleOriginal();					
				loadComboItem(cmbQnames.SelectedIndex);								
			}
			catch (Exception err) {handleFormError(err,"cmdOriginal_Click");}
		}


		/// <summary>
		/// Only the first Paint writes the stored HTML; every later Paint does nothing.
		/// </summary>
		private void frmPreview_Paint(object sender, PaintEventArgs e)
		{
			if (isFirstLoad)
			{
				writeHtml(firstLoadHtml);
			}
			isFirstLoad = false;
		}

		/// <summary>
		/// A handler queued on the wizard form runs once, when this form is activated, and is then
		/// cleared along with its sender.
		/// </summary>
		private void frmPreview_Activated(object sender, System.EventArgs e)
		{
			if (m_wizardForm != null && m_wizardForm.pendingEventHandler != null)
			{	
				m_wizardForm.pendingEventHandler(m_wizardForm.pendingSenderOb,e);
				m_wizardForm.pendingEventHandler = null;
				m_wizardForm.pendingSenderOb = null;
			}
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			webBrowser1.DocumentTitleChanged += webBrowser1_DocumentTitleChanged;
		}

		private void webBrowser1_DocumentTitleChanged(object sender, EventArgs e)		
		{
		}

		private void frmPreview_MinimumSizeChanged(object sender, EventArgs e)
		{
			try
			{
				closeButton.Disable(this);
			}
			catch
			{
			}
		}
	#endregion
	}
}
