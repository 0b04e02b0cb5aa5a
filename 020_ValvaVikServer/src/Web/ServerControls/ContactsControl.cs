/*
 * Renders a contacts grid above a tree of the current user's distribution lists, and lets their
 * items be dragged onto one outside page element. CreateChildControls builds the whole layout in
 * one pass and wires the grid's server events. When DragItemTarget is set, it also wires client
 * drop handlers, whose scripts append addresses to that element. The grid is filled from every
 * contact the contact repository returns, both at build time and on NeedDataSource.
 * BuildDistributionListTree loads the lists with their contacts in a single query. DragItemTarget
 * must be set before child controls are created, because its value is built into the scripts and
 * the drop-target settings at that point.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ComponentArt.Web.UI;
using DRANEREL.Application.Organization.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Messaging.Entity;
using DRANEREL.Organization.Entity;
using TreeView = ComponentArt.Web.UI.TreeView;

#endregion

namespace ValvaVik.Server.Web.ServerControls
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:ContactsControl runat=server></{0}:ContactsControl>")]
    public class ContactsControl : CompositeControl
    {
        /// <summary>
        /// Each control instance gets its own repositories. BuildData reads contacts through the
        /// first one, and BuildDistributionListTree opens its own session on the second.
        /// </summary>
        private readonly IEntityRepository<Contact> _contactRepository = new DranerelRepository<Contact>();
        private readonly IEntityRepository<DistributionList> _distributionListRepository = new DranerelRepository<DistributionList>();

        #region

        /// <summary>
        /// Stored in ViewState, so the value survives postbacks. An unset or null value reads back
        /// as an empty string.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        [Localizable(true)]
        public string Text
        {
            get
            {
                var s = (string)ViewState["Text"];
                return s ?? string.Empty;
            }

            set { ViewState["Text"] = value; }
        }

        #endregion

        private Grid _listGrid;
        private Label _noDistributionList;
        private TreeView _distributionListTree;

        private string _dragItemTarget;
        /// <summary>
        /// Holds the client id of the page element that receives dropped items. It is read only
        /// inside CreateChildControls and RegisterClientScript, so changing it after the children
        /// are built has no effect on the rendered control.
        /// </summary>
        public string DragItemTarget
        {
            get { return _dragItemTarget; }
            set { _dragItemTarget = value; }
        }

        /// <summary>
        /// Registers both drop handlers on the page that is currently executing. Because the type
        /// and key are fixed, repeated calls for the same page register the script once. The target
        /// id is pasted straight into the script text.
        /// </summary>
        public void RegisterClientScript()
        {
            ScriptManager.RegisterClientScriptBlock(((Page)HttpContext.Current.CurrentHandler), typeof(Page), "ListGridExternalDrop", @"<script type=""text/javascript"" language=""JavaScript"">
function ListGrid_onItemExternalDrop(sender, eventArgs)
    {
      var target = document.getElementById('" + _dragItemTarget + @"');
      var draggedItem = eventArgs.get_item();
      var last = draggedItem.getMember('LastName').get_text();
      var first = draggedItem.getMember('FirstName').get_text();
      var email = draggedItem.getMember('EmailAddress').get_text();
      var abID = draggedItem.getMember('AddressBookID').get_text();
      var item = document.createElement('option');
      item.text = last + ', ' + first + ' <' + email + '>';
      item.value = abID;
      var currentValue = $get('" + _dragItemTarget + @"').value; 
      $get('" + _dragItemTarget + @"').innerText =  currentValue + email + ';'
    }
function DistributionListTree_onItemExternalDrop(sender, eventArgs)
{
        //alert(""Hello!"");
    var draggedItem = eventArgs.get_node();
    var currentValue = $get('" + _dragItemTarget + @"').value;
    $get('" + _dragItemTarget + @"').innerText =  currentValue + 'dl:' + draggedItem.get_text() + ';';
}</script>
", false);
        }

        /// <summary>
        /// Registers empty handlers under a different key and with the BasePage type, so the page
        /// gets a do-nothing ListGrid_onItemExternalDrop when no real drop script is wanted.
        /// </summary>
        public void RegisterHolderScript()
        {
            ((Page)HttpContext.Current.CurrentHandler).ClientScript.RegisterClientScriptBlock(typeof(BasePage), "ListGridExternalDropHolder",
                @"<script type=""text/javascript"" language=""JavaScript"">
function ListGrid_onItemExternalDrop(sender, eventArgs)
    {
    }
function DistributionListTree_onItemExternalDropHolder(sender, eventArgs)
{
}</script>
");
        }
        /// <summary>
        /// Builds every child control from scratch on each call, binds the grid, fills the tree,
        /// and then adds the finished table to this control.
        /// </summary>
        protected override void CreateChildControls()
        {
            // The script is only registered for a non-empty target. The client-event wiring
            // further down checks only for null.
            if (_dragItemTarget != null && _dragItemTarget.Length > 0)
            {
                RegisterClientScript();
            }

            #region

            // The contacts row and the distribution list row are separate rows of one table. So
            // despite their names, leftColumn sits above rightColumn rather than beside it.
            var parentTable = new HtmlTable { Border = 0 };
            var contactsRow = new HtmlTableRow();
            var distributionListRow = new HtmlTableRow();
            var leftColumn = new HtmlTableCell();
            var rightColumn = new HtmlTableCell();

            // View state is off for the grid, so its data has to be supplied again on each
            // request. BuildListGrid at the end of this method and the NeedDataSource handler
            // supply it.
            _listGrid = new Grid
            {
                ID = "ListGrid",
                Visible = true,
                EnableViewState = false,
                ItemDraggingEnabled = true,
                ExternalDropTargets = _dragItemTarget
            };

            // The client handler name must match the function defined by RegisterClientScript, or
            // drops onto the target do nothing.
            if (_dragItemTarget != null)
            {
                _listGrid.ClientEvents.ItemExternalDrop = new ClientEvent("ListGrid_onItemExternalDrop");
            }

            _listGrid.Width = Unit.Percentage(50);
            _listGrid.Height = Unit.Percentage(100);
            _listGrid.AllowEditing = false;
            _listGrid.EnableViewState = false;
            _listGrid.CssClass = "Grid";
            _listGrid.ShowHeader = true;
            _listGrid.ShowSearchBox = false;
            _listGrid.SearchTextCssClass = "GridHeaderText";
            _listGrid.SearchOnKeyPress = true;
            _listGrid.HeaderCssClass = "GridHeader";
            _listGrid.FooterCssClass = "GridFooter";
            _listGrid.GroupByCssClass = "GroupByCell";
            _listGrid.GroupByTextCssClass = "GroupByText";
            // Shows 15 rows per page. For example, 40 contacts give three pages: 15, 15 and 10
            // rows.
            _listGrid.PageSize = 15;
            _listGrid.PagerStyle = GridPagerStyle.Slider;
            _listGrid.PagerTextCssClass = "GridFooterText";
            _listGrid.PagerButtonWidth = 41;
            _listGrid.PagerButtonHeight = 22;
            _listGrid.SliderWidth = 150;
            _listGrid.SliderGripWidth = 9;
            _listGrid.SliderPopupOffsetX = 20;
            // This id must match the ID of the slider ClientTemplate added below, or the pager
            // popup has no template to render.
            _listGrid.SliderPopupClientTemplateId = "SliderTemplate2";
            _listGrid.GroupingPageSize = 5;
            _listGrid.PreExpandOnGroup = true;
            _listGrid.ImagesBaseUrl = "~/images/";
            _listGrid.PagerImagesFolderUrl = "~/images/pager/";
            _listGrid.TreeLineImagesFolderUrl = "~/images/lines/";
            _listGrid.TreeLineImageWidth = 22;
            _listGrid.TreeLineImageHeight = 19;
            _listGrid.IndentCellWidth = 22;
            _listGrid.GroupingNotificationTextCssClass = "GridHeaderText";
            _listGrid.GroupBySortAscendingImageUrl = "group_asc.gif";
            _listGrid.GroupBySortDescendingImageUrl = "group_desc.gif";
            _listGrid.GroupBySortImageWidth = 10;
            _listGrid.GroupBySortImageHeight = 10;
            // This id must match the ID of the loading ClientTemplate built below.
            _listGrid.LoadingPanelClientTemplateId = "LoadingFeedbackTemplate2";
            _listGrid.LoadingPanelPosition = GridRelativePosition.TopCenter;
            _listGrid.CollapseSlide = SlideType.Linear;
            // Starts at zero. The grid's data binding supplies the real count that the slider
            // template shows as "of N".
            _listGrid.RecordCount = 0;
            // These handlers only update grid state or rebind. The actual data always comes from
            // BuildListGrid.
            _listGrid.NeedRebind += ListGridOnNeedRebind;
            _listGrid.NeedDataSource += ListGridOnNeedDataSource;
            _listGrid.PageIndexChanged += ListGridOnPageChanged;
            _listGrid.SortCommand += ListGridOnSort;
            _listGrid.FilterCommand += ListGridOnFilter;
            _listGrid.GroupCommand += ListGridOnGroup;

            // DataKeyField ties each row to ContactID, which is why the hidden ContactID column
            // below is kept in the level.
            var myLevel = new GridLevel
            {
                DataMember = "Contacts",
                DataKeyField = "ContactID",
                ShowSelectorCells = true,
                RowCssClass = "Row",
                ColumnReorderIndicatorImageUrl = "reorder.gif",
                DataCellCssClass = "DataCell",
                HeadingCellCssClass = "HeadingCell",
                HeadingCellHoverCssClass = "HeadingCellHover",
                HeadingCellActiveCssClass = "HeadingCellActive",
                HeadingRowCssClass = "HeadingRow",
                HeadingTextCssClass = "HeadingCellText",
                SelectedRowCssClass = "SelectedRow",
                GroupHeadingCssClass = "GroupHeading",
                SortAscendingImageUrl = "asc.gif",
                SortDescendingImageUrl = "desc.gif",
                SortImageWidth = 10,
                SortImageHeight = 19,
                SelectorCellCssClass = "SelectorCell",
                SelectorImageUrl = "~/images/selector.gif",
                EditCellCssClass = "EditDataCell",
                EditFieldCssClass = "EditDataField",
                EditCommandClientTemplateId = "EditCommandTemplate",
                InsertCommandClientTemplateId = "InsertCommandTemplate"
            };

            // Hidden, but it keeps ContactID in the grid's row data for the data key.
            var contactIdColumn = new GridColumn();
            myLevel.Columns.Add(contactIdColumn);
            contactIdColumn.DataField = "ContactID";
            contactIdColumn.Visible = false;

            var lastNameColumn = new GridColumn
            {
                DataField = "LastName",
                AllowGrouping = ComponentArt.Web.UI.InheritBool.True,
                SortedDataCellCssClass = "SortedDataCell",
                Width = 80,
                FixedWidth = true,
                HeadingText = "Last Name"
            };
            myLevel.Columns.Add(lastNameColumn);

            var firstNameColumn = new GridColumn {
                DataField = "FirstName",
                AllowGrouping = ComponentArt.Web.UI.InheritBool.True,
                SortedDataCellCssClass = "SortedDataCell",
                Width = 80,
                FixedWidth = true,
                HeadingText = "First Name"
            };
            myLevel.Columns.Add(firstNameColumn);

            var emailColumn = new GridColumn
            {
                DataField = "EmailAddress",
                AllowGrouping = ComponentArt.Web.UI.InheritBool.True,
                SortedDataCellCssClass = "SortedDataCell",
                Width = 150,
                FixedWidth = true,
                HeadingText = "Email Address"
            };
            myLevel.Columns.Add(emailColumn);

            var companyColumn = new GridColumn
            {
                DataField = "Company",
                AllowGrouping = ComponentArt.Web.UI.InheritBool.False,
                SortedDataCellCssClass = "SortedDataCell",
                Width = 100,
                FixedWidth = true,
                HeadingText = "Company"
            };
            myLevel.Columns.Add(companyColumn);

            _listGrid.Levels.Add(myLevel);

            // Shown while the grid loads on the client: a small text label beside a spinner image.
            var loadingTemplate = new ClientTemplate
            {
                ID = "LoadingFeedbackTemplate2"
            };

            var cTable = new HtmlTable();
            var cTableRow1 = new HtmlTableRow();
            var cTableCell1 = new HtmlTableCell();
            var cTableCell2 = new HtmlTableCell();

            var cTableImage = new HtmlImage
            {
                Src = "images/spinner.gif",
                Width = 16,
                Height = 16,
                Border = 0
            };

            cTableCell2.Controls.Add(cTableImage);
            cTableCell1.Controls.Add(new LiteralControl("Loading...&nbsp;"));
            cTableCell1.Style.Add("font-size", "10px");
            cTableRow1.Controls.Add(cTableCell1);
            cTableRow1.Controls.Add(cTableCell2);

            cTable.Controls.Add(cTableRow1);
            loadingTemplate.Controls.Add(cTable);

            _listGrid.ClientTemplates.Add(loadingTemplate);

            var sliderTemplate = new ClientTemplate
            {
                ID = "SliderTemplate2"
            };

            var sTable = new HtmlTable();
            sTable.Attributes.Add("class", "SliderPopup");
            sTable.CellPadding = 0;
            sTable.CellSpacing = 0;
            sTable.Border = 0;

            // The ## ... ## parts are client template expressions evaluated in the browser for the
            // row under the slider. Because PageIndex and Index are zero-based, one is added for
            // display, so page index 0 shows as "Page 1".
            sliderTemplate.Controls.Add(new LiteralControl("<table class=\"SliderPopup\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr>" +
                                                            "      <td valign=\"top\" style=\"padding:5px;\">" +
                                                            "      <table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">" +
                                                            "      <tr>" +
                                                            "        <td width=\"25\" align=\"center\" valign=\"top\" style=\"padding-top:3px;\">&nbsp;</td>" +
                                                            "        <td>" +
                                                            "        <table cellspacing=\"0\" cellpadding=\"2\" border=\"0\" style=\"width:255px;\">" +
                                                            "        <tr>" +
                                                            "          <td style=\"font-family:verdana;font-size:11px;\">" +
                                                            "              <div style=\"overflow:hidden;width:115px;\">" +
                                                            "                  <nobr>" +
                                                            "                  ## DataItem.GetMember(&#39;LastName&#39;).Value ##</nobr></div>" +
                                                            "            <td style=\"font-family:verdana;font-size:11px;\">" +
                                                            "                <div style=\"overflow:hidden;width:135px;\">" +
                                                            "                    <nobr>" +
                                                            "                    ## DataItem.GetMember(&#39;Company&#39;).Text ##</nobr></div>" +
                                                            "            </td>" +
                                                            "        </tr>" +
                                                            "        <tr>" +
                                                            "          <td colspan=\"2\">" +
                                                            "              <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\">" +
                                                            "                  <tr>" +
                                                            "                      <td colspan=\"2\" style=\"font-family:verdana;font-size:11px;font-weight:bold;\" " +
                                                            "                           width=\"230\">" +
                                                            "                          <div style=\"text-overflow:ellipsis;overflow:hidden;width:250px;\">" +
                                                            "                              <nobr>" +
                                                            "                              ## DataItem.GetMember(&#39;EmailAddress&#39;).Value ##</nobr></div>" +
                                                            "                      </td>" +
                                                            "                  </tr>" +
                                                            "              </table>" +
                                                            "            </td>" +
                                                            "        </tr>" +
                                                            "        </table>" +
                                                            "        </td>" +
                                                            "      </tr>" +
                                                            "      </table>" +
                                                            "      </td>" +
                                                            "      <td style=\"background-color:#CAC6D4;padding:2px;\" align=\"center\">&nbsp;</td>" +
                                                            "    </tr>" +
                                                            "    <tr>" +
                                                            "      <td colspan=\"2\" style=\"height:14px;background-color:#757598;\">" +
                                                            "      <table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">" +
                                                            "      <tr>" +
                                                            "        <td style=\"padding-left:5px;color:white;font-family:verdana;font-size:10px;\">" +
                                                            "            Page <b>## DataItem.PageIndex + 1 ##</b> of <b>## ListGrid.PageCount ##</b>" +
                                                            "        </td>" +
                                                            "        <td style=\"padding-right:5px;color:white;font-family:verdana;font-size:10px;\" align=\"right\">" +
                                                            "            Contact <b>## DataItem.Index + 1 ##</b> of <b>## ListGrid.RecordCount ##</b>" +
                                                            "        </td>" +
                                                            "      </tr>" +
                                                            "      </table>" +
                                                            "      </td>" +
                                                            "   </tr></table>"));

            _listGrid.ClientTemplates.Add(sliderTemplate);

            #endregion

            leftColumn.Controls.Add(_listGrid);

            #region

            leftColumn.Align = "center";
            rightColumn.Align = "center";
            leftColumn.VAlign = "top";
            rightColumn.VAlign = "top";

            // This literal opens a table row and cell that the literal added further down closes.
            // The label and tree added in between therefore render inside that cell, and
            // reordering these Add calls would break the markup.
            rightColumn.Controls.Add(new LiteralControl("<table style=\"border-color:Black; border-style:solid; border-width:1px;\" cellpadding=\"0\" cellspacing=\"0\">" +
                                                        "<tr style=\"border-color:Black; border-style:solid; border-width:1px;\" class=\"GridHeader\">" +
                                                        "    <td> <font class=\"DataCell\" color=\"White\"><b>Distribution Lists</b></font>   </td>" +
                                                        "</tr>" +
                                                        "        <tr>" +
                                                        "            <td style=\"border-top-width:1px; border-top-color:Black; border-top-style:solid;\" align=\"left\">"));

            // Hidden by default. BuildDistributionListTree shows it only when the user has no
            // lists.
            _noDistributionList = new Label
            {
                ID = "noDistributionList",
                Text = "There are no Distribution Lists to display.",
                Visible = false,
                CssClass = "error"
            };

            rightColumn.Controls.Add(_noDistributionList);

            // The tree uses the same external drop target as the grid, so a whole list can be
            // dropped onto the same element.
            _distributionListTree = new TreeView
            {
                NodeCssClass = "MenuItem",
                ImagesBaseUrl = "~/images/",
                CollapseImageUrl = "topItem_col.gif",
                ExpandImageUrl = "topItem_exp.gif",
                DragAndDropEnabled = true,
                Width = Unit.Pixel(445),
                ExternalDropTargets = _dragItemTarget
            };

            if (_dragItemTarget != null)
            {
                _distributionListTree.ClientEvents.NodeExternalDrop = new ClientEvent("DistributionListTree_onItemExternalDrop");
            }

            rightColumn.Controls.Add(_distributionListTree);

            rightColumn.Controls.Add(new LiteralControl("            </td>" +
                                                        "        </tr>" +
                                                        "    </table>"));

            contactsRow.Controls.Add(leftColumn);
            distributionListRow.Controls.Add(rightColumn);

            parentTable.Controls.Add(contactsRow);
            parentTable.Controls.Add(distributionListRow);

            #endregion

            // The data source is set before DataBind, and the tree is filled only after the label
            // and tree exist, because BuildDistributionListTree writes to both.
            BuildListGrid();
            _listGrid.DataBind();
            BuildDistributionListTree();

            Controls.Add(parentTable);
            // The base call runs only after parentTable is added, so the finished layout is in
            // Controls first.
            base.CreateChildControls();
        }

        #region

        /// <summary>
        /// Handles the NeedRebind event of the _listGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="oArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void ListGridOnNeedRebind(object sender, System.EventArgs oArgs)
        {
            // Rebinds using whatever page, sort, filter or group state the command handlers below
            // stored on the grid.
            _listGrid.DataBind();
        }

        /// <summary>
        /// Handles the NeedDataSource event of the _listGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="oArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void ListGridOnNeedDataSource(object sender, System.EventArgs oArgs)
        {
            // Queries the contacts again, because with view state off the grid keeps no data
            // between requests.
            BuildListGrid();
        }

        /// <summary>
        /// Events the list grid_ pageindex changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="oArgs">The o args.</param>
        public void ListGridOnPageChanged(object sender, GridPageIndexChangedEventArgs oArgs)
        {
            // Stores the requested page. The following rebind displays it.
            _listGrid.CurrentPageIndex = oArgs.NewIndex;
        }

        /// <summary>
        /// Events the list grid_ on filter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="oArgs">The o args.</param>
        public void ListGridOnFilter(object sender, GridFilterCommandEventArgs oArgs)
        {
            // Keeps the client's filter expression on the grid for the next bind.
            _listGrid.Filter = oArgs.FilterExpression;
        }

        /// <summary>
        /// Events the list grid_ on sort.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="oArgs">The o args.</param>
        public void ListGridOnSort(object sender, GridSortCommandEventArgs oArgs)
        {
            // Keeps the client's sort expression on the grid for the next bind.
            _listGrid.Sort = oArgs.SortExpression;
        }

        /// <summary>
        /// Events the list grid_ on group.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="oArgs">The o args.</param>
        public void ListGridOnGroup(object sender, GridGroupCommandEventArgs oArgs)
        {
            // Keeps the client's grouping expression on the grid for the next bind.
            _listGrid.GroupBy = oArgs.GroupExpression;
        }

        #endregion

        /// <summary>
        /// Returns every contact the repository finds. No per-user filter is applied here.
        /// </summary>
        private IEnumerable<Contact> BuildData()
        {
            return _contactRepository.FindAll();
        }

        private void BuildListGrid()
        {
            _listGrid.DataSource = BuildData();
        }

        /// <summary>
        /// Adds one top-level node per distribution list, with one child node per contact in it. It
        /// also shows the empty-list label when the current user has none.
        /// </summary>
        private void BuildDistributionListTree()
        {
            // The tree's nodes are cleared only on the first request, not on postbacks.
            if (!((Page)HttpContext.Current.CurrentHandler).IsPostBack)
            {
                _distributionListTree.Nodes.Clear();
            }

            // This creates a new UserService instead of using the page's one; dranerelUser is
            // captured in the query, so a null current user fails as soon as the query runs.
            var dranerelUser = new UserService().GetCurrentUser();
            IEnumerable<DistributionList> distributionLists;

            // ToList runs the query while the session is still open. The lists and their Included
            // contacts are loaded before the session is disposed, which the loops below rely on.
            using (var session = _distributionListRepository.CreateEntitySession())
            {
                // The Include loads each list's contacts together with their Contact rows in the
                // same query. The results are restricted to the current user's lists, oldest first
                // by CreateDate.
                distributionLists = _distributionListRepository.QueryAll(session)
                    .Include(dl => dl.DistributionListContacts.Select(dlc=>dlc.Contact))
                    .Where(dl => dl.UserID == dranerelUser.UserID)
                    .OrderBy(dl => dl.CreateDate)
                    .ToList();
            }
            
            if (distributionLists.Any())
            {
                _noDistributionList.Visible = false;
                foreach (var dl in distributionLists)
                {
                    // The node value is the list id as text, while the drop script uses only the
                    // node's text.
                    var dlNode = new TreeViewNode
                    {
                        Text = dl.Name,
                        Value = dl.DistributionListID.ToString(),
                        CssClass = "GroupHeading",
                        Width = Unit.Percentage(100),
                        ExtendNodeCell = true,
                        Indent = 5
                    };

                    // Child node values are contact ids, and their text is each contact's
                    // DisplayName.
                    foreach (var node in dl.DistributionListContacts.Select(dlc => new TreeViewNode { Text = dlc.Contact.DisplayName, Value = dlc.Contact.ContactID.ToString(), CssClass = "DataCell" }))
                    {
                        dlNode.Nodes.Add(node);
                    }

                    _distributionListTree.Nodes.Add(dlNode);
                }
            }
            else
            {
                // With no lists, the tree is left without nodes and the label explains why.
                _noDistributionList.Visible = true;
            }
        }
    }
}
