/*
 * Tests the scan side. It covers checking scan settings, writing them as an XML job script,
 * switching the agent's console appender around a run, picking result files out of the progress
 * log, loading finished results into the main window, and walking a directory tree for files.
 * Workable builds one passing settings object in a fresh directory. Each refusal case changes a
 * single field of it, so the returned reason can be matched exactly.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WebHistorian;
using Xunit;

namespace Security.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// Workable settings in dir: an agent and its config that exist, a profiles folder with a
        /// character that XML must escape, two browsers and two operations.
        /// </summary>
        private static ScanWindow.MWHScanSettings Workable(string dir)
        {
            // The "&" in the folder name has to be escaped in the job script; reading the script
            // back must still return the raw path.
            string profiles = Path.Combine(dir, "profiles & more");
            Directory.CreateDirectory(profiles);
            // The agent and config are written empty because validation looks at whether they
            // exist, not at what they contain.
            File.WriteAllText(Path.Combine(dir, "agent.exe"), "");
            File.WriteAllText(Path.Combine(dir, "agent.config.xml"), "");
            return new ScanWindow.MWHScanSettings
            {
                agentPath = Path.Combine(dir, "agent.exe"),
                agentConfigPath = Path.Combine(dir, "agent.config.xml"),
                agentLogPath = Path.Combine(dir, "agent.log"),
                workingDirectory = dir,
                PathToHistoryFiles = profiles,
                browsers = new[] { "Firefox", "chrome frame" },
                operations = new[] { "urlhistory", "w32system" },
                getThumbnails = true,
            };
        }

        [Fact]
        public void WorkableSettingsPassAndBecomeTheJobScript()
        {
            string dir = ConversionTests.NewDir();
            ScanWindow.MWHScanSettings settings = Workable(dir);
            string err = "";
            // err is passed as the assertion message so a failure shows the reason given.
            Assert.True(ScanWindow.ValidateScanSettings(settings, ref err), err);
            // A profile folder with a dot in its name, as browsers name them, stays a folder.
            settings.PathToHistoryFiles = Path.Combine(dir, "x1y2.default");
            Directory.CreateDirectory(settings.PathToHistoryFiles);
            Assert.True(ScanWindow.ValidateScanSettings(settings, ref err), err);

            string script = Path.Combine(dir, "job.xml");
            using (ScanWindow scan = new ScanWindow())
            {
                // Copying the settings to the form selects the profiles-folder radio button and
                // shows the path.
                scan.scanSettings = settings;
                Ui.Call(scan, "ApplySettingsToForm");
                Assert.True(Ui.Get<RadioButton>(scan, "ProfilesFolderRadio").Checked);
                Assert.Equal(settings.PathToHistoryFiles, Ui.Text(scan, "ProfilesFolder"));

                // The agent's colored console appender is swapped for the plain one during a run.
                File.WriteAllText(settings.agentConfigPath, "<ColoredConsoleAppender />");
                Ui.Call(scan, "DisableColoredConsoleOutput");
                Assert.Equal("<ConsoleAppender />", File.ReadAllText(settings.agentConfigPath));
                Ui.Call(scan, "EnableColoredConsoleOutput");
                Assert.Equal("<ColoredConsoleAppender />", File.ReadAllText(settings.agentConfigPath));
                // The script path is set before CreateJobScript, which writes to that name.
                Ui.Set(scan, "scriptName", script);
                scan.CreateJobScript();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(script);
            XmlNode[] commands = doc.SelectNodes("/script/commands/command").Cast<XmlNode>().ToArray();
            Func<XmlNode, string> parameters = command => string.Join(",", command.SelectNodes("config/parameters/param").Cast<XmlNode>()
                .Select(p => p.Attributes["name"].Value + "=" + p.InnerText));
            // One command is written per operation, in the given order.
            Assert.Equal(new[] { "urlhistory", "w32system" }, commands.Select(c => c.SelectSingleNode("module").Attributes["name"].Value));
            // Both commands start with Prevent Hibernation=false and the path. The urlhistory
            // command then gets one TargetBrowser per browser and GetThumbnails, while w32system
            // gets Filter Behavior=CompleteItem instead.
            Assert.Equal("Prevent Hibernation=false,PathToHistoryFiles=" + settings.PathToHistoryFiles
                + ",TargetBrowser=Firefox,TargetBrowser=chrome frame,GetThumbnails=True", parameters(commands[0]));
            Assert.Equal("Prevent Hibernation=false,PathToHistoryFiles=" + settings.PathToHistoryFiles
                + ",Filter Behavior=CompleteItem", parameters(commands[1]));
        }

        [Fact]
        public void UnworkableSettingsAreRefusedWithTheReason()
        {
            string dir = ConversionTests.NewDir();
            Func<Action<ScanWindow.MWHScanSettings>, string> refusal = change =>
            {
                ScanWindow.MWHScanSettings settings = Workable(dir);
                change(settings);
                string err = "";
                Assert.False(ScanWindow.ValidateScanSettings(settings, ref err));
                return err;
            };

            string none = "";
            // A null settings object is refused with its own message rather than an exception.
            Assert.False(ScanWindow.ValidateScanSettings(null, ref none));
            Assert.Equal("Current settings object is not instantiated.", none);
            // An empty log path is reported with the same message as a null one.
            Assert.Equal("One of agent path, config path, or log path was null.", refusal(s => s.agentLogPath = ""));
            Assert.Equal("One of agent path or config path does not exist.", refusal(s => s.agentConfigPath = Path.Combine(dir, "gone.xml")));
            // A missing path that looks like a file name is reported as a missing history file.
            Assert.StartsWith("The specified history file", refusal(s => s.PathToHistoryFiles = Path.Combine(dir, "places.sqlite")));
            // A missing path without an extension is reported as a missing profile folder.
            Assert.StartsWith("The specified profile folder", refusal(s => s.PathToHistoryFiles = Path.Combine(dir, "gone")));
            Assert.Equal("Working directory does not exist.", refusal(s => s.workingDirectory = Path.Combine(dir, "gone")));
            Assert.Equal("No browsers were selected.", refusal(s => s.browsers = new string[0]));
            Assert.Equal("No operations were selected.", refusal(s => s.operations = new string[0]));
            // Browser and operation names are checked against fixed lists: "Opera" is unknown, and
            // "UrlHistory" fails because only "urlhistory" is accepted.
            Assert.Equal("Invalid browser specified:  'Opera'", refusal(s => s.browsers = new[] { "Opera" }));
            Assert.Equal("Invalid operation specified:  'UrlHistory'", refusal(s => s.operations = new[] { "UrlHistory" }));
        }

        [Fact]
        public void ScanLogLinesAddEachWrittenResultOnce()
        {
            string dir = ConversionTests.NewDir();
            string written = Path.Combine(dir, "urlhistory-1.xml");
            File.WriteAllText(written, "<itemlist />");
            ArrayList results = new ArrayList();
            using (MainWindow window = Ui.NewMainWindow())
            using (ScanWindow scan = new ScanWindow())
            {
                Ui.Set(window, "scanWindow", scan);
                Ui.Set(window, "scanResultFiles", results);
                // Only "Saving command results to" lines are candidates, and later.xml is never
                // created, so only the existing written file should be picked up.
                foreach (string line in new[] { "Running urlhistory", "Saving command results to \"" + written + "\".", "Saving command results to \"" + Path.Combine(dir, "later.xml") + "\"." })
                    scan.ProgressWindowLog.Text += line + "\r\n";

                // The update runs twice over the same log; the file must be listed only once.
                window.UpdateGridviewFromLiveScan(null, EventArgs.Empty);
                window.UpdateGridviewFromLiveScan(null, EventArgs.Empty);
            }
            Assert.Equal(new object[] { written }, results.ToArray());
        }

        [Fact]
        public void FinishedScanLoadsItsResultsAndShowsTheSystemAuditOnItsOwnTab()
        {
            string dir = ConversionTests.NewDir();
            string urls = Ui.WriteResult(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            string audit = Ui.WriteResult(dir, "SystemInfoItem", new[] { "MachineName", "OS" }, new[] { new[] { "box1", "Linux" } });
            using (MainWindow window = Ui.NewMainWindow())
            {
                // The two result files are handed over as if a scan had produced them;
                // ScanFinished then loads them.
                Ui.Set(window, "scanResultFiles", new ArrayList { urls, audit });
                Ui.Call(window, "ScanFinished");

                Assert.Equal(3, Ui.Grid(window, "WebHistory").GetRowCount());
                TabControl tabs = Ui.Get<TabControl>(window, "HistoryTabControl");
                // The system audit gets its own tab at index 4 and is shown as name/value pairs.
                // No .whdb database is made for it.
                Assert.Equal("System", tabs.TabPages[4].Text);
                ListView facts = Ui.Get<ListView>(window, "SystemInfoListview");
                Assert.Equal(new[] { "MachineName=box1", "OS=Linux" }, facts.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
                Assert.Empty(Directory.GetFiles(dir, "SystemInfoItem*.whdb"));

                // A scan that finds only the system audit empties the grids and their counts.
                Ui.Set(window, "scanResultFiles", new ArrayList { audit });
                Ui.Call(window, "ScanFinished");
                Assert.Equal("Websites:  0 | Cookies:  0 | Downloads:  0 | Forms:  0 | Thumbnails:  0", Ui.Text(window, "toolStripStatusLabel1"));
                Assert.Equal("System", tabs.TabPages[4].Text);

                // A scan without a system audit takes the System tab out.
                Ui.Set(window, "scanResultFiles", new ArrayList { urls });
                Ui.Call(window, "ScanFinished");
                Assert.Equal(3, Ui.Grid(window, "WebHistory").GetRowCount());
                Assert.DoesNotContain("System", tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            }
        }

        [Fact]
        public void ExtractScanCollectsEveryFileUnderTheRootButNotThroughLinks()
        {
            string root = ConversionTests.NewDir();
            Directory.CreateDirectory(Path.Combine(root, "a", "b"));
            string[] files = { Path.Combine(root, "a", "places.sqlite"), Path.Combine(root, "a", "b", "History"), Path.Combine(root, "notes.txt") };
            foreach (string file in files)
                File.WriteAllText(file, "");
            // Creates a symbolic link to folder "a" with ln. If the walk followed it, the two
            // files under "a" would be found twice.
            Process.Start("ln", "-s \"" + Path.Combine(root, "a") + "\" \"" + Path.Combine(root, "link") + "\"").WaitForExit();

            ArrayList found = null;
            // A file-scan progress window rooted at root; its results arrive through WorkComplete.
            using (ProgressWindow scan = new ProgressWindow(1000, 1, new ArrayList { root }, ProgressWindow.RUN_FILE_SCAN))
            {
                scan.WorkComplete = results => found = results;
                // ShowDialog returns OK once the scan is done. The found list must then hold
                // exactly the three real files, each once.
                Assert.Equal(DialogResult.OK, scan.ShowDialog());
            }
            Assert.Equal(files.OrderBy(f => f), found.Cast<string>().OrderBy(f => f));
        }
    }
}
