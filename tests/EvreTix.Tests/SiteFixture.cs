/*
 * Runs the site as a child process for the whole "site" collection. The constructor finds the
 * repository root and copies its src tree, minus .db files and action XML files, into a temporary
 * folder. It then starts start.sh there on free ports and polls the login page until it answers.
 * Tests share this one instance and reach the copy's database file directly, so rows and files
 * left by one test are seen by the next. Dispose stops the process and deletes the copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;

namespace EvreTix.Tests
{
    /// <summary>
    /// xUnit builds one SiteFixture for all classes marked [Collection("site")] and does not run
    /// them in parallel with each other.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// Starts the site with start.sh, as the README does, on a copy of the project in a temporary
    /// folder with a fresh database, and stops it at the end.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public readonly string Site;
        public readonly string BaseUrl;
        private readonly string copy;
        private readonly Process process;
        private readonly StringBuilder log = new StringBuilder();

        public SiteFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder one directory at a time until start.sh is
            // found. If no folder has it, GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            // A new Guid per fixture keeps copies from separate runs apart.
            copy = Path.Combine(Path.GetTempPath(), "evretix-" + Guid.NewGuid().ToString("N"));
            CopyTree(Path.Combine(root, "src"), Path.Combine(copy, "src"));
            File.Copy(Path.Combine(root, "start.sh"), Path.Combine(copy, "start.sh"));
            Site = Path.Combine(copy, "src");
            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port;
            ProcessStartInfo psi = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = copy, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["PORT"] = port.ToString();
            psi.EnvironmentVariables["FASTCGI_PORT"] = FreePort().ToString();
            process = Process.Start(psi);
            // The output handlers may run on different threads, so both streams append under a
            // lock. The collected log is shown only if start-up fails.
            process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Browser browser = new Browser(BaseUrl);
            // Polls once a second, treating connection errors (caught as AggregateException) as
            // not ready. Start-up fails with the log after more than 300 tries, or as soon as
            // start.sh exits.
            for (int i = 0; ; i++)
            {
                try
                {
                    if (browser.Get("/manage/Login.aspx").Status == HttpStatusCode.OK)
                    {
                        break;
                    }
                }
                catch (AggregateException)
                {
                }
                if (i > 300 || process.HasExited)
                {
                    throw new Exception("the site did not start:\n" + log);
                }
                Thread.Sleep(1000);
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port, which is read back and released for
            // the site to use.
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                // Leaves out .db files anywhere, and .xml files in folders whose path ends in
                // ActionXml.
                if (!file.EndsWith(".db") && !(from.EndsWith("ActionXml") && file.EndsWith(".xml")))
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                }
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                string name = Path.GetFileName(dir);
                // bin and obj are build output and are not copied.
                if (name != "bin" && name != "obj")
                {
                    CopyTree(dir, Path.Combine(to, name));
                }
            }
        }

        /// <summary>
        /// A browser signed in with the given account.
        /// </summary>
        public Browser SignIn(string user = "admin", string password = "admin888")
        {
            Browser browser = new Browser(BaseUrl);
            // A 302 answer to the login post means the credentials were accepted. The returned
            // browser keeps that session for later calls.
            Assert.Equal(HttpStatusCode.Found, browser.Login(user, password).Status);
            return browser;
        }

        private Mono.Data.Sqlite.SqliteCommand Command(Mono.Data.Sqlite.SqliteConnection conn, string sql, object[] args)
        {
            Mono.Data.Sqlite.SqliteCommand cmd = new Mono.Data.Sqlite.SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        /// <summary>
        /// Runs a query on the site's database, with args as the parameters @p0, @p1, …
        /// </summary>
        public DataTable Query(string sql, params object[] args)
        {
            // Each call opens its own connection to the copy's database file. The table is fully
            // loaded before the connection is disposed.
            using (Mono.Data.Sqlite.SqliteConnection conn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Site, "App_Data/EvreTix.db")))
            {
                conn.Open();
                DataTable dt = new DataTable();
                dt.Load(Command(conn, sql, args).ExecuteReader());
                return dt;
            }
        }

        /// <summary>
        /// Inserts a row whose columns and values are the properties of an anonymous object.
        /// </summary>
        public void Insert(string table, object row)
        {
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (System.Reflection.PropertyInfo p in row.GetType().GetProperties())
            {
                names.Add(p.Name);
                values.Add(p.GetValue(row, null));
            }
            // Only the values are passed as parameters; table and column names go straight into
            // the SQL text. For new { NodeID = 301, ParentID = 0 } on Node this builds INSERT INTO
            // Node (NodeID,ParentID) VALUES (@p0,@p1).
            Query("INSERT INTO " + table + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", names.ConvertAll(n => "@p" + names.IndexOf(n))) + ")", values.ToArray());
        }

        public void Dispose()
        {
            // SIGTERM goes to the bash process running start.sh. It then gets up to 30 seconds to
            // exit before the temporary copy is deleted.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(30000);
            Directory.Delete(copy, true);
        }
    }
}
