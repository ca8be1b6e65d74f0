using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace WebHistorian {	
	/// <summary>
	/// Progress dialog that runs a database import or a file scan in the background
	/// </summary>
	public class ProgressWindow : System.Windows.Forms.Form {
		/// <summary>
		/// COUNT_FILES is only the ReportProgress percentage argument and is unrelated to
		/// RUN_DB_IMPORT despite sharing the value 1.
		/// </summary>
		private const int COUNT_FILES = 1;
		public const int RUN_DB_IMPORT = 1;
		public const int RUN_FILE_SCAN = 2;

		public delegate void WorkCompleteDelegate(ArrayList results);

		private System.Windows.Forms.ProgressBar pbar;
		private System.Windows.Forms.Label ProgressBarLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.ComponentModel.BackgroundWorker workerThread = new BackgroundWorker();
		private ArrayList args;
		public WorkCompleteDelegate WorkComplete;					//delegate for dedicated thread to call when complete with filescan

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code - originally in Designer file, but moved here for compactness
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.ProgressBarLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbar
            // 
            this.pbar.Location = new System.Drawing.Point(89, 39);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(308, 28);
            this.pbar.TabIndex = 0;
            this.pbar.UseWaitCursor = true;
            // 
            // ProgressBarLabel
            // 
            this.ProgressBarLabel.AutoSize = true;
            this.ProgressBarLabel.Location = new System.Drawing.Point(220, 79);
            this.ProgressBarLabel.Name = "ProgressBarLabel";
            this.ProgressBarLabel.Size = new System.Drawing.Size(70, 13);
            this.ProgressBarLabel.TabIndex = 1;
            this.ProgressBarLabel.Text = "Please wait...";
            this.ProgressBarLabel.UseWaitCursor = true;
            // 
            // ProgressWindow
            // 
            this.ClientSize = new System.Drawing.Size(470, 123);
            this.ControlBox = false;
            this.Controls.Add(this.ProgressBarLabel);
            this.Controls.Add(this.pbar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Converting";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		//--------------------------------------------------------------------------
		public ProgressWindow(Int32 numSteps, Int32 stepSize, ArrayList a, int type){//Constructor - set up progress bar and start the requested background task
			InitializeComponent();						//call designer code to initialize window
			pbar.Visible = true;

			pbar.Minimum = 1;					//show progress
			// For a percentage bar, numSteps 100 and stepSize 1 give Maximum 100.
			pbar.Maximum = numSteps * stepSize;
			pbar.Step = stepSize;
			pbar.Value = 1;						//show progress

			// Import expects [0] database name and [1] XML file; scan expects [0] root path.
			args = a;

			//----------------------------worker thread code
			workerThread.WorkerReportsProgress = true;	//set worker thread to support progress reports
			workerThread.WorkerSupportsCancellation = true;	//set worker thread to support cancellations

			//set up event handlers for worker thread events
			if (type == RUN_DB_IMPORT){
			 	workerThread.DoWork += new DoWorkEventHandler(DbImportWorkerThread_DoWork);
				workerThread.ProgressChanged += new ProgressChangedEventHandler(DbImportWorkerThread_ProgressChanged);
				workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DbImportWorkerThread_RunWorkerCompleted);
			} else if (type == RUN_FILE_SCAN){
				workerThread.DoWork += new DoWorkEventHandler(FileScanWorkerThread_DoWork);
				workerThread.ProgressChanged += new ProgressChangedEventHandler(FileScanWorkerThread_ProgressChanged);
				workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FileScanWorkerThread_RunWorkerCompleted);
			}
			workerThread.RunWorkerAsync(args);						//start backgroup thread
			//----------------------------end worker thread code
		}

		//DB Import Thread EVENTS ---------------------------------------------------

		private void CancelButton_Clicked(object sender, EventArgs e){						//called when user chooses to Cancel the bgw
			if (workerThread.WorkerSupportsCancellation)
				workerThread.CancelAsync();
		}

		//	this is the thread that is executed. It imports the XML file into the database
		private void DbImportWorkerThread_DoWork(object sender, DoWorkEventArgs e) {
			ArrayList inArgs = (ArrayList)e.Argument;

			String dbName  = (string)inArgs[0];
			String xmlFile = (string)inArgs[1];


			SqliteXmlImporter imp = new SqliteXmlImporter(dbName);

			Boolean result = false;
			try {
				result = imp.ImportXMLData(workerThread, xmlFile);
			} catch (Exception exp){
				// The exception is handled here, so RunWorkerCompleted sees no Error and result
				// stays false, which ends as DialogResult.Cancel.
				MessageBox.Show("Failed to import XML file '" + xmlFile + "':  " + exp.Message);
			}

			// Always a bool, so the completed handler's null check passes whenever the import was
			// neither cancelled nor failed.
			e.Result = result;
		}

		private void DbImportWorkerThread_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// UserState is cast to string, so every progress report for the import must carry a
			// string; the percentage must stay within 1 to Maximum or setting Value throws.
			ProgressBarLabel.Text = (String)(e.UserState);		//update progress via the labels and progress bat (given the caller always specified userstate when calling ReportProgress)
			pbar.Value = e.ProgressPercentage;			//update progress based upon % calculated by the caller when calling ReportProgress
			pbar.Refresh();
			ProgressBarLabel.Text = ProgressBarLabel.Text + e.ProgressPercentage.ToString() + "%";	//put percent on label too
			ProgressBarLabel.Refresh();
		}

		private void DbImportWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {			//thread ended
			if (e.Cancelled == true) {			//if user chose to abort early - end immediately
				Close();										//close progress window
			} else if ( e.Error != null){
				MessageBox.Show(e.Error.Message);
			} else {										//otherwise, everything went OK and we're done
				if (e.Result != null) {						//this thread returned a value
					pbar.Value = pbar.Maximum;					//final trip on pbar so shows 100%
					pbar.Refresh();
					if ((bool)e.Result == true){
						DialogResult = DialogResult.OK;
					} else {
						DialogResult = DialogResult.Cancel;
					}
				}
			}
			Close();										//close the window
		}

		//------------------------------------------------------------------------------------
		//	FILE SCANNING
		//	*****************************
		//	this is the thread that is executed for file scanning tasks.
		//------------------------------------------------------------------------------------

		private void FileScanWorkerThread_DoWork(object sender, DoWorkEventArgs e){		//build a list of all files under the given path
			int totalFileCount = 0;
			ArrayList allfiles = new ArrayList();
			
			ArrayList inArgs = (ArrayList)e.Argument;
			String path  = (string)inArgs[0];

			GetAllFilesRecursive(path, allfiles, ref totalFileCount);

			e.Result = allfiles;										//return arraylist
		}
		
		private void FileScanWorkerThread_ProgressChanged(object sender, ProgressChangedEventArgs e){			//keep track of progress
			Int32 numFiles = (Int32)e.UserState;					//new total count of files
			// Maximum follows the running file count, so the bar moves one Step per folder
			// visited, capped at the count found so far, and does not show a true fraction; a
			// lower Maximum also pulls Value down to it.
			pbar.Maximum = numFiles;								//set total size of pbar

			pbar.PerformStep();										//this increments pbar.Value by pbar.Step, so no need to update directly
			ProgressBarLabel.Text = "Searched "+numFiles.ToString()+" files...";		//and update file count on the label
		}

		private void FileScanWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {	//file scan finished
			// WorkComplete is called without a null check, so the caller must assign it before the
			// scan finishes.
			if (e.Error == null && e.Result != null){				//no exception, did finish and provide result
				WorkComplete((ArrayList)e.Result);					//notify caller of completion
			}
			// OK is returned even after an error; only the WorkComplete call tells the caller that
			// results exist.
			DialogResult = DialogResult.OK;						//so return a valid DialogResult
			Close();
		}

		//*******************************************************************
		//
		private void GetAllFilesRecursive(string rootpath, ArrayList allfiles, ref int totalFileCount){
			//recursive function to get all files from folders in specified root path
			//also checks for and avoids infinite recursive loop created when there are symbolic folders 
			//pointing to higher folders

			string[] filelist = null;

			// An unreadable folder adds no files but is still reported, and its subfolders are
			// still tried.
			try {																		//CS requires this try block
				filelist = Directory.GetFiles(rootpath);								//get all files
			} catch (Exception){}

			if (filelist != null)
				totalFileCount += filelist.Length;										//track total files processed so far

			// Reported once per folder, readable or not; COUNT_FILES fills the percentage slot,
			// which the scan handler ignores.
			workerThread.ReportProgress(COUNT_FILES, totalFileCount);					//report new total

			if (filelist != null)
				foreach (String filename in filelist){									//for each file in path
					FileInfo fi = new FileInfo(filename);								//open a File Info object for it
					allfiles.Add(fi.FullName);											//and add in this path so we can find it later...
				}

			// Folders are gathered before recursing, so if an attribute read throws partway, the
			// folders already accepted are still walked.
			ArrayList subdirs = new ArrayList();										//new empty list to store subdirs avoiding symlinks

			string[] dirlist = null;
			try {
				// TopDirectoryOnly because the recursion below visits each level itself; a
				// recursive search here would list the same subtrees again.
				dirlist = Directory.GetDirectories(rootpath, "*",						//get a list of all the folders in root path
					                               SearchOption.TopDirectoryOnly);	//ONLY to prevent multiple traversals of same subtree!

				foreach (String pathname in dirlist){									//for each folder in path
					FileInfo fi = new FileInfo(pathname);								//open a File Info object for it
					// Reparse points include symbolic links and junctions; skipping them keeps the
					// walk from looping back into a parent folder.
					if ((fi.Attributes & FileAttributes.ReparsePoint)					//if path this is not a reparse point (ie, symlink)
						!=  FileAttributes.ReparsePoint){

						subdirs.Add(pathname);												//add to list of subdirs to iterate over later
					}
				}
			} catch (Exception){
			}

			//NOW recursively invoke this function for each subtree
			foreach (String path in subdirs)												//for each folder in path
				GetAllFilesRecursive(path, allfiles, ref totalFileCount);					//get all files in that subtree
		}
	}
}
