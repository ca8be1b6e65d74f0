// Stand-in for the outside scanning agent (host program) that the scan window runs as
//   MIRAgent_WH.exe -allowmultiple -o "<dir>" -script "<job.xml>" -encoding none
// It reads the job script, runs each command's module and writes one result XML per command
// into the -o folder: urlhistory, cookiehistory, formhistory and filedownloadhistory read
// Firefox's SQLite stores (from copies, so a store in use does not fail), and w32system
// reports facts about this machine. After each file it prints
//   Saving command results to "<path>".
// Every line it prints is also appended to MIRAgent.log beside the exe.

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace AgentStandIn
{
    internal static class Program
    {
        private static readonly string OwnFolder = FindOwnFolder();
        private static readonly string LogPath = Path.Combine(OwnFolder, "MIRAgent.log");
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // UTC ISO-8601 text ending in Z, the form the program's filter SQL reads.
        private const string UtcDateFormat = "yyyy-MM-dd'T'HH:mm:ss'Z'";

        private static readonly string[] UrlColumns = { "URL", "PageTitle", "VisitCount", "LastVisitDate", "VisitType", "VisitFrom", "Username", "BrowserName", "BrowserVersion", "Profile", "Hidden", "Typed", "Thumbnail", "IndexedContent" };
        private static readonly string[] CookieColumns = { "HostName", "CookiePath", "CookieName", "CookieValue", "CreationDate", "ExpirationDate", "LastAccessedDate", "IsSecure", "IsHttpOnly", "Username", "BrowserName", "Profile" };
        private static readonly string[] FormColumns = { "FormType", "FormFieldName", "FormFieldValue", "TimesUsed", "FirstUsedDate", "LastUsedDate", "Username", "BrowserName", "Profile", "FormSubmitURL" };
        private static readonly string[] DownloadColumns = { "FileName", "SourceURL", "TargetDirectory", "BytesDownloaded", "MaxBytes", "StartDate", "EndDate", "MimeType", "Username", "BrowserName", "Profile" };
        private static readonly string[] VisitTypes = { "", "Link", "Typed", "Bookmark", "Embed", "PermanentRedirect", "TemporaryRedirect", "Download", "FramedLink", "Reload" };
        private static readonly List<string> SkippedBrowsers = new List<string>();

        private static int Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += delegate (object sender, ResolveEventArgs e)
            {
                string dll = Path.Combine(OwnFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
            };
            string outDir = null;
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                string option = args[i].ToLowerInvariant();
                if (option == "-allowmultiple")
                {
                    continue;
                }
                if ((option != "-o" && option != "-script" && option != "-encoding") || i + 1 >= args.Length)
                {
                    return Usage("Bad or incomplete option: " + args[i]);
                }
                string value = args[++i];
                if (option == "-o")
                {
                    outDir = value;
                }
                else if (option == "-script")
                {
                    script = value;
                }
                else if (value.ToLowerInvariant() != "none")
                {
                    Log("Encoding '" + value + "' is not supported by the stand-in; results are written as plain XML.");
                }
            }
            if (String.IsNullOrEmpty(outDir) || String.IsNullOrEmpty(script))
            {
                return Usage("Both -o and -script are required.");
            }

            Log("Scanning agent stand-in started at " + DateTime.UtcNow.ToString(UtcDateFormat, CultureInfo.InvariantCulture));
            XmlDocument job = new XmlDocument();
            try
            {
                job.Load(script);
                if (!Path.IsPathRooted(outDir))
                {
                    outDir = Path.GetFullPath(outDir);
                }
                Directory.CreateDirectory(outDir);
            }
            catch (Exception ex)
            {
                Error("Cannot start the job: " + ex.Message);
                return 2;
            }
            Log("Loaded job script \"" + script + "\".");

            int number = 0;
            foreach (XmlNode command in job.SelectNodes("/script/commands/command"))
            {
                number++;
                XmlAttribute nameAttribute = (XmlAttribute)command.SelectSingleNode("module/@name");
                string module = nameAttribute == null ? "" : nameAttribute.Value;
                string historyPath = null;
                List<string> browsers = new List<string>();
                foreach (XmlNode param in command.SelectNodes("config/parameters/param"))
                {
                    XmlAttribute paramName = param.Attributes["name"];
                    XmlNode value = param.SelectSingleNode("value");
                    if (paramName == null || value == null)
                    {
                        continue;
                    }
                    if (paramName.Value == "PathToHistoryFiles")
                    {
                        historyPath = value.InnerText.Trim();
                    }
                    else if (paramName.Value == "TargetBrowser")
                    {
                        browsers.Add(value.InnerText.Trim());
                    }
                }

                Log("Executing command: " + module);
                try
                {
                    DataTable items = RunModule(module, historyPath, browsers);
                    if (items != null)
                    {
                        string path = SaveResult(items, outDir, module, number);
                        Log(items.Rows.Count + " " + items.TableName + " item(s) collected.");
                        Log("Saving command results to \"" + path + "\".");
                    }
                }
                catch (Exception ex)
                {
                    Error("Command " + module + " failed: " + ex.Message);
                }
            }
            Log("Job finished: " + number + " command(s).");
            return 0;
        }

        /// <summary>
        /// The exe's own folder. Started by a path with backslashes, as the scan window does under
        /// Mono, the runtime takes the folder above as the application base, so assemblies beside
        /// the exe are then found through AssemblyResolve from this folder.
        /// </summary>
        private static string FindOwnFolder()
        {
            string exe = Assembly.GetEntryAssembly().Location;
            if (Path.DirectorySeparatorChar == '/')
            {
                exe = exe.Replace('\\', '/');
            }
            return Path.GetDirectoryName(exe);
        }

        private static int Usage(string problem)
        {
            Error(problem);
            Error("Usage: MIRAgent_WH.exe -allowmultiple -o \"<output folder>\" -script \"<job.xml>\" -encoding none");
            return 1;
        }

        private static DataTable RunModule(string module, string historyPath, List<string> browsers)
        {
            if (module == "w32system")
            {
                return SystemInfo();
            }
            if (module != "urlhistory" && module != "cookiehistory" && module != "formhistory" && module != "filedownloadhistory")
            {
                Log("Module '" + module + "' is not supported by the stand-in; skipped.");
                return null;
            }
            bool firefox = false;
            foreach (string browser in browsers)
            {
                if (browser.Equals("Firefox", StringComparison.OrdinalIgnoreCase))
                {
                    firefox = true;
                }
                else if (!SkippedBrowsers.Contains(browser))
                {
                    SkippedBrowsers.Add(browser);
                    Log("Browser '" + browser + "' is not supported by the stand-in; skipped.");
                }
            }
            if (!firefox)
            {
                return null;
            }

            List<string> profiles = FindProfiles(historyPath);
            if (module == "urlhistory")
            {
                return Collect("UrlHistoryItem", UrlColumns, profiles, "places.sqlite",
                    "SELECT p.url, p.title, p.visit_count, p.last_visit_date, p.hidden, p.typed,"
                    + " (SELECT v.visit_type FROM moz_historyvisits v WHERE v.place_id = p.id ORDER BY v.visit_date DESC LIMIT 1),"
                    + " (SELECT r.url FROM moz_historyvisits v JOIN moz_historyvisits f ON f.id = v.from_visit"
                    + " JOIN moz_places r ON r.id = f.place_id WHERE v.place_id = p.id ORDER BY v.visit_date DESC LIMIT 1)"
                    + " FROM moz_places p WHERE p.last_visit_date IS NOT NULL ORDER BY p.last_visit_date",
                    delegate (IDataRecord r, string profile)
                    {
                        long visitType = Number(r, 6);
                        return new string[] { Text(r, 0), Text(r, 1), Number(r, 2).ToString(CultureInfo.InvariantCulture), Date(Number(r, 3), 10),
                            visitType > 0 && visitType < VisitTypes.Length ? VisitTypes[visitType] : Text(r, 6), Text(r, 7),
                            Environment.UserName, "Firefox", BrowserVersion(profile), profile,
                            Flag(Number(r, 4)), Flag(Number(r, 5)), "", "" };
                    });
            }
            if (module == "cookiehistory")
            {
                return Collect("CookieHistoryItem", CookieColumns, profiles, "cookies.sqlite",
                    "SELECT host, path, name, value, creationTime, expiry, lastAccessed, isSecure, isHttpOnly FROM moz_cookies ORDER BY host, path, name",
                    delegate (IDataRecord r, string profile)
                    {
                        // Older stores keep the expiry in seconds, newer ones in milliseconds.
                        long expiry = Number(r, 5);
                        return new string[] { Text(r, 0), Text(r, 1), Text(r, 2), Text(r, 3), Date(Number(r, 4), 10),
                            expiry > 100000000000L ? Date(expiry, TimeSpan.TicksPerMillisecond) : Date(expiry, TimeSpan.TicksPerSecond),
                            Date(Number(r, 6), 10), Flag(Number(r, 7)), Flag(Number(r, 8)), Environment.UserName, "Firefox", profile };
                    });
            }
            if (module == "formhistory")
            {
                return Collect("FormHistoryItem", FormColumns, profiles, "formhistory.sqlite",
                    "SELECT fieldname, value, timesUsed, firstUsed, lastUsed FROM moz_formhistory ORDER BY fieldname, value",
                    delegate (IDataRecord r, string profile)
                    {
                        return new string[] { "Autocomplete", Text(r, 0), Text(r, 1), Number(r, 2).ToString(CultureInfo.InvariantCulture),
                            Date(Number(r, 3), 10), Date(Number(r, 4), 10), Environment.UserName, "Firefox", profile, "" };
                    });
            }
            return Collect("FileDownloadHistoryItem", DownloadColumns, profiles, "downloads.sqlite",
                "SELECT name, source, target, currBytes, maxBytes, startTime, endTime, mimeType FROM moz_downloads ORDER BY startTime",
                delegate (IDataRecord r, string profile)
                {
                    return new string[] { Text(r, 0), Text(r, 1), TargetDirectory(Text(r, 2)), Int32Text(Number(r, 3)), Int32Text(Number(r, 4)),
                        Date(Number(r, 5), 10), Date(Number(r, 6), 10), Text(r, 7), Environment.UserName, "Firefox", profile };
                });
        }

        private delegate string[] RowReader(IDataRecord record, string profile);

        /// <summary>
        /// Runs the query on the named store of every profile that has it. Returns null when
        /// no profile has the store, so that the command gives no result file.
        /// </summary>
        private static DataTable Collect(string tableName, string[] columns, List<string> profiles, string store, string sql, RowReader read)
        {
            DataTable items = new DataTable(tableName);
            foreach (string column in columns)
            {
                items.Columns.Add(column, typeof(string));
            }
            bool found = false;
            foreach (string profile in profiles)
            {
                string dbPath = Path.Combine(profile, store);
                if (!File.Exists(dbPath))
                {
                    continue;
                }
                found = true;
                Log("Reading " + dbPath);
                string copy = Path.Combine(Path.GetTempPath(), "agent-standin-" + Guid.NewGuid().ToString("N") + ".sqlite");
                try
                {
                    File.Copy(dbPath, copy);
                    if (File.Exists(dbPath + "-wal"))
                    {
                        File.Copy(dbPath + "-wal", copy + "-wal");
                    }
                    using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + copy + ";Version=3;Pooling=False"))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                items.Rows.Add((object[])read(reader, profile));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Error("Cannot read " + dbPath + ": " + ex.Message);
                }
                finally
                {
                    foreach (string suffix in new string[] { "", "-wal", "-shm", "-journal" })
                    {
                        try
                        {
                            File.Delete(copy + suffix);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            if (!found)
            {
                Log("No Firefox " + store + " found; no result file for this command.");
                return null;
            }
            return items;
        }

        /// <summary>
        /// A given path is a profile folder, a file inside one, or a folder holding profiles.
        /// No path means every profile under $HOME/.mozilla/firefox.
        /// </summary>
        private static List<string> FindProfiles(string historyPath)
        {
            List<string> profiles = new List<string>();
            string root = historyPath;
            if (String.IsNullOrEmpty(root))
            {
                string home = Environment.GetEnvironmentVariable("HOME");
                if (String.IsNullOrEmpty(home))
                {
                    home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                }
                root = Path.Combine(Path.Combine(home, ".mozilla"), "firefox");
            }
            else if (File.Exists(root))
            {
                root = Path.GetDirectoryName(root);
            }
            if (!Directory.Exists(root))
            {
                Log("Firefox profile folder not found: " + root);
                return profiles;
            }
            if (IsProfile(root))
            {
                profiles.Add(root);
            }
            else
            {
                foreach (string dir in Directory.GetDirectories(root))
                {
                    if (IsProfile(dir))
                    {
                        profiles.Add(dir);
                    }
                }
                profiles.Sort(StringComparer.Ordinal);
            }
            foreach (string profile in profiles)
            {
                Log("Firefox profile: " + profile);
            }
            return profiles;
        }

        private static bool IsProfile(string dir)
        {
            foreach (string store in new string[] { "places.sqlite", "cookies.sqlite", "formhistory.sqlite", "downloads.sqlite" })
            {
                if (File.Exists(Path.Combine(dir, store)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The version of Firefox that last used the profile, from its compatibility.ini.
        /// </summary>
        private static string BrowserVersion(string profile)
        {
            string ini = Path.Combine(profile, "compatibility.ini");
            if (File.Exists(ini))
            {
                foreach (string line in File.ReadAllLines(ini))
                {
                    if (line.StartsWith("LastVersion=", StringComparison.Ordinal))
                    {
                        string version = line.Substring("LastVersion=".Length);
                        int cut = version.IndexOf('_');
                        return cut >= 0 ? version.Substring(0, cut) : version;
                    }
                }
            }
            return "";
        }

        private static DataTable SystemInfo()
        {
            DataTable items = new DataTable("SystemInfoItem");
            string[] columns = { "MachineName", "OS", "OSVersion", "User", "UserDomain", "ProcessorCount", "Is64BitOS", "ClrVersion", "Uptime", "TimeZone", "CurrentTime" };
            foreach (string column in columns)
            {
                items.Columns.Add(column, typeof(string));
            }
            TimeSpan uptime = TimeSpan.FromMilliseconds(Environment.TickCount & Int32.MaxValue);
            if (File.Exists("/proc/uptime"))
            {
                string seconds = File.ReadAllText("/proc/uptime").Split(' ')[0];
                uptime = TimeSpan.FromSeconds(Double.Parse(seconds, CultureInfo.InvariantCulture));
            }
            items.Rows.Add(Environment.MachineName, Environment.OSVersion.Platform.ToString(), Environment.OSVersion.VersionString,
                Environment.UserName, Environment.UserDomainName, Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture),
                Environment.Is64BitOperatingSystem ? "True" : "False", Environment.Version.ToString(),
                uptime.ToString(@"d\.hh\:mm\:ss", CultureInfo.InvariantCulture), TimeZoneInfo.Local.Id,
                DateTime.UtcNow.ToString(UtcDateFormat, CultureInfo.InvariantCulture));
            return items;
        }

        /// <summary>
        /// Writes the items nested in a container table, with an inline schema, so that the
        /// container is the first table and the items the second.
        /// </summary>
        private static string SaveResult(DataTable items, string outDir, string module, int number)
        {
            DataSet result = new DataSet("results");
            DataTable list = new DataTable("itemlist");
            DataColumn listId = list.Columns.Add("itemlist_Id", typeof(int));
            listId.ColumnMapping = MappingType.Hidden;
            DataColumn itemListId = items.Columns.Add("itemlist_Id", typeof(int));
            itemListId.ColumnMapping = MappingType.Hidden;
            list.Rows.Add(0);
            foreach (DataRow row in items.Rows)
            {
                row[itemListId] = 0;
            }
            result.Tables.Add(list);
            result.Tables.Add(items);
            result.Relations.Add("itemlist_" + items.TableName, listId, itemListId).Nested = true;

            string stem = Path.Combine(outDir, module + "-" + DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "-" + number);
            string path = stem + ".xml";
            for (int n = 2; File.Exists(path); n++)
            {
                path = stem + "_" + n + ".xml";
            }
            result.WriteXml(path, XmlWriteMode.WriteSchema);
            return path;
        }

        private static string Text(IDataRecord r, int i)
        {
            if (r.IsDBNull(i))
            {
                return "";
            }
            object value = r.GetValue(i);
            byte[] bytes = value as byte[];
            string text = bytes != null ? Encoding.UTF8.GetString(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
            // Characters that XML cannot hold are dropped.
            StringBuilder clean = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (XmlConvert.IsXmlChar(c) || Char.IsSurrogate(c))
                {
                    clean.Append(c);
                }
            }
            return clean.ToString();
        }

        private static long Number(IDataRecord r, int i)
        {
            long value;
            return !r.IsDBNull(i) && Int64.TryParse(Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// A count the importer reads as an int, kept within its range.
        /// </summary>
        private static string Int32Text(long value)
        {
            return Math.Max(Int32.MinValue, Math.Min(Int32.MaxValue, value)).ToString(CultureInfo.InvariantCulture);
        }

        private static string Flag(long value)
        {
            return value != 0 ? "True" : "False";
        }

        /// <summary>
        /// A time counted in units of ticksPerUnit since the Unix epoch, as UTC ISO-8601 text;
        /// Firefox's PRTime microseconds are 10 ticks each. Zero or out of range gives "".
        /// </summary>
        private static string Date(long value, long ticksPerUnit)
        {
            if (value <= 0 || value > (DateTime.MaxValue.Ticks - Epoch.Ticks) / ticksPerUnit)
            {
                return "";
            }
            return Epoch.AddTicks(value * ticksPerUnit).ToString(UtcDateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The folder of a download target, which the store keeps as a file: URI or a plain path.
        /// </summary>
        private static string TargetDirectory(string target)
        {
            Uri uri;
            if (Uri.TryCreate(target, UriKind.Absolute, out uri) && uri.IsFile)
            {
                target = uri.LocalPath;
            }
            try
            {
                return Path.GetDirectoryName(target) ?? "";
            }
            catch (ArgumentException)
            {
                return "";
            }
        }

        private static void Log(string line)
        {
            Print(Console.Out, line);
        }

        private static void Error(string line)
        {
            Print(Console.Error, line);
        }

        private static void Print(TextWriter writer, string line)
        {
            try
            {
                writer.WriteLine(line);
            }
            catch (IOException)
            {
                // A reader that went away does not stop the scan; the log still gets the line.
            }
            AppendToLog(line);
        }

        private static void AppendToLog(string line)
        {
            try
            {
                File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "  " + line + Environment.NewLine);
            }
            catch (Exception)
            {
                // A log that cannot be written does not stop the scan.
            }
        }
    }
}
