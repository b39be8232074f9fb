// Stand-in for the Welririx platform's web engine, which is not here: it opens applets by moniker,
// shows their views through ASP.NET in this application domain, lets a caller type, select grid rows,
// answer message boxes and click, and reports what each screen shows as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	public class AppletHost : MarshalByRefObject
	{
		/// <summary>State key of the infoviewer tab shown.</summary>
		public const string ActiveTab = "Host.ActiveTab";

		private readonly List<VisualApplet> m_Stack = new List<VisualApplet>();
		private readonly Dictionary<VisualApplet, EventDelegate> m_Callbacks = new Dictionary<VisualApplet, EventDelegate>();
		private readonly Queue<KeyValuePair<VisualApplet, Func<Result>>> m_Actions = new Queue<KeyValuePair<VisualApplet, Func<Result>>>();
		private readonly List<string> m_Messages = new List<string>();
		/// <summary>The change handlers of the lists of the screen shown, by control id.</summary>
		private readonly Dictionary<string, string> m_Changes = new Dictionary<string, string>();
		private VisualApplet m_Target;
		private Func<Result> m_Action;
		private string m_sScreen;

		public AppletHost() { Instance = this; }

		public static AppletHost Instance { get; private set; }

		public override object InitializeLifetimeService() { return null; }

		/// <summary>Starts ASP.NET over the web root and returns the host inside it.</summary>
		public static AppletHost Start(string webRoot, string databasePath)
		{
			AppletHost host = (AppletHost)ApplicationHost.CreateApplicationHost(typeof(AppletHost), "/", Path.GetFullPath(webRoot));
			host.UseDatabase(databasePath);
			return host;
		}

		public void UseDatabase(string path) { Database.Path = Path.GetFullPath(path); }

		/// <summary>Runs a statement on the database, as the batch manager or a data load would.</summary>
		public int Sql(string sql) { return Database.Execute(sql); }

		/// <summary>The first value a query returns, as text.</summary>
		public string Scalar(string sql)
		{
			System.Data.DataTable table = Database.Query(sql);
			return table.Rows.Count == 0 ? null : Converter.CastToString(table.Rows[0][0]);
		}

		private VisualApplet Top { get { return m_Stack.LastOrDefault(); } }

		#region What the user does

		/// <summary>Opens an applet by moniker as the menu would and calls its start.</summary>
		public string Open(string moniker, string start, params object[] args)
		{
			m_Stack.Clear();
			VisualApplet applet = (VisualApplet)ServerApplication.NewComponent(moniker, null);
			m_Stack.Add(applet);
			Record(applet.SetDefaultValues());
			Record(Call(applet, start, args));
			return Do(applet, null);
		}

		/// <summary>Types a value into a control of the applet on top; a list that names a handler calls it, as its change would.</summary>
		public string Type(string controlId, object value)
		{
			string id = Resolve(null, controlId, false), handler;
			Top.Values[id] = value;
			return m_Changes.TryGetValue(id, out handler) ? Do(Top, () => Call(Top, handler)) : null;
		}

		/// <summary>Clicks a button, a tab or an edit box's popup button.</summary>
		public string Click(string controlId)
		{
			return Do(Top, () =>
			{
				VisualApplet applet = Top;
				Control control = Find(applet.LivePage, controlId);
				if (control == null) return new Result(this, 1, ResultSeverity.Error, "No control " + controlId + " on the screen.");
				applet.VContext.SourceID = control.ClientID;
				if (control is TabPage) return ClickTab(applet, (TabPage)control);
				string handler = control is EditBox ? ((EditBox)control).PopupHandler : ((Controls.Button)control).Handler;
				return handler == "Select" ? CloseChild(applet) : Call(applet, handler);
			});
		}

		private static Result ClickTab(VisualApplet applet, TabPage tab)
		{
			applet.VContext.SourceID = tab.Parent.ClientID;
			return Call(applet, tab.Handler, tab.ID);
		}

		public string SelectRow(string gridId, int row)
		{
			return Do(Top, () =>
			{
				GridState state = StateOf(Top, (Grid)Find(Top.LivePage, gridId));
				state.Fill();
				state.SelectedRows.Clear();
				state.SelectedRows.Add(state.Rows[row]);
				return Result.Success;
			});
		}

		/// <summary>Answers the message box that waits for an answer.</summary>
		public string Answer(string button)
		{
			return Do(Top, () =>
			{
				EventDelegate callback = Top.PendingAnswer;
				Top.PendingAnswer = null;
				return callback == null ? Result.Success : callback(button);
			});
		}

		/// <summary>Sorts a paged grid by a column.</summary>
		public string Sort(string gridId, string field, bool ascending)
		{
			return Do(Top, () =>
			{
				FreeFormPager pager = (FreeFormPager)StateOf(Top, (Grid)Find(Top.LivePage, gridId)).Source;
				pager.CurrentSort = new[] { new SortEntry { Field = field, Direction = ascending ? OrderByDirection.Ascending : OrderByDirection.Descending } };
				return Result.Success;
			});
		}

		/// <summary>Calls a public method of the applet on top, as the engine would (Next, Previous...).</summary>
		public string Invoke(string method, params object[] args)
		{
			return Do(Top, () => Call(Top, method, args));
		}

		/// <summary>A public property of the applet on top, as text.</summary>
		public string Property(string name) { return Converter.CastToString(Top.GetType().GetProperty(name).GetValue(Top, null)); }

		#endregion

		#region Running applets

		internal Result OpenChild(VisualApplet parent, string moniker, EventDelegate onClose, object[] args)
		{
			VisualApplet child = ServerApplication.NewComponent(moniker, null) as VisualApplet;
			if (child == null) return new Result(parent, 1, ResultSeverity.Error, "No applet " + moniker);
			m_Stack.Add(child);
			m_Callbacks[child] = onClose;
			Result result = child.SetDefaultValues();
			return result + Call(child, "InitView", args);
		}

		private Result CloseChild(VisualApplet child)
		{
			GridState state = StateOf(child, All<Grid>(child.LivePage).First());
			m_Stack.Remove(child);
			EventDelegate callback = m_Callbacks[child];
			if (callback != null) m_Actions.Enqueue(new KeyValuePair<VisualApplet, Func<Result>>(Top, () => callback(state)));
			return Result.Success;
		}

		/// <summary>Calls the applet's public method with the arguments that fit it.</summary>
		private static Result Call(VisualApplet applet, string name, params object[] args)
		{
			foreach (MethodInfo method in applet.GetType().GetMethods().Where(m => m.Name == name))
			{
				ParameterInfo[] parameters = method.GetParameters();
				object[] values = args;
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(object[])) values = new object[] { args };
				else if (parameters.Length != args.Length || parameters.Where((p, i) => args[i] != null && !p.ParameterType.IsInstanceOfType(args[i])).Any()) continue;
				try
				{
					return method.Invoke(applet, values) as Result ?? Result.Success;
				}
				catch (TargetInvocationException ex)
				{
					return new Result(applet, -1, ResultSeverity.Critical, ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
				}
			}
			return new Result(applet, -1, ResultSeverity.Critical, "No method " + name + " for these arguments.");
		}

		/// <summary>Runs an action inside a request of the applet's view, then shows whatever is on top.</summary>
		private string Do(VisualApplet applet, Func<Result> action)
		{
			m_Actions.Enqueue(new KeyValuePair<VisualApplet, Func<Result>>(applet, action));
			while (m_Actions.Count > 0)
			{
				KeyValuePair<VisualApplet, Func<Result>> next = m_Actions.Dequeue();
				if (m_Stack.Contains(next.Key) && next.Key.ViewUrl != null) Request(next.Key, next.Value);
			}
			for (int i = 0; i < 3 && Top != null && Top.ViewUrl != null && (!Top.ViewShown || m_Target != Top); i++) Request(Top, null);
			if (Top == null || Top.ViewUrl == null) m_sScreen = "(no view)\n";
			StringBuilder text = new StringBuilder(m_sScreen);
			foreach (string message in m_Messages) text.AppendLine(message);
			m_Messages.Clear();
			return text.ToString();
		}

		private void Request(VisualApplet applet, Func<Result> action)
		{
			m_Target = applet;
			m_Action = action;
			m_sScreen = "";
			m_Changes.Clear();
			ViewRequest request = new ViewRequest(applet.ViewUrl.TrimStart('/'));
			HttpRuntime.ProcessRequest(request);
			request.Done.WaitOne();
			if (m_sScreen.Length == 0)
			{
				string page = Regex.Replace(Regex.Replace(request.Output.ToString(), "<[^>]+>", " "), @"\s+", " ");
				m_sScreen = "(view failed) " + applet.ViewUrl + ": " + page.Substring(Math.Max(0, page.IndexOf("Error 500")), Math.Min(400, page.Length - Math.Max(0, page.IndexOf("Error 500")))) + "\n";
			}
			applet.LivePage = null;
			foreach (ClientCommand command in applet.Commands) { string line = command.Describe(); if (line != null) m_Messages.Add(line); }
			applet.Commands.Clear();
		}

		private void Record(Result result)
		{
			if (!result.IsSuccess) m_Messages.AddRange(result.Messages.Where(m => m.Length > 0).Select(m => "Error: " + m));
		}

		private class ViewRequest : SimpleWorkerRequest
		{
			private readonly string m_sPath;
			public readonly StringWriter Output;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);

			public ViewRequest(string path) : this(path, new StringWriter()) { }
			private ViewRequest(string path, StringWriter output) : base(path, "", output) { m_sPath = path; Output = output; }

			public override string GetUriPath() { return "/" + m_sPath; }
			public override string GetFilePath() { return "/" + m_sPath; }
			public override string GetPathInfo() { return ""; }
			public override string GetRawUrl() { return "/" + m_sPath; }
			public override void EndOfRequest() { base.EndOfRequest(); Done.Set(); }
		}

		#endregion

		#region The page's side

		/// <summary>The page binds itself to its applet: sub-views, first-show load, then the pending action.</summary>
		internal void Bind(Controls.Page page)
		{
			VisualApplet applet = m_Target;
			page.Applet = applet;
			applet.LivePage = page;
			foreach (KeyValuePair<string, string> view in applet.SubViews.ToList()) LoadInto(page, view.Key, view.Value);
			foreach (Control control in All<Control>(page).Where(c => c.ID != null && applet.Visible.ContainsKey(c.ID))) control.Visible = applet.Visible[control.ID];
			foreach (EditBox box in All<EditBox>(page).Where(b => b.DataField != null && applet.Values.ContainsKey(b.ID)).ToList())
			{
				// What the user typed into a bound box goes into its property, by the box's data type.
				object target = applet.CompList.GetByID(box.DataMember), value = GetValue(applet, box.ID, false);
				PropertyInfo property = GridState.PropertyOf(ref target, box.DataField);
				property.SetValue(target, "".Equals(value) ? Empty(property.PropertyType) : Convert.ChangeType(value, property.PropertyType), null);
				applet.Values.Remove(box.ID);
			}
			if (!applet.ViewShown)
			{
				applet.ViewShown = true;
				Record(applet.InitialLoad());
				// A tab pane shows its first tab when the window opens.
				TabPage first = All<TabPane>(page).Select(p => p.Controls.OfType<TabPage>().FirstOrDefault()).FirstOrDefault();
				if (first != null) Record(ClickTab(applet, first));
			}
			Func<Result> action = m_Action;
			m_Action = null;
			if (action != null) Record(action());
		}

		internal static Result LoadSubView(VisualApplet applet, string containerId, string url)
		{
			applet.SubViews.RemoveAll(v => v.Key == containerId);
			applet.SubViews.Add(new KeyValuePair<string, string>(containerId, url));
			if (applet.LivePage != null && !LoadInto(applet.LivePage, containerId, url))
				return new Result(applet, 1, ResultSeverity.Error, "No container " + containerId + " for " + url);
			return Result.Success;
		}

		private static bool LoadInto(System.Web.UI.Page page, string containerId, string url)
		{
			Control container = Find(page, containerId);
			if (container == null) return false;
			container.Controls.Clear();
			Control view = page.LoadControl("~" + url);
			view.ID = "uc" + containerId;
			container.Controls.Add(view);
			return true;
		}

		/// <summary>Puts the applet's values and enabled states into the controls before they render.</summary>
		internal void Apply(Controls.Page page)
		{
			VisualApplet applet = page.Applet;
			string activeTab = Converter.CastToString(applet.GetStateValue(ActiveTab));
			List<Control> controls = All<Control>(page).Where(c => c.ID != null).ToList();
			foreach (Control control in controls) applet.Visible[control.ID] = control.Visible;
			foreach (Control control in controls)
			{
				object value;
				if (applet.Values.TryGetValue(control.ID, out value) && !(value is GridState))
				{
					string text = Text(control, value);
					if (control is ITextControl) ((ITextControl)control).Text = text;
					if (control is System.Web.UI.WebControls.CheckBox) ((System.Web.UI.WebControls.CheckBox)control).Checked = Convert.ToBoolean(value);
					if (control is ListControl) ((ListControl)control).SelectedValue = text;
				}
				bool enabled;
				if (applet.Enabled.TryGetValue(control.ID, out enabled) && control is WebControl) ((WebControl)control).Enabled = enabled;
				if (control is TabPage && activeTab != control.ID) control.Visible = false;
				if (control is Grid) StateOf(applet, (Grid)control).Fill();
				if (control is Controls.RadioButtonList && ((Controls.RadioButtonList)control).Handler != null) m_Changes[control.ID] = ((Controls.RadioButtonList)control).Handler;
				EditBox box = control as EditBox;
				if (box == null || applet.Values.ContainsKey(box.ID)) continue;
				if (box.DataField != null)
				{
					object target = applet.CompList.GetByID(box.DataMember);
					PropertyInfo property = GridState.PropertyOf(ref target, box.DataField);
					object bound = property == null ? null : property.GetValue(target, null);
					box.Text = bound == null || bound.Equals(Empty(bound.GetType())) ? "" : Text(box, bound);
				}
				else if (box.Text.Length > 0) applet.Values[box.ID] = box.Text;
			}
		}

		/// <summary>Writes what the screen shows as text.</summary>
		internal void Report(Controls.Page page)
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("== " + page.Applet.GetType().Name + " " + page.Request.Path);
			if (page.Applet.Title != null) text.AppendLine("Title: " + page.Applet.Title);
			Describe(page.Applet, page, text);
			m_sScreen = text.ToString();
		}

		private static void Describe(VisualApplet applet, Control control, StringBuilder text)
		{
			if (!control.Visible) return;
			WebControl web = control as WebControl;
			string state = web != null && !web.Enabled ? " (disabled)" : "";
			if (control is Grid)
			{
				GridState grid = StateOf(applet, (Grid)control);
				text.AppendLine("Grid " + control.ID + ": " + grid.Rows.Count + " rows");
				text.AppendLine("  | " + string.Join(" | ", grid.Columns.Select(c => c.HeaderText ?? c.ID)));
				foreach (GridState.GridRow row in grid.Rows) text.AppendLine("  | " + string.Join(" | ", row.Texts));
				return;
			}
			if (control is TabPane) text.AppendLine("Tabs: " + string.Join(" | ", control.Controls.OfType<TabPage>().Select(t => t.Title)));
			else if (control is Controls.Button) text.AppendLine("Button " + ((Controls.Button)control).Text + state);
			else if (control is EditBox || control is ListControl) text.AppendLine(control.ID + ": " + Clean(control is ListControl ? ((ListControl)control).SelectedValue : ((EditBox)control).Text) + state);
			else if (control is System.Web.UI.WebControls.CheckBox) text.AppendLine(control.ID + ": " + (((System.Web.UI.WebControls.CheckBox)control).Checked ? "[x]" : "[ ]") + state);
			else if (control is System.Web.UI.WebControls.Label && Clean(((ITextControl)control).Text).Length > 0) text.AppendLine(control.ID + ": " + Clean(((ITextControl)control).Text));
			if (control is ListControl) return;
			foreach (Control child in control.Controls) Describe(applet, child, text);
		}

		/// <summary>A value as its control shows it: dates by the edit box's data type.</summary>
		private static string Text(Control control, object value)
		{
			if (!(value is DateTime)) return Converter.CastToString(value);
			EditBox box = control as EditBox;
			return ((DateTime)value).ToString(box != null && box.DataType == "Date" ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm");
		}

		/// <summary>The value of a type that stands for none: "", 0, the least date.</summary>
		private static object Empty(Type type) { return type == typeof(string) ? "" : Activator.CreateInstance(type); }

		private static string Clean(string html)
		{
			return Regex.Replace(HttpUtility.HtmlDecode(html ?? ""), "<[^>]+>", "").Replace('\u00a0', ' ').Trim();
		}

		#endregion

		#region Controls and their values

		/// <summary>A control id from a decorated client id (the part after the last separator), or one that contains it.</summary>
		internal static string Resolve(Control root, string name, bool containing)
		{
			string id = IdOf(name);
			if (containing && root != null && Find(root, id) == null)
			{
				Control match = All<Control>(root).FirstOrDefault(c => c.ID != null && c.ID.Contains(id));
				if (match != null) id = match.ID;
			}
			return id;
		}

		internal static Control Find(Control root, string name)
		{
			if (root == null) return null;
			string id = IdOf(name);
			return All<Control>(root).FirstOrDefault(c => c.ID == id);
		}

		private static string IdOf(string name) { return name.Substring(name.LastIndexOf('_') + 1); }

		internal static IEnumerable<T> All<T>(Control root) where T : Control
		{
			if (root == null) yield break;
			foreach (Control child in root.Controls)
			{
				if (child is T) yield return (T)child;
				foreach (T inner in All<T>(child)) yield return inner;
			}
		}

		private static GridState StateOf(VisualApplet applet, Grid grid)
		{
			object value;
			GridState state = applet.Values.TryGetValue(grid.ID, out value) ? (GridState)value : new GridState();
			applet.Values[grid.ID] = state;
			state.Columns = grid.Columns.ToList();
			if (grid.Data != null) state.Source = grid.Data;
			if (grid.DataMember != null) state.Source = applet.CompList.GetByID(grid.DataMember);
			return state;
		}

		/// <summary>A control's value: typed for edit boxes, bool for check boxes, GridState for grids.</summary>
		internal static object GetValue(VisualApplet applet, string name, bool containing)
		{
			string id = Resolve(applet.LivePage, name, containing);
			Control control = Find(applet.LivePage, id);
			object value;
			bool has = applet.Values.TryGetValue(id, out value);
			if (control is Grid) return StateOf(applet, (Grid)control);
			if (control is System.Web.UI.WebControls.CheckBox) return has ? Convert.ToBoolean(value) : ((System.Web.UI.WebControls.CheckBox)control).Checked;
			if (control is ListControl) return has ? value : ((ListControl)control).SelectedValue;
			EditBox box = control as EditBox;
			if (box == null) return has ? value : null;
			string text = has ? Text(box, value) : box.Text;
			if (text.Trim().Length == 0) return "";
			if (box.DataType == "Date") return DateTime.Parse(text).Date;
			if (box.DataType == "DateTime") return DateTime.Parse(text);
			if (box.DataType == "Integer") return int.Parse(text);
			return text;
		}

		#endregion
	}
}
