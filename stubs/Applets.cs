// Stand-in for the Welririx platform (Welririx.UI.Web, .Events): the applet base classes, the client
// commands and the event delegate. An applet keeps its state, control values and components here;
// the applet host (AppletHost.cs) shows its views through ASP.NET and drives it as the web engine would.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
	/// <summary>A handler the platform calls back with the values it collected.</summary>
	public delegate Result EventDelegate(params object[] args);
}

namespace Welririx.UI.Web
{
	/// <summary>The context of the current event.</summary>
	public class ViewerContext
	{
		/// <summary>The client id of the control that raised the event.</summary>
		public string SourceID { get; set; }
	}

	/// <summary>A command sent to the browser.</summary>
	public abstract class ClientCommand
	{
		public abstract string Describe();
	}

	public class CmdSetFocus : ClientCommand
	{
		public CmdSetFocus(string controlId) { ControlID = controlId; }
		public string ControlID { get; private set; }
		public override string Describe() { return "Focus: " + ControlID; }
	}

	public class CmdShowMessageBox : ClientCommand
	{
		public enum MessageBoxType { Information, Warning, Stop }
		public enum MessageBoxButton { OK, YesNo }

		public CmdShowMessageBox(string message, string caption, MessageBoxType type, EventDelegate callback)
		{
			Message = message; Caption = caption; Type = type; Callback = callback;
		}
		public string Message { get; private set; }
		public string Caption { get; private set; }
		public MessageBoxType Type { get; private set; }
		public EventDelegate Callback { get; private set; }
		public override string Describe() { return "MessageBox (" + Type + ") " + (Caption != null ? Caption + ": " : "") + Message; }
	}

	public class CmdSetInternalButtonDisabled : ClientCommand
	{
		public CmdSetInternalButtonDisabled(string buttonId, bool disabled) { ButtonID = buttonId; Disabled = disabled; }
		public string ButtonID { get; private set; }
		public bool Disabled { get; private set; }
		public override string Describe() { return null; }
	}

	public class CmdSetControlAttribute : ClientCommand
	{
		public CmdSetControlAttribute(string controlId, string attribute, object value) { ControlID = controlId; Attribute = attribute; Value = value; }
		public string ControlID { get; private set; }
		public string Attribute { get; private set; }
		public object Value { get; private set; }
		public override string Describe() { return null; }
	}

	public class CmdSetValidationMsg : ClientCommand
	{
		public CmdSetValidationMsg(string controlId, string message) { ControlID = controlId; Message = message; }
		public string ControlID { get; private set; }
		public string Message { get; private set; }
		public override string Describe() { return "Validation " + ControlID + ": " + Message; }
	}

	/// <summary>An applet with views: its state, control values, components and commands.</summary>
	public class VisualApplet
	{
		private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
		private readonly ComponentList m_CompList = new ComponentList();
		private readonly ViewerContext m_VContext = new ViewerContext();
		private Controls.Page m_DetachedPage;

		/// <summary>Control values by control id.</summary>
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		/// <summary>Visibility the applet gave controls, kept between requests, by control id.</summary>
		public readonly Dictionary<string, bool> Visible = new Dictionary<string, bool>();
		/// <summary>Enabled state set by commands, by control id.</summary>
		public readonly Dictionary<string, bool> Enabled = new Dictionary<string, bool>();
		/// <summary>User controls loaded into containers and tab pages, by container id.</summary>
		public readonly List<KeyValuePair<string, string>> SubViews = new List<KeyValuePair<string, string>>();
		/// <summary>Commands and messages issued since the host last showed the screen.</summary>
		public readonly List<ClientCommand> Commands = new List<ClientCommand>();

		public string ViewUrl { get; set; }
		public bool ViewShown { get; set; }
		public string Title { get; set; }
		public Controls.Page LivePage { get; set; }
		public EventDelegate PendingAnswer { get; set; }

		protected const string StringDefault = "";
		protected const int IntDefault = 0;

		protected internal virtual string PageUrl { get { return null; } }
		protected string PagePath { get { return "/Views"; } }
		protected User CurrentUser { get { return new User(ConfigurationManager.AppSettings["EmployeeID"]); } }
		protected internal ComponentList CompList { get { return m_CompList; } }
		protected internal ViewerContext VContext { get { return m_VContext; } }

		/// <summary>The page that receives client commands.</summary>
		protected Controls.Page Page
		{
			get { return LivePage ?? (m_DetachedPage ?? (m_DetachedPage = new Controls.Page { Applet = this })); }
		}

