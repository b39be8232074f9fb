// Stand-in for the Welririx platform (Welririx.Core): results, conversions, null defaults,
// the server application with its localized strings and component factory, and the signed-in user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Welririx.Core
{
	/// <summary>How bad a result entry is; UserError and above make a result fail.</summary>
	public enum ResultSeverity { Information, Warning, UserError, Error, Critical }

	/// <summary>The outcome of a call; results add up with +.</summary>
	[Serializable]
	public class Result
	{
		private readonly List<string> m_Messages = new List<string>();
		private ResultSeverity m_Severity = ResultSeverity.Information;
		private bool m_bFailed;

		public Result() { }
		public Result(object source, long code, ResultSeverity severity, string message) : this(code, severity, message) { }
		public Result(object source, long code, ResultSeverity severity, Exception ex) : this(code, severity, ex.Message) { }
		public Result(long code, ResultSeverity severity, Exception ex) : this(code, severity, ex.Message) { }
		public Result(long code, ResultSeverity severity, string message)
		{
			m_Severity = severity;
			m_bFailed = severity >= ResultSeverity.UserError;
			m_Messages.Add(message);
		}

		/// <summary>A fresh successful result.</summary>
		public static Result Success { get { return new Result(); } }

		/// <summary>A successful result that found no data.</summary>
		public static Result NoDataFound { get { return new Result { IsNoDataFound = true }; } }

		public bool IsSuccess { get { return !m_bFailed; } }
		public bool IsNoDataFound { get; private set; }
		public IList<string> Messages { get { return m_Messages; } }

		public static Result operator +(Result a, Result b)
		{
			Result sum = new Result();
			foreach (Result r in new[] { a, b }.Where(x => x != null))
			{
				sum.m_Messages.AddRange(r.m_Messages);
				sum.m_bFailed |= r.m_bFailed;
				sum.IsNoDataFound |= r.IsNoDataFound;
				if (r.m_Severity > sum.m_Severity) sum.m_Severity = r.m_Severity;
			}
			return sum;
		}

		public override string ToString() { return string.Join("; ", m_Messages); }
	}

	/// <summary>An exception that carries a failed result.</summary>
	public class ResultException : Exception
	{
		public ResultException(Result result) : base(result.ToString()) { }
	}

	/// <summary>Conversions that treat null and DBNull as the null defaults.</summary>
	public static class Converter
	{
		public static string CastToString(object value)
		{
			return value == null || value is DBNull ? NullDefault.StringDefault : value.ToString();
		}

		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull || value.ToString().Trim().Length == 0) return NullDefault.IntDefault;
			if (value is double || value is float || value is decimal) return (int)Math.Truncate(Convert.ToDouble(value));
			return Convert.ToInt32(value);
		}

		public static double CastToDouble(object value)
		{
			if (value == null || value is DBNull || value.ToString().Trim().Length == 0) return NullDefault.DoubleDefault;
			return Convert.ToDouble(value);
		}
	}

	/// <summary>The values that stand for "nothing".</summary>
	public static class NullDefault
	{
		public static readonly int IntDefault = 0;
		public static readonly string StringDefault = "";
		public static readonly double DoubleDefault = 0;
		public static readonly bool BoolDefault = false;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	/// <summary>The server: its date, its localized strings and its component factory.</summary>
	public static class ServerApplication
	{
		private static readonly LocalStrings m_Strings = new LocalStrings();

		public static LocalStrings Strings { get { return m_Strings; } }

		/// <summary>The server's date and time, to the second.</summary>
		public static DateTime GetDateNow()
		{
			DateTime now = DateTime.Now;
			return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
		}

		/// <summary>Creates the component whose class has the full type name given (the moniker).</summary>
		public static object NewComponent(string moniker, AccessControl.User user)
		{
			Type type = Assemblies().Select(a => a.GetType(moniker, false)).FirstOrDefault(t => t != null);
			if (type == null) return null;
			object component = Activator.CreateInstance(type);
			System.Reflection.PropertyInfo owner = type.GetProperty("User");
			if (owner != null && user != null) owner.SetValue(component, user, null);
			return component;
		}

		/// <summary>The application's assemblies: those loaded and those in its bin folder.</summary>
		private static IEnumerable<System.Reflection.Assembly> Assemblies()
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string bin = Path.Combine(domain.BaseDirectory, domain.RelativeSearchPath ?? "");
			foreach (string file in Directory.GetFiles(bin, "*.dll"))
			{
				try { System.Reflection.Assembly.Load(System.Reflection.AssemblyName.GetAssemblyName(file)); }
				catch (BadImageFormatException) { }
			}
			return domain.GetAssemblies();
		}

		/// <summary>Creates the component that implements the interface T (IName is served by Name).</summary>
		public static T NewComponent<T>()
		{
			Type type = typeof(T);
			string name = type.Name.StartsWith("I") ? type.Name.Substring(1) : type.Name;
			return (T)NewComponent(type.Namespace + "." + name, null);
		}
	}

	/// <summary>The localized strings, read by id from the module's string file.</summary>
	public class LocalStrings
	{
		private Dictionary<string, string> m_Texts;

		/// <summary>The string file; by default Strings.xml in the application's folder.</summary>
		public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strings.xml");

		public Result LoadLocalString(ref string value, object owner, string messageId, params string[] args)
		{
			string text;
			if (!Texts.TryGetValue(messageId, out text))
			{
				return new Result(owner, 4, ResultSeverity.Error, "String " + messageId + " not found.");
			}
			value = args.Length > 0 ? string.Format(text, args) : text;
			return Result.Success;
		}

		public string LoadLocalString(string messageId, object owner)
		{
			string text = messageId;
			LoadLocalString(ref text, owner, messageId);
			return text;
		}

		private Dictionary<string, string> Texts
		{
			get
			{
				if (m_Texts == null)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(FilePath);
					m_Texts = doc.SelectNodes("//string").Cast<XmlElement>()
						.ToDictionary(e => e.GetAttribute("id"), e => e.InnerText, StringComparer.OrdinalIgnoreCase);
				}
				return m_Texts;
			}
		}
	}
}

namespace Welririx.Core.AccessControl
{
	/// <summary>The signed-in user (sign-in is not rebuilt: the employee named in Web.config).</summary>
	[Serializable]
	public class User
	{
		public User(string employeeId) { Employee = new UserEmployee { EmployeeID = employeeId }; }
		public UserEmployee Employee { get; private set; }
	}

	/// <summary>The employee behind a user.</summary>
	[Serializable]
	public class UserEmployee
	{
		public string EmployeeID { get; set; }
	}
}

namespace Welririx.Core.Business
{
	/// <summary>A business component.</summary>
	public interface IComponent { }

	/// <summary>The components an applet holds, by id.</summary>
	public class ComponentList
	{
		private readonly Dictionary<string, IComponent> m_Items = new Dictionary<string, IComponent>();
		public void Add(IComponent component, string id) { m_Items[id] = component; }
		public IComponent GetByID(string id)
		{
			IComponent component;
			return m_Items.TryGetValue(id, out component) ? component : null;
		}
	}
}
