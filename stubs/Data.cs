// Stand-in for the Welririx platform (Welririx.Core.Data, .Paging, .Extensions): query operatives,
// the SQLite database that stands in for the product's SQL server, the free-form pager and date checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator { Equals, GreaterThan }

	public enum OrderByDirection { Ascending, Descending }

	/// <summary>A condition on a column named by its common id ("Table.Column").</summary>
	public class IDOperativeByCommonID
	{

		public IDOperativeByCommonID(string productFamily, string commonId, ComparisonOperator op, object value)
		{
			ProductFamily = productFamily; CommonID = commonId; Operator = op; Value = value;
		}

		public string ProductFamily { get; private set; }
		public string CommonID { get; private set; }
		public ComparisonOperator Operator { get; private set; }
		public object Value { get; private set; }

		/// <summary>The SQL condition; a list value means "one of".</summary>
		public string ToSql(List<object> args)
		{
			ArrayList list = Value as ArrayList;
			if (list != null)
			{
				string names = string.Join(",", list.Cast<object>().Select(v => Database.Arg(args, v)));
				return CommonID + " IN (" + names + ")";
			}
			return CommonID + (Operator == ComparisonOperator.Equals ? " = " : " > ") + Database.Arg(args, Value);
		}
	}

	/// <summary>Conditions that all must hold.</summary>
	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
		public string ToSql(List<object> args)
		{
			return Count == 0 ? "1=1" : string.Join(" AND ", this.Select(o => "(" + o.ToSql(args) + ")"));
		}
	}

	/// <summary>The SQLite database; the schema is created from the shipped SQL when the file is new.</summary>
	public static class Database
	{
		private static string m_Path;

		/// <summary>The database file; by default the "Database" setting, relative to the application folder.</summary>
		public static string Path
		{
			get { return m_Path ?? System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["Database"] ?? "billing.db"); }
			set { m_Path = value; }
		}

		public static SqliteConnection Open()
		{
			bool isNew = !File.Exists(Path);
			SqliteConnection connection = new SqliteConnection("Data Source=" + Path);
			connection.Open();
			if (isNew)
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				foreach (string file in (ConfigurationManager.AppSettings["Schema"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					using (SqliteCommand command = new SqliteCommand(File.ReadAllText(System.IO.Path.Combine(dir, file)), connection))
						command.ExecuteNonQuery();
				}
			}
			return connection;
		}

		/// <summary>Adds a parameter value and returns its name.</summary>
		public static string Arg(List<object> args, object value)
		{
			args.Add(value);
			return "@p" + (args.Count - 1);
		}

		private static SqliteCommand Command(SqliteConnection connection, string sql, IList<object> args)
		{
			SqliteCommand command = new SqliteCommand(sql, connection);
			for (int i = 0; i < args.Count; i++)
				command.Parameters.AddWithValue("@p" + i, args[i] is Enum ? Convert.ToInt32(args[i]) : args[i] ?? DBNull.Value);
			return command;
		}

		/// <summary>Runs a query; parameters are @p0, @p1...</summary>
		public static DataTable Query(string sql, params object[] args)
		{
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, sql, args))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				DataTable table = new DataTable();
				for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					table.Rows.Add(values);
				}
				return table;
			}
		}

		/// <summary>Runs a statement; returns the last inserted row id.</summary>
		public static int Execute(string sql, params object[] args)
		{
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, sql, args))
			{
				command.ExecuteNonQuery();
				using (SqliteCommand last = new SqliteCommand("SELECT last_insert_rowid()", connection))
					return Convert.ToInt32(last.ExecuteScalar());
			}
		}
	}
}

namespace Welririx.Core.Data.Paging
{
	/// <summary>One sort entry of a pager.</summary>
	[Serializable]
	public class SortEntry
	{
		public string Field { get; set; }
		public OrderByDirection Direction { get; set; }
	}

	public class PagerEventArgs : EventArgs { }

	/// <summary>Pages through a query; before each page it lets its owner set the order.</summary>
	public class FreeFormPager
	{
		private readonly string m_sSql;
		private readonly object[] m_Args;

		public FreeFormPager(string sql, params object[] args) { m_sSql = sql; m_Args = args; }

		public event EventHandler<PagerEventArgs> BeforePage;
		public SortEntry[] CurrentSort { get; set; }
		public string OrderBy { get; set; }

		/// <summary>Fetches the current page.</summary>
		public DataTable GetPage()
		{
			if (BeforePage != null) BeforePage(this, new PagerEventArgs());
			return Database.Query(m_sSql + (OrderBy ?? ""), m_Args);
		}
	}
}

namespace Welririx.Core.Extensions
{
	public static class DateTimeExtensions
	{
		/// <summary>A schedule date is kept to the second and never lies in the past.</summary>
		public static Result VerifyScheduleDate(DateTime requested, ref DateTime verified)
		{
			DateTime now = ServerApplication.GetDateNow();
			verified = new DateTime(requested.Ticks - requested.Ticks % TimeSpan.TicksPerSecond);
			if (verified < now) verified = now;
			return Result.Success;
		}
	}
}