		protected internal virtual Result SetDefaultValues() { return Result.Success; }
		protected internal virtual void CleanUpStateSettings() { m_State.Clear(); }
		protected internal virtual Result InitialLoad() { return Result.Success; }
		public virtual Result InitView() { return Result.Success; }

		protected IComponent NewComponent(string moniker, User user) { return ServerApplication.NewComponent(moniker, user) as IComponent; }
		protected T NewComponent<T>() { return ServerApplication.NewComponent<T>(); }

		protected void SaveStateValue(string key, object value) { m_State[key] = value; }
		protected internal object GetStateValue(string key) { object value; return m_State.TryGetValue(key, out value) ? value : null; }
		protected void ClearStateValue(string key) { m_State.Remove(key); }

		/// <summary>Finds a control of the view shown, user controls included.</summary>
		protected Control FindControl(string id) { return AppletHost.Find(LivePage, id); }

		/// <summary>The client id of a control of the view shown.</summary>
		protected string GetDecoratedName(string id)
		{
			Control control = FindControl(id);
			return control != null ? control.ClientID : id;
		}

		protected object GetControlValue(string id) { return AppletHost.GetValue(this, id, false); }
		protected object GetControlValueContaining(string idPart) { return AppletHost.GetValue(this, idPart, true); }
		protected T GetControlValContaining<T>(string idPart) { return (T)AppletHost.GetValue(this, idPart, true); }

		protected Result SetControlValue(string id, object value)
		{
			Values[AppletHost.Resolve(LivePage, id, false)] = value;
			return Result.Success;
		}

		protected Result SetControlValueContaining(string idPart, object value)
		{
			Values[AppletHost.Resolve(LivePage, idPart, true)] = value;
			return Result.Success;
		}

		protected Result SetControlAttribute(string id, string attribute, string clientAttribute, string value)
		{
			return Page.AddCommand(new CmdSetControlAttribute(id, clientAttribute, bool.Parse(value)));
		}

		/// <summary>Shows another view; it is loaded afresh.</summary>
		protected Result SetViewPage(string url)
		{
			ViewUrl = url;
			ViewShown = false;
			Values.Clear();
			Enabled.Clear();
			Visible.Clear();
			SubViews.Clear();
			return Result.Success;
		}

		/// <summary>Loads a user control into a container of the view.</summary>
		protected Result SwapView(string containerId, string url)
		{
			return AppletHost.LoadSubView(this, AppletHost.Resolve(LivePage, containerId, true), url);
		}

		protected Result CallChildApplet(string appletMoniker, EventDelegate onClose, params object[] args)
		{
			return AppletHost.Instance.OpenChild(this, appletMoniker, onClose, args);
		}

		/// <summary>Checks that every required edit box of the view has a value.</summary>
		protected bool ValidatePageControls()
		{
			bool valid = true;
			foreach (EditBox box in AppletHost.All<EditBox>(LivePage).Where(b => b.Required && b.Visible))
			{
				if (Converter.CastToString(GetControlValue(box.ID)).Trim().Length == 0)
				{
					valid = false;
					Commands.Add(new CmdSetValidationMsg(box.ID, "A value is required."));
				}
			}
			return valid;
		}

		protected Result LoadLocalString(ref string value, string messageId)
		{
			return ServerApplication.Strings.LoadLocalString(ref value, this, messageId);
		}

		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, string caption = null, string controlId = null, EventDelegate callback = null)
		{
			return Page.AddCommand(new CmdShowMessageBox(message, caption, type, callback));
		}

