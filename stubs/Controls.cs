// Stand-in for the Welririx platform (Welririx.UI.Web.Controls): the pages and web controls of the
// applets' views, as subclasses of System.Web.UI.WebControls types so that ASP.NET renders them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A view of an applet: it binds itself to its applet when it loads.</summary>
	public class Page : System.Web.UI.Page
	{
		public VisualApplet Applet { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AppletHost.Instance.Bind(this);
		}

		protected override void OnPreRender(EventArgs e)
		{
			AppletHost.Instance.Apply(this);
			base.OnPreRender(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			AppletHost.Instance.Report(this);
			base.Render(writer);
		}

		/// <summary>Sends a command to the browser.</summary>
		public Result AddCommand(ClientCommand command)
		{
			CmdSetInternalButtonDisabled button = command as CmdSetInternalButtonDisabled;
			CmdSetControlAttribute attribute = command as CmdSetControlAttribute;
			if (button != null) Applet.Enabled[button.ButtonID] = !button.Disabled;
			else if (attribute != null && attribute.Attribute.ToLower() == "enabled") Applet.Enabled[AppletHost.Resolve(null, attribute.ControlID, false)] = Convert.ToBoolean(attribute.Value);
			else Applet.Commands.Add(command);
			return Result.Success;
		}
	}

	public class InfoViewerPage : Page { }

	public class Label : System.Web.UI.WebControls.Label { }

	public class CheckBox : System.Web.UI.WebControls.CheckBox { }

	public class DropDownBox : DropDownList { }

	/// <summary>
	/// A text box; DataType "DateTime" or "Integer" types its value, CommonID makes it a search criterion,
	/// DataMember (a component list id) and DataField (a property path) bind it to a component.
	/// </summary>
	public class EditBox : TextBox
	{
		public bool Required { get; set; }
		public string DataType { get; set; }
		public string CommonID { get; set; }
		public string DataMember { get; set; }
		public string DataField { get; set; }
		/// <summary>In a search range: the upper or lower bound.</summary>
		public bool Upper { get; set; }
		public bool Lower { get; set; }
		/// <summary>The applet handler its popup button calls.</summary>
		public string PopupHandler { get; set; }
	}

	/// <summary>A button that calls the applet handler it names.</summary>
	public class Button : System.Web.UI.WebControls.Button
	{
		public string Handler { get; set; }
	}

	/// <summary>A bar of buttons; it holds buttons only.</summary>
	public class NavigationBar : Panel
	{
		protected override void AddParsedSubObject(object obj)
		{
			if (obj is Button) base.AddParsedSubObject(obj);
		}
	}

	/// <summary>A radio button list; a change of it calls the applet handler it names.</summary>
	public class RadioButtonList : System.Web.UI.WebControls.RadioButtonList
	{
		public string Handler { get; set; }
	}

	public class GroupArea : Panel
	{
		public enum AutoLayoutStyle { Vertical, Horizontal }
		public AutoLayoutStyle LayoutStyle { get; set; }
		public bool IndentAutoLayout { get; set; }
		public bool FollowsBottomEdge { get; set; }
		public bool Expands { get; set; }
	}

	public class TextTemplate : Panel { }
	public class TabPane : Panel { }

	/// <summary>A tab; clicking it calls its handler with its id.</summary>
	public class TabPage : Panel
	{
		public string Handler { get; set; }
		public string Title { get; set; }
	}

	public class UserControlContainer : Panel { }
	public class SearchRange : Panel { }
	public class SearchGridLayout : Panel { }

	/// <summary>A grid column: CommonID is its SQL column ("Table.Column"), DataField a property of bound components.</summary>
	public class GridColumn : WebControl
	{
		public string CommonID { get; set; }
		public string DataField { get; set; }
		public string HeaderText { get; set; }
	}

	/// <summary>A grid: its columns, the FROM clause it is searched from and the component list id it is bound to.</summary>
	[ParseChildren(false)]
	public class Grid : WebControl
	{
		public string From { get; set; }
		public string DataMember { get; set; }
		public object Data { get; private set; }

		public IEnumerable<GridColumn> Columns { get { return Controls.OfType<GridColumn>(); } }

		public Result AddData(object data)
		{
			Data = data;
			return Result.Success;
		}
	}

	/// <summary>What a grid holds: its columns, rows and the rows the user selected.</summary>
	public class GridState
	{
		public class GridCell
		{
			public object Value { get; set; }
		}

		public class GridCells
		{
			private readonly Dictionary<string, GridCell> m_ByCommonID = new Dictionary<string, GridCell>();
			private readonly Dictionary<string, GridCell> m_ByID = new Dictionary<string, GridCell>();
			public GridCell this[string commonId] { get { return m_ByCommonID[commonId]; } }
			public GridCell GetByInternalColumnID(string id) { return m_ByID[id]; }
			public void Add(GridColumn column, object value)
			{
				GridCell cell = new GridCell { Value = value };
				m_ByID[column.ID] = cell;
				m_ByCommonID[column.CommonID ?? column.ID] = cell;
			}
		}

		public class GridRow
		{
			public GridRow() { Cells = new GridCells(); Texts = new List<string>(); }
			public GridCells Cells { get; private set; }
			public List<string> Texts { get; private set; }
		}

		public GridState()
		{
			Columns = new List<GridColumn>();
			Rows = new List<GridRow>();
			SelectedRows = new List<GridRow>();
		}

		public List<GridColumn> Columns { get; set; }
		public List<GridRow> Rows { get; private set; }
		public List<GridRow> SelectedRows { get; private set; }
		public object Source { get; set; }

		public Result AddData(DataTable table)
		{
			Source = table;
			return Result.Success;
		}

		/// <summary>Builds the rows from the source: a table, a pager or bound components.</summary>
		public void Fill()
		{
			Rows.Clear();
			Core.Data.Paging.FreeFormPager pager = Source as Core.Data.Paging.FreeFormPager;
			DataTable table = pager != null ? pager.GetPage() : Source as DataTable;
			IEnumerable items = table != null ? table.Rows : Source as IEnumerable;
			if (items == null) return;
			foreach (object item in items)
			{
				GridRow row = new GridRow();
				foreach (GridColumn column in Columns)
				{
					object value = ValueOf(item, column);
					row.Cells.Add(column, value);
					row.Texts.Add(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm") : Converter.CastToString(value));
				}
				Rows.Add(row);
			}
		}

		private static object ValueOf(object item, GridColumn column)
		{
			DataRow row = item as DataRow;
			if (row != null)
			{
				string name = new[] { column.ID, column.DataField, column.CommonID }.FirstOrDefault(n => n != null && row.Table.Columns.Contains(n));
				return name == null ? null : row[name];
			}
			PropertyInfo property = PropertyOf(ref item, column.DataField ?? column.ID);
			return property == null ? null : property.GetValue(item, null);
		}

		/// <summary>The last property of a path ("BillType.BillType", interface members too), and the object that holds it.</summary>
		internal static PropertyInfo PropertyOf(ref object target, string path)
		{
			PropertyInfo property = null;
			foreach (string part in path.Split('.'))
			{
				if (property != null) target = property.GetValue(target, null);
				if (target == null) return null;
				property = target.GetType().GetProperty(part) ?? (property != null ? property.PropertyType : target.GetType()).GetProperty(part);
			}
			return property;
		}
	}

	/// <summary>Builds controls at run time under a parent control.</summary>
	public class DynamicGUI
	{
		public enum ControlAlignment { Left, Right, HorizontalCenter }

		private readonly Control m_DefaultParent;
		private Control m_Parent;

		public DynamicGUI(Control parent) { m_DefaultParent = m_Parent = parent; }

		public void SetToDefaultParent() { m_Parent = m_DefaultParent; }
		public void SetParent(string id) { m_Parent = AppletHost.Find(m_DefaultParent, id) ?? m_Parent; }

		public Result AddGroupArea(GroupArea area)
		{
			m_Parent.Controls.Add(area);
			return Result.Success;
		}

		public Result AddTextTemplate(string id, string template, int width, bool wrap)
		{
			m_Parent.Controls.Add(new TextTemplate { ID = id, Width = width });
			return Result.Success;
		}

		public Result AddLabel(string id, string text, string cssClass, bool bold, ControlAlignment alignment, bool wrap, int xMargin, string toolTip, bool visible = true)
		{
			m_Parent.Controls.Add(new Label { ID = id, Text = text, ToolTip = toolTip, Visible = visible });
			return Result.Success;
		}
	}
}
