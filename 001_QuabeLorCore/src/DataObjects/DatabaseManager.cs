/*
 * Backs up and restores SQL Server databases by building BACKUP and RESTORE statements as text and
 * running them through a SqlClient Database. Names go through QuoteName and file paths through
 * QuoteString before being formatted into the SQL.
 */
using CsvHelper;
using QuabeLor.Core.DataObjects;
using Newtonsoft.Json;
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace QuabeLor.Core.DataObjects
{
    public class DatabaseManager
    {
        Database DB;
        public DatabaseManager(string connectionString)
        {
            DB = new Database(connectionString, SqlClientFactory.Instance, DefaultLogger.Instance);
        }

        public string BackUp(string folder, string sysid)
        {
            string name = string.Empty;
            using (var conn = DB.OpenDBConnection())
            {
                // Example: sysid "A" on database "Sales" gives "A_Sales_20240105134501". GetDate
                // opens its own connection, so the two GetDate calls may differ by a second.
                name = sysid + "_" + conn.Database + "_" + DB.GetDate().ToString("yyyyMMddHHmmss");
                string createbackup = @"BACKUP DATABASE {0} TO  DISK = N'{1}' WITH NOFORMAT, NOINIT,  NAME = N'{2}', SKIP, NOREWIND, NOUNLOAD,  STATS = 50 ";
                // The timeout of 3600 seconds allows an hour for large backups.
                DB.ExecuteNonQuery(conn, string.Format(createbackup, QuoteName(conn.Database), QuoteString(Path.Combine(folder, name + ".bak")), QuoteString(conn.Database + DB.GetDate().ToString("yyyyMMddHHmmss"))), null, false, 3600);
            }

            return name;
        }

        public void Restore(string name, string folder)
        {
            // Switches to master and forces single-user with immediate rollback, dropping other
            // sessions before the restore. The folder argument is used as the full backup file
            // path.
            string restoreQuery = @"use master; ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE;RESTORE DATABASE {0} FROM DISK = N'{1}' ";
            using (var conn = DB.OpenDBConnection())
            {
                // Same one-hour allowance as the backup, since a restore can run as long.
                DB.ExecuteNonQuery(conn, string.Format(restoreQuery, QuoteName(name), QuoteString(folder)), null, false, 3600);
            }

        }

        private static string QuoteName(string name)
        {
            if (name == null) return name;
            // Doubles any "]" so the name cannot leave the brackets, e.g. "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static string QuoteString(string value)
        {
            if (value == null) return value;
            // Doubles single quotes for use inside N'…' literals; the caller supplies the
            // surrounding quotes.
            return value.Replace("'", "''");
        }
    }

}