		protected Result OpenMessageBox(string message, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			PendingAnswer = callback;
			return Page.AddCommand(new CmdShowMessageBox(message, "Yes / No", CmdShowMessageBox.MessageBoxType.Information, callback));
		}
	}

	/// <summary>An applet shown inside the platform's search frame.</summary>
	public class SearchApplet : VisualApplet
	{
		public const string FrameUrl = "/Search/SearchFrame.aspx";
		public const string FrameContainer = "uccSearch";

		public bool SearchOnLoad { get; private set; }

		protected Result InitView(bool isPopup, bool searchOnLoad, string url)
		{
			SearchOnLoad = searchOnLoad;
			return InitView(isPopup, url);
		}

		protected Result InitView(bool isPopup, string url)
		{
			Result result = SetViewPage(FrameUrl);
			SubViews.Add(new KeyValuePair<string, string>(FrameContainer, url));
			return result;
		}

		protected internal override Result InitialLoad()
		{
			return SearchOnLoad ? PerformSearch() : Result.Success;
		}

		public virtual Result PerformSearch() { return PerformSearch(new DBOperativeCollection(), false); }

		/// <summary>Fills the view's grid from the database: its columns, the criteria entered and the filter.</summary>
		protected Result PerformSearch(DBOperativeCollection filter, bool distinct)
		{
			Grid grid = AppletHost.All<Grid>(LivePage).FirstOrDefault();
			if (grid == null) return new Result(this, 1, ResultSeverity.Error, "No grid in the search view.");
			List<object> args = new List<object>();
			List<string> where = new List<string> { filter.ToSql(args) };
			foreach (EditBox box in AppletHost.All<EditBox>(LivePage).Where(b => !string.IsNullOrEmpty(b.CommonID)))
			{
				object value = GetControlValue(box.ID);
				if (box.Upper && value is DateTime && ((DateTime)value).TimeOfDay.Ticks == 0) value = ((DateTime)value).AddDays(1).AddSeconds(-1);
				if (Converter.CastToString(value).Trim().Length > 0)
					where.Add(box.CommonID + (box.Upper ? " <= " : box.Lower ? " >= " : " = ") + Database.Arg(args, value));
			}
			string sql = "SELECT " + (distinct ? "DISTINCT " : "") + string.Join(", ", grid.Columns.Select(c => c.CommonID + " AS [" + c.ID + "]"))
				+ " FROM " + grid.From + " WHERE " + string.Join(" AND ", where);
			return grid.AddData(Database.Query(sql, args.ToArray()));
		}

		protected Result SetViewTabTitle(string title)
		{
			Title = title;
			return Result.Success;
		}
	}

	/// <summary>An applet that shows one record in its own window, with tabs.</summary>
	public class InfoViewerApplet : VisualApplet
	{
		private string m_sCompListID;

		protected bool PerformToWindow { get; set; }

		protected Result InitInfoViewer(int key, string compListId)
		{
			m_sCompListID = compListId;
			return Result.Success;
		}

		protected Result OpenWindow(string url, int width, int height) { return SetViewPage(url); }

		/// <summary>Loads a tab page's user control and shows that tab.</summary>
		protected Result FillTab(string tabPaneId, string tabPageId, string url)
		{
			Result result = AppletHost.LoadSubView(this, AppletHost.Resolve(LivePage, tabPageId, true), url);
			SaveStateValue(AppletHost.ActiveTab, AppletHost.Resolve(LivePage, tabPageId, true));
			return result;
		}

		public virtual Result InfoNextButtonClicked(object key, bool windowClosed) { return ShowRecord(key); }
		public virtual Result InfoPreviousButtonClicked(object key, bool windowClosed) { return ShowRecord(key); }

		/// <summary>Points the infoviewer's component at another key and loads it.</summary>
		private Result ShowRecord(object key)
		{
			object component = CompList.GetByID(m_sCompListID);
			component.GetType().GetProperty(m_sCompListID + "Key").SetValue(component, Converter.CastToInt(key), null);
			return (Result)component.GetType().GetMethod("LoadByKey").Invoke(component, null);
		}
	}

	/// <summary>An applet shown inside another program's frame, such as the batch manager's task calendar.</summary>
	public class ContainedVisualApplet : VisualApplet
	{
		public const string FrameUrl = "/TaskManager/TaskFrame.aspx";
		public const string FrameContainer = "uccTask";

		public int TaskKey { get; private set; }

		public Result InitViewEx(object key, string id, string config, int taskKey, EventDelegate onClose, bool showDateFields, bool requireDateFields)
		{
			TaskKey = taskKey;
			SaveStateValue("ShowDateFields", showDateFields);
			SaveStateValue("RequireDateFields", requireDateFields);
			Core.BatchProcessing.ICalendarBasedTaskApplet task = this as Core.BatchProcessing.ICalendarBasedTaskApplet;
			if (task != null) task.TaskConfig = config;
			Result result = SetViewPage(FrameUrl);
			SubViews.Add(new KeyValuePair<string, string>(FrameContainer, PageUrl));
			return result;
		}

		public virtual Result OnValidate() { return Result.Success; }

		/// <summary>The frame's Save: validates, then takes the task condition back.</summary>
		public Result OnClickSaveTask()
		{
			Result result = OnValidate();
			Core.BatchProcessing.ICalendarBasedTaskApplet task = this as Core.BatchProcessing.ICalendarBasedTaskApplet;
			if (result.IsSuccess && task != null)
			{
				object condition;
				result += task.GetCondition(TaskKey, out condition);
				if (result.IsSuccess) Commands.Add(new CmdShowMessageBox("Task condition saved.", "Task", CmdShowMessageBox.MessageBoxType.Information, null));
			}
			return result;
		}
	}
}
