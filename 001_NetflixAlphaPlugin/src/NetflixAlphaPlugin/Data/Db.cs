/*
 * Keeps the plug-in's settings and the linked account in the SQLite file NetflixAlpha.db3 in the
 * host's database folder. The constructor creates both tables if they are missing, and every later
 * call opens its own connection and disposes it before returning. Reads go through Query, which
 * calls a delegate once per row. Writes go through Write in one transaction, so a failed write
 * leaves the tables as they were; Run binds the values as $p0, $p1 and so on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using MediaPortal.GUI.Library;
using Netflix;

namespace NetflixAlphaPlugin.Data
{
    /// <summary>
    /// The plug-in's SQLite database in the host's database folder: its settings and the linked
    /// account's authorization.
    /// </summary>
    class Db
    {
        /// <summary>
        /// settings is keyed by name, so two settings with the same name make SaveSettings fail and
        /// roll back; account is written only by delete-then-insert, so these methods leave at most
        /// one row in it.
        /// </summary>
        private const string Schema =
            "CREATE TABLE IF NOT EXISTS settings (name TEXT PRIMARY KEY, value TEXT, enabled INTEGER NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS account (token TEXT NOT NULL, token_secret TEXT NOT NULL, user_id TEXT NOT NULL, first_name TEXT, last_name TEXT);";

        private readonly string connectionString;

        public Db()
        {
            string file = Path.Combine(MediaPortal.Configuration.Config.GetFolder(MediaPortal.Configuration.Config.Dir.Database), "NetflixAlpha.db3");
            connectionString = new SqliteConnectionStringBuilder { DataSource = file }.ToString();
            // Both CREATE statements run as one command text.
            using (SqliteConnection connection = Open())
                Run(connection, null, Schema);
        }

        public AccessToken LoadAccessToken()
        {
            AccessToken token = null;
            // With several rows the last one read wins; with none, the result is null.
            Query("SELECT token, token_secret, user_id FROM account", r => token = new AccessToken(r.GetString(0), r.GetString(1), r.GetString(2)));
            return token;
        }

        public List<Setting> LoadSettings()
        {
            var settings = new List<Setting>();
            // A NULL value becomes null, and enabled is stored as 0 or 1.
            Query("SELECT name, value, enabled FROM settings", r => settings.Add(new Setting
            {
                Name = r.GetString(0),
                Value = r.IsDBNull(1) ? null : r.GetString(1),
                Enabled = r.GetInt64(2) != 0
            }));
            return settings;
        }

        /// <summary>
        /// Replaces the stored settings with these.
        /// </summary>
        public bool SaveSettings(List<Setting> settings)
        {
            return Write((c, t) =>
            {
                // Deleting first makes the given list the complete set, so any setting left out is
                // removed.
                Run(c, t, "DELETE FROM settings");
                foreach (Setting s in settings)
                    Run(c, t, "INSERT INTO settings (name, value, enabled) VALUES ($p0, $p1, $p2)", s.Name, s.Value, s.Enabled ? 1 : 0);
            });
        }

        public bool SaveAuthorization(AccessToken token, UserInfo user)
        {
            return Write((c, t) =>
            {
                Run(c, t, "DELETE FROM account");
                // The first and last names may be null; Run stores them as NULL.
                Run(c, t, "INSERT INTO account (token, token_secret, user_id, first_name, last_name) VALUES ($p0, $p1, $p2, $p3, $p4)",
                    token.Token, token.TokenSecret, token.UserId, user.FirstName, user.LastName);
            });
        }

        public bool DeleteAuthorization()
        {
            return Write((c, t) => Run(c, t, "DELETE FROM account"));
        }

        private SqliteConnection Open()
        {
            var connection = new SqliteConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// The reader is read to the end before the connection is disposed, so the delegate must
        /// copy whatever it needs.
        /// </summary>
        private void Query(string sql, Action<SqliteDataReader> read)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
                while (reader.Read()) read(reader);
        }

        /// <summary>
        /// Runs the writes in one transaction; false when any of them fails.
        /// </summary>
        private bool Write(Action<SqliteConnection, SqliteTransaction> writes)
        {
            try
            {
                using (SqliteConnection connection = Open())
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    writes(connection, transaction);
                    // Disposing an uncommitted transaction rolls it back, so an exception in any
                    // write undoes all of them.
                    transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The error is logged and turned into false, so callers see no exception.
                Log.Error(String.Format("Database error: {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Runs one statement, each value bound to its parameter $p0, $p1, ...
        /// </summary>
        private static void Run(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection, transaction))
            {
                // Values are bound by position: the first goes to $p0, and a null is bound as
                // DBNull so that it is stored as NULL.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}
