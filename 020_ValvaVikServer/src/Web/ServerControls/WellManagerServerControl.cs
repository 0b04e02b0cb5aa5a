/*
 * Renders a web control that shows the current project's wells in a grid with a right-click
 * context menu. CreateChildControls adds the menu first, then registers the client script that
 * calls the menu and grid by their IDs, then builds the grid. It binds the grid only when
 * CurrentProject is set, so the project must be assigned before child controls are created.
 * GetWellsData turns each well from ProjectService into a DataTable row whose column names match
 * the grid columns' DataField values. The public handlers for rebind, data source, paging, filter,
 * sort and grouping copy event values onto the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ComponentArt.Web.UI;
using DRANEREL.Application.Project.Service;
using DRANEREL.Organization.Entity;
using Menu = ComponentArt.Web.UI.Menu;
using TextAlign = ComponentArt.Web.UI.TextAlign;

namespace ValvaVik.Server.Web.ServerControls
{
  /// <summary>
  /// The toolbox markup places the control under the tag name WellManager, not under the class
  /// name.
  /// </summary>
  [DefaultProperty("Text"), ToolboxData("<{0}:WellManager runat=server></{0}:WellManager>")]
  public class WellManagerServerControl : WebControl
  {

    #region Defines

    private Grid _gridWells;
    private Menu _menu;
    /// <summary>
    /// Backs CurrentProject and decides whether CreateChildControls binds any data.
    /// </summary>
    private DRANEREL.Project.Entity.Project _project;

    public DRANEREL.Project.Entity.Project CurrentProject
    {
      get { return _project; }
      set { _project = value; }
    }

    /// <summary>
    /// Queries ProjectService on every read with no caching. It returns null, not an empty
    /// sequence, when no project is set.
    /// </summary>
    public IEnumerable<DRANEREL.Well.Entity.Well> ProjectWellCollection
    {
      get
      {
        if (_project == null)
        {
          return null;
        }

        return ProjectService.GetWells(_project.ProjectID);
      }
    }

    private void RegisterScript()
    {
      // The page is taken from the current HTTP handler, so the cast throws if that handler is not
      // a Page.
      Page page = (Page)HttpContext.Current.CurrentHandler;
      // The key check stops the script block from being emitted twice on one page.
      if (!page.ClientScript.IsClientScriptBlockRegistered(typeof(BasePage), "WellGridExternal"))
      {
        // populateContextMenu clears GridContextMenu and adds three items whose IDs become the
        // action query value. gridWells_onContextMenu selects the clicked row, shows the menu and
        // stores the row as context data. contextClickHandler opens EditWells.aspx with the item
        // ID and the row's first data cell as WID. Trimming the trailing slash keeps the URL
        // single-slashed: an application path of "/" gives "/Admin/EditWells.aspx", and "/App"
        // gives "/App/Admin/EditWells.aspx".
        page.ClientScript.RegisterClientScriptBlock(typeof(BasePage), "WellGridExternal"
                  , "<script type=\"text/javascript\" language=\"JavaScript\">\n" +
                  "function populateContextMenu() {\n" +
                  "GridContextMenu.get_items().clear(); \n" +

                  "\nvar newItem = new ComponentArt.Web.UI.MenuItem();\n" +
                  "newItem.set_text('Edit Well Location');\n" +
                  "newItem.set_id('EditWellLocation');\n" +
                  "newItem.setProperty('ClientSideCommand', 'contextClickHandler(GridContextMenu.get_contextData(), GridContextMenu.SelectedItem)');" +
                  "GridContextMenu.get_items().add(newItem);\n" +

                 "\nnewItem = new ComponentArt.Web.UI.MenuItem();\n" +
                  "newItem.set_text('Edit Well Job Info');\n" +
                  "newItem.set_id('EditWellJobInfo');\n" +
                  "newItem.setProperty('ClientSideCommand', 'contextClickHandler(GridContextMenu.get_contextData(), GridContextMenu.SelectedItem)');" +
                  "GridContextMenu.get_items().add(newItem);\n" +

                 "\nnewItem = new ComponentArt.Web.UI.MenuItem();\n" +
                  "newItem.set_text('View Laterals');\n" +
                  "newItem.set_id('ViewLaterals');\n" +
                  "newItem.setProperty('ClientSideCommand', 'contextClickHandler(GridContextMenu.get_contextData(), GridContextMenu.SelectedItem)');" +
                  "GridContextMenu.get_items().add(newItem);\n" +

                 "\n }\n" +

                  "\nfunction gridWells_onContextMenu(sender, eventArgs) {\n" +
                  "     gridWells.select(eventArgs.get_item());\n" +
                  "     GridContextMenu.showContextMenu(eventArgs.get_event());\n" +
                  "     GridContextMenu.set_contextData(eventArgs.get_item());\n" +
                  "}\n" +

                 "\nfunction contextClickHandler(sender, eventArgs) {\n" +
                  "     window.open('" + this.Context.Request.ApplicationPath.TrimEnd('/') + "/Admin/EditWells.aspx?action='+ eventArgs.get_item().ID +'&WID=' + GridContextMenu.get_contextData().Data[0], 'MyProjects','width=500, height=500, title=0, status=0, menubar=0, resizable=1, scrollbars=1, toolbar=0, location=0, directories=0');\n" +
                  "}\n" +

                  "\nfunction OnSuccess(result) {\n" +
                  "    myDialog.set_contentUrl(result);\n" +
                  "    myDialog.show();\n" +
                  "}\n" +

                  "\nfunction OnError(result) {\n" +
                  "    alert(result.get_message());\n" +
                  "}\n" +

                  "\n</script>\n");
      }
    }


    protected void AddMenu()
    {
      //******** MENU ***********
      _menu = new Menu();
      // The script refers to the menu by this ID, so renaming it breaks the client functions.
      _menu.ID = "GridContextMenu";
      // With postbacks off, item clicks are handled only on the client by contextClickHandler.
      _menu.AutoPostBackOnSelect = false;
      _menu.AutoPostBackOnCheckChanged = false;
      // The menu's initial items come from this site-map file; populateContextMenu clears them on
      // the client and adds its own.
      _menu.SiteMapXmlFile = "~/Admin/WellManager.xml";
      _menu.ExpandSlide = SlideType.None;
      _menu.ExpandTransition = TransitionType.Strip;
      _menu.ExpandDelay = 250;
      _menu.CollapseSlide = SlideType.None;
      _menu.CollapseTransition = TransitionType.Strip;
      _menu.Orientation = GroupOrientation.Vertical;
      _menu.DefaultGroupCssClass = "MenuGroup";
      // Refers by LookId to the first ItemLook added below.
      _menu.DefaultItemLookId = "DefaultItemLook2";
      _menu.DefaultGroupItemSpacing = 1;
      // Unlike the grid's "~/images/" paths, this path is relative to the requesting page's URL.
      _menu.ImagesBaseUrl = "../images/";
      _menu.EnableViewState = false;
      _menu.ContextMenu = ContextMenuType.ButtonRight;

      // The handler reads eventArgs.get_item().ID as the action, so item IDs must be the action
      // names EditWells.aspx expects.
      _menu.ClientEvents.ItemSelect = new ClientEvent("contextClickHandler");

      var itemlook = new ItemLook();
      itemlook.LookId = "DefaultItemLook2";
      itemlook.CssClass = "MenuItem";
      itemlook.HoverCssClass = "MenuItemHover";
      itemlook.ExpandedCssClass = "MenuItemHover";
      itemlook.LeftIconWidth = 20;
      itemlook.LeftIconHeight = 18;
      itemlook.LabelPaddingLeft = 10;
      itemlook.LabelPaddingRight = 10;
      itemlook.LabelPaddingTop = 3;
      itemlook.LabelPaddingBottom = 4;
      _menu.ItemLooks.Add(itemlook);

      // The BreakItem look draws a 1 by 25 pixel separator image for any item that uses it.
      itemlook = new ItemLook();
      itemlook.LookId = "BreakItem";
      itemlook.ImageUrl = "break.gif";
      itemlook.CssClass = "MenuBreak";
      itemlook.ImageHeight = 1;
      itemlook.ImageWidth = 25;
      _menu.ItemLooks.Add(itemlook);

      //***** Container for the menu **
      HtmlTable table = new HtmlTable();
      // The menu gets its own one-cell table, added to this control before the grid's table, so
      // the menu renders first.
      table.Border = 0;
      HtmlTableRow tr = new HtmlTableRow();
      HtmlTableCell td = new HtmlTableCell();
      td.Controls.Add(_menu);
      tr.Controls.Add(td);
      table.Visible = true;
      table.Controls.Add(tr);
      this.Controls.Add(table);
    }
    #endregion

    #region  Create Controls

    /// <summary>
    /// The order is fixed: the menu is added before the script and the grid, and the grid's table
    /// is appended after the menu's. The grid's columns are defined before any data is bound to
    /// them.
    /// </summary>
    protected override void CreateChildControls()
    {
      AddMenu();
      // Registered here rather than in the constructor because the script builds its URL from
      // Context.Request, which needs a live request.
      RegisterScript();
      //******** GRID *********
      _gridWells = new Grid();
      // The client script selects rows through this ID.
      _gridWells.ID = "gridWells";
      _gridWells.AllowEditing = false;
      // With view state off, the grid keeps no rows across postbacks and shows data only when it
      // is bound again.
      _gridWells.EnableViewState = false;
      _gridWells.CssClass = "Grid";
      _gridWells.ShowHeader = true;
      _gridWells.ShowSearchBox = true;
      _gridWells.SearchTextCssClass = "GridHeaderText";
      _gridWells.AutoFocusSearchBox = false;
      _gridWells.SearchOnKeyPress = true;
      _gridWells.HeaderCssClass = "GridHeader";
      _gridWells.FooterCssClass = "GridFooter";
      _gridWells.GroupByCssClass = "GroupByCell";
      _gridWells.GroupByTextCssClass = "GroupByText";
      // For example, 40 wells show as pages of 15, 15 and 10 under the numbered pager.
      _gridWells.PageSize = 15;
      _gridWells.PagerStyle = GridPagerStyle.Numbered;
      _gridWells.PagerTextCssClass = "GridFooterText";
      _gridWells.PagerButtonWidth = 41;
      _gridWells.PagerButtonHeight = 22;
      _gridWells.SliderWidth = 150;
      _gridWells.SliderGripWidth = 9;
      _gridWells.SliderPopupOffsetX = 20;
      _gridWells.GroupingPageSize = 5;
      _gridWells.PreExpandOnGroup = true;
      _gridWells.ImagesBaseUrl = "~/images/";
      _gridWells.PagerImagesFolderUrl = "~/images/pager/";
      _gridWells.TreeLineImagesFolderUrl = "~/images/lines/";
      _gridWells.TreeLineImageWidth = 22;
      _gridWells.TreeLineImageHeight = 19;
      _gridWells.IndentCellWidth = 22;
      _gridWells.GroupingNotificationTextCssClass = "GridHeaderText";
      _gridWells.GroupBySortAscendingImageUrl = "group_asc.gif";
      _gridWells.GroupBySortDescendingImageUrl = "group_desc.gif";
      _gridWells.GroupBySortImageWidth = 10;
      _gridWells.GroupBySortImageHeight = 10;
      _gridWells.CollapseSlide = SlideType.None;
      _gridWells.RecordCount = 0;

      // Connects the grid's right-click to gridWells_onContextMenu in the registered script.
      _gridWells.ClientEvents.ContextMenu = new ClientEvent("gridWells_onContextMenu");

      //***********************
      //***** LEVELS **********
      //***********************
      GridLevel wellLevel = new GridLevel();
      wellLevel.AllowGrouping = true;
      wellLevel.ShowSelectorCells = true;
      wellLevel.RowCssClass = "Row";
      wellLevel.ColumnReorderIndicatorImageUrl = "reorder.gif";
      wellLevel.DataCellCssClass = "DataCell";
      wellLevel.HeadingCellCssClass = "HeadingCell";
      wellLevel.HeadingCellHoverCssClass = "HeadingCellHover";
      wellLevel.HeadingCellActiveCssClass = "HeadingCellActive";
      wellLevel.HeadingRowCssClass = "HeadingRow";
      wellLevel.HeadingTextCssClass = "HeadingCellText";
      wellLevel.SelectedRowCssClass = "SelectedRow";
      wellLevel.GroupHeadingCssClass = "GroupHeading";
      wellLevel.SortAscendingImageUrl = "asc.gif";
      wellLevel.SortDescendingImageUrl = "desc.gif";
      wellLevel.SortImageWidth = 10;
      wellLevel.SortImageHeight = 19;
      wellLevel.SelectorCellCssClass = "SelectorCell";
      wellLevel.SelectorImageUrl = "~/images/selector.gif";

      // This column is hidden but comes first, so on the client it is Data[0], which
      // contextClickHandler sends as WID.
      GridColumn columnId = new GridColumn();
      columnId.DataField = "WellID";
      columnId.Visible = false;
      wellLevel.Columns.Add(columnId);

      GridColumn columnOperator = new GridColumn();
      columnOperator.DataField = "Operator";
      columnOperator.AllowGrouping = InheritBool.True;
      columnOperator.Width = 100;
      columnOperator.Align = TextAlign.Left;
      columnOperator.Visible = true;
      columnOperator.HeadingText = "Operator";
      wellLevel.Columns.Add(columnOperator);

      GridColumn columnName = new GridColumn();
      columnName.DataField = "Name";
      columnName.AllowGrouping = InheritBool.True;
      columnName.Width = 100;
      columnName.Align = TextAlign.Left;
      columnName.Visible = true;
      columnName.HeadingText = "Name";
      wellLevel.Columns.Add(columnName);

      GridColumn columnNumber = new GridColumn();
      columnNumber.DataField = "Number";
      columnNumber.AllowGrouping = InheritBool.True;
      columnNumber.Width = 50;
      columnNumber.Align = TextAlign.Left;
      columnNumber.Visible = true;
      columnNumber.HeadingText = "Number";
      wellLevel.Columns.Add(columnNumber);

      GridColumn columnEstStartDate = new GridColumn();
      columnEstStartDate.DataField = "EstimatedStartDate";
      columnEstStartDate.AllowGrouping = InheritBool.True;
      columnEstStartDate.Width = 90;
      columnEstStartDate.Align = TextAlign.Left;
      columnEstStartDate.Visible = true;
      // Shows dates with the month first, followed by the day and a four-digit year.
      columnEstStartDate.FormatString = "MM/dd/yyyy";
      columnEstStartDate.HeadingText = "Est. Start Date";
      wellLevel.Columns.Add(columnEstStartDate);

      GridColumn columnEstEndDate = new GridColumn();
      columnEstEndDate.DataField = "EstimatedEndDate";
      columnEstEndDate.AllowGrouping = InheritBool.True;
      columnEstEndDate.Width = 90;
      columnEstEndDate.Align = TextAlign.Left;
      columnEstEndDate.Visible = true;
      columnEstEndDate.FormatString = "MM/dd/yyyy";
      columnEstEndDate.HeadingText = "Est. End Date";
      wellLevel.Columns.Add(columnEstEndDate);

      _gridWells.Levels.Add(wellLevel);

      // Without a project the grid renders its columns and headers but no rows.
      if (CurrentProject != null)
      {
        _gridWells.DataSource = GetWellsData();
        _gridWells.DataBind();
      }

      HtmlTable table = new HtmlTable();
      table.Border = 0;
      HtmlTableRow tr = new HtmlTableRow();
      HtmlTableCell td = new HtmlTableCell();
      td.Controls.Add(_gridWells);
      tr.Controls.Add(td);
      table.Visible = true;
      table.Controls.Add(tr);
      this.Controls.Add(table);

      // Called after this control's own children are added.
      base.CreateChildControls();
    }

    /// <summary>
    /// Needs CurrentProject to be set, because ProjectID is read from it directly. Each column name
    /// must equal a grid column's DataField or that column stays empty.
    /// </summary>
    private DataTable GetWellsData()
    {
      var wellsData = new DataTable();

      wellsData.Columns.Add("WellID", typeof (Guid));
      wellsData.Columns.Add("Operator", typeof (string));
      wellsData.Columns.Add("Name", typeof (string));
      wellsData.Columns.Add("Number", typeof (string));
      wellsData.Columns.Add("EstimatedStartDate", typeof(DateTime));
      wellsData.Columns.Add("EstimatedEndDate", typeof(DateTime));

      // Adds one row per well, in the order ProjectService returns them.
      foreach (DRANEREL.Well.Entity.Well well in ProjectService.GetWells(CurrentProject.ProjectID))
      {
        var row = wellsData.NewRow();

        row["WellID"] = well.WellID;
        // The operator name is reached through two steps, first the well's OperatorContact and
        // then its Operator.
        row["Operator"] = well.OperatorContact.Operator.Name;
        row["Name"] = well.Name;
        // A null Number is stored as DBNull, the DataTable's marker for a missing value.
        row["Number"] = (well.Number == null) ? Convert.DBNull : well.Number;
        row["EstimatedStartDate"] = well.EstimatedStartDate;
        row["EstimatedEndDate"] = well.EstimatedEndDate;

        wellsData.Rows.Add(row);
      }

      return wellsData;
    }

    #endregion

    #region Call backs

    /// <summary>
    /// Binds again to whatever DataSource the grid already holds, without fetching wells.
    /// </summary>
    public void ListGridOnNeedRebind(Object sender, EventArgs oArgs)
    {
      _gridWells.DataBind();
    }

    /// <summary>
    /// Fetches the wells again through GetWellsData before binding, so the grid shows the current
    /// project's latest data.
    /// </summary>
    public void ListGridOnNeedDataSource(Object sender, EventArgs oArgs)
    {
      _gridWells.DataSource = GetWellsData();
      _gridWells.DataBind();
    }

    public void ListGridOnPageChanged(Object sender, GridPageIndexChangedEventArgs oArgs)
    {
      // Only moves the page index; the grid shows the new page once it is bound again.
      _gridWells.CurrentPageIndex = oArgs.NewIndex;
    }

    public void ListGridOnFilter(Object sender, GridFilterCommandEventArgs oArgs)
    {
      // The filter expression from the event replaces any earlier filter rather than being
      // combined with it.
      _gridWells.Filter = oArgs.FilterExpression;
    }

    public void ListGridOnSort(Object sender, GridSortCommandEventArgs oArgs)
    {
      // Replaces the sort expression; it takes effect when the grid is next bound.
      _gridWells.Sort = oArgs.SortExpression;
    }

    public void ListGridOnGroup(Object sender, GridGroupCommandEventArgs oArgs)
    {
      // Replaces the grouping expression, which wellLevel and its columns allow because grouping
      // is enabled on them.
      _gridWells.GroupBy = oArgs.GroupExpression;
    }

    public void RaisePostBackEvent(string eventArgument)
    {
    }
    #endregion
  }
}
