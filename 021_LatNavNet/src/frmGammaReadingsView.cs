/*
 * Shows the curve data held in modMain.MemoryManager.CurveDataTable in a read-only C1 TrueDBGrid.
 * On Load the grid is bound to that table and given grid-wide settings. SetDisplay then captions,
 * formats and sizes the first twenty columns by fixed index, and any later columns by their table
 * column names. The Refresh button repeats the binding and grid-wide settings through
 * AdoGammaRefresh and repaints the grid, but it does not call SetDisplay again. Clicking a column
 * header pops up a text that describes the column at that index, and grid errors are shown in a
 * message box while the grid carries on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using General.Utilities;
using DRANEREL.Infrastructure.Logging;
using C1.Win.C1TrueDBGrid;

namespace LatNavNet
{
	/// <summary>
	/// Tool-window form based on FormBase. Its grid, two buttons and panels are built in
	/// InitializeComponent, and its data comes from shared state in modMain rather than from
	/// constructor arguments.
	/// </summary>
	internal class frmGammaReadingsView : FormBase
	{

		#region "    Private variables    "

		/// <summary>
		/// One logger shared by all instances, named after this class through reflection; both
		/// catch blocks write the caught exception to it.
		/// </summary>
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion
		#region "    Constructors...    "

		/// <summary>
		/// Only builds the controls; the grid is not bound to data until the Load event runs
		/// frmGammaReadingsView_Load.
		/// </summary>
		public frmGammaReadingsView()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Hands FormBase the position that GetLocationCenter returns as this form's default
		/// location; the designer separately sets Location to (50, 50).
		/// </summary>
		protected override Point? DefaultLocation
		{
			get { return GetLocationCenter(); }
		}

		#endregion
		#region "    Event Handlers...    "

		/// <summary>
		/// Rebinds the grid to the current curve table and then repaints it. AdoGammaRefresh
		/// rethrows after logging, so on failure the repaint is skipped and the exception leaves
		/// this handler.
		/// </summary>
		private void cmdRefresh_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			//Gamma Ray grid: refresh the form
			AdoGammaRefresh();

			//Update the grid
			((Control)dtgGammaReading).Refresh();

		}

		/// <summary>
		/// Setting Continue to true tells the grid to go on after the error instead of raising it;
		/// the user still sees the exception text in a message box captioned with the product name.
		/// </summary>
		private void dtgGammaReading_Error(System.Object eventSender, C1.Win.C1TrueDBGrid.ErrorEventArgs eventArgs)
		{

			//Error as a result of dependence on old data source!?
			eventArgs.Continue = true;
			MessageBox.Show(eventArgs.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

		}


		/// <summary>
		/// cmdClose is also the form's AcceptButton and CancelButton, so pressing Enter or Esc ends
		/// up here as well as a click.
		/// </summary>
		private void cmdClose_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}


		//Gamma Ray grid: column header on click
		private void dtgGammaReading_HeadClick(System.Object eventSender, C1.Win.C1TrueDBGrid.ColEventArgs eventArgs)
		{

			//Select the appropriate column header to do something
			switch (eventArgs.ColIndex)
			{
				// ColIndex is matched against the same fixed column order that SetDisplay uses, 0
				// for MD through 19 for AZIMUTH. Any other index, such as an extra curve at 20 or
				// beyond, shows no message but still reaches the selection clear after the switch.
				case 0:
					//MD
					MessageBox.Show("MD - Measured depth of wellbore.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 1:
					//GR
					MessageBox.Show("GR - Gamma Ray at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 2:
					//VSEC
					MessageBox.Show("VS - Vertical section of wellbore at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 3:
					//TVD
					MessageBox.Show("TVD - Total vertical depth of wellbore at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 4:
					//GRA
					MessageBox.Show("Adj GR - Adjusted Gamma Ray.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 5:
					//DIP
					MessageBox.Show("Dip - Formation dip at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 6:
					//PREVDIP
					MessageBox.Show("Prev Dip - Previous dip setting, if any.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 7:
					//TSPD
					MessageBox.Show("Dip TSP - True Stratigraphic Position of wellbore based on formation dip.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 8:
					//TSP
					MessageBox.Show("Dip/Fault TSP - True Stratigraphic Position of wellbore based on formation dip and faults.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 9:
					//VTSPTARG
					MessageBox.Show("Var From TSP 0 - Distance between wellbore and the target (TSP 0) formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 10:
					//DENS
					MessageBox.Show("Density.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 11:
					//RES
					MessageBox.Show("Resistivity.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 12:
					//USER1
					MessageBox.Show("User 1 - User imported data (column 1).", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 13:
					//USER2
					MessageBox.Show("User 2 - User imported data (column 2).", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 14:
					//UPLOG
					MessageBox.Show("Up Log - Gamma Ray values where the wellbore is going up relative to the target formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 15:
					//DOWNLOG
					MessageBox.Show("Down Log - Gamma Ray values where the wellbore is going down relative to the target formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 16:
					//MAPN
					MessageBox.Show("N/-S - N/-S map coordinate at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 17:
					//MAPE
					MessageBox.Show("E/-W - E/-W map coordinate at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 18:
					//INCLINATION
					MessageBox.Show("Inclination - Inclination at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
				case 19:
					//AZIMUTH
					MessageBox.Show("Azimuth - Azimuth at this measured depth.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;
			}

			//Clear selections
			dtgGammaReading.SelectedCols.Clear();

		}

		#endregion
		#region "    Local methods...    "

		//Load the form
		private void frmGammaReadingsView_Load(System.Object eventSender, System.EventArgs eventArgs)
		{

			//Glue the Datagrid stuff back on while we remember how
			try
			{

				//Gamma Ray grid: set the form
				System.Data.DataTable localCurveDataTable() { var argvar = modMain.MemoryManager.CurveDataTable; return argvar; }
				((C1.Win.C1TrueDBGrid.BaseGrid.Frame)dtgGammaReading).DataSource = localCurveDataTable();
				// These grid-wide settings are repeated in AdoGammaRefresh, which also sets
				// AllowUpdate; here, read-only editing rests on the designer's AllowUpdate =
				// false.
				dtgGammaReading.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Single;
				dtgGammaReading.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.NoMarquee;
				dtgGammaReading.ColumnHeaders = true;
				// With arrow-key movement, add, delete and record selectors all off, the grid
				// offers no row navigation or editing UI.
				dtgGammaReading.AllowArrows = false;
				dtgGammaReading.AllowAddNew = false;
				dtgGammaReading.AllowDelete = false;
				dtgGammaReading.RecordSelectors = false;
				((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.VScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
				((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.HScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
				// SetDisplay, called next, assigns an explicit width to every column it touches
				// after this default is set.
				dtgGammaReading.DefColWidth = 0;

				//Gamma Ray grid: this looks redundant
				SetDisplay();

			}
			catch (System.Exception exc)
			{
				// Any failure in binding or SetDisplay, for example Substring on a short column
				// name, is logged and reported as "Window too small..." in the main form's status
				// bar. The exception is swallowed, so the form still opens with whatever setup
				// finished before it.
				Logger.Error(exc);
				//Something went wrong
				modMain.FrmMainForm.SetSbText("Window too small...");
			}
		}

		//Gamma Ray grid: set up grid
		private void SetDisplay()
		{

			//The GR grid is completely unmodificable, so just add captions and formatting for all appropriate columns.

			//MD
			dtgGammaReading.Columns[0].Caption = "MD";
			// One decimal place, so an MD of 1234.56 displays as 1234.6.
			dtgGammaReading.Columns[0].NumberFormat = "0.0";
			// Far right-aligns the cell text, which keeps the decimal points lined up for the
			// fixed-decimal formats.
			dtgGammaReading.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[0].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[0].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
			//GR
			dtgGammaReading.Columns[1].Caption = "GR";
			// Captions go on data columns through Columns[], and layout goes on display columns
			// through Splits[0].DisplayColumns[]. For GR, VS and TVD the two indices differ: GR's
			// layout is on display column 3, VS's on 1 and TVD's on 2, so a width change here must
			// use the display index. GR gets no NumberFormat, so it shows the grid's default
			// formatting.
			dtgGammaReading.Splits[0].DisplayColumns[3].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[3].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[3].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[3].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
			//VSEC
			dtgGammaReading.Columns[2].Caption = "VS";
			// ".00" keeps two decimals and drops a zero integer part under .NET custom formatting,
			// so 0.5 shows as .50 and 12.3456 as 12.35.
			dtgGammaReading.Columns[2].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[1].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[1].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[1].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[1].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
			//TVD
			dtgGammaReading.Columns[3].Caption = "TVD";
			dtgGammaReading.Columns[3].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[2].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[2].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//GRA
			dtgGammaReading.Columns[4].Caption = "Adj\nGR";
			// The \n in captions such as "Adj\nGR" breaks the header onto two lines; the header
			// height is doubled near the end of SetDisplay so that these lines fit.
			dtgGammaReading.Splits[0].DisplayColumns[4].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[4].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[4].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[4].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
			//DIP
			dtgGammaReading.Columns[5].Caption = "Dip";
			dtgGammaReading.Columns[5].NumberFormat = "0.0";
			dtgGammaReading.Splits[0].DisplayColumns[5].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[5].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[5].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[5].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//PREVDIP
			dtgGammaReading.Columns[6].Caption = "Prev\nDip";
			dtgGammaReading.Columns[6].NumberFormat = "0.0";
			dtgGammaReading.Splits[0].DisplayColumns[6].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[6].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[6].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[6].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//TSPD
			dtgGammaReading.Columns[7].Caption = "Dip TSP";
			dtgGammaReading.Columns[7].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[7].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[7].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[7].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[7].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//TSP
			dtgGammaReading.Columns[8].Caption = "Dip/Fault\nTSP";
			dtgGammaReading.Columns[8].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[8].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[8].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[8].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[8].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//VTSPTARG
			dtgGammaReading.Columns[9].Caption = "Var from\nTSP 0";
			dtgGammaReading.Columns[9].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[9].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[9].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[9].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[9].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//DENS
			dtgGammaReading.Columns[10].Caption = "Density";
			dtgGammaReading.Columns[10].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[10].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[10].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[10].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[10].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//RES
			dtgGammaReading.Columns[11].Caption = "Resistivity";
			dtgGammaReading.Columns[11].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[11].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[11].Width = 63;
			dtgGammaReading.Splits[0].DisplayColumns[11].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[11].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//USER1
			dtgGammaReading.Columns[12].Caption = "User 1";
			dtgGammaReading.Columns[12].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[12].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[12].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[12].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[12].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//USER2
			dtgGammaReading.Columns[13].Caption = "User 2";
			dtgGammaReading.Columns[13].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[13].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[13].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[13].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[13].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//UPLOG
			dtgGammaReading.Columns[14].Caption = "Up\nLog";
			// Up Log and Down Log, like GR and Adj GR, get no NumberFormat and a column width of
			// 40.
			dtgGammaReading.Splits[0].DisplayColumns[14].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[14].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[14].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[14].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//DOWNLOG
			dtgGammaReading.Columns[15].Caption = "Down\nLog";
			dtgGammaReading.Splits[0].DisplayColumns[15].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[15].Width = 40;
			dtgGammaReading.Splits[0].DisplayColumns[15].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[15].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//MAPN
			dtgGammaReading.Columns[16].Caption = "N/-S";
			dtgGammaReading.Columns[16].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[16].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[16].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[16].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[16].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//MAPE
			dtgGammaReading.Columns[17].Caption = "E/-W";
			dtgGammaReading.Columns[17].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[17].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[17].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[17].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[17].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//INCLINATION
			dtgGammaReading.Columns[18].Caption = "Inclination";
			dtgGammaReading.Columns[18].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[18].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[18].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[18].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[18].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			//AZIMUTH
			dtgGammaReading.Columns[19].Caption = "Azimuth";
			dtgGammaReading.Columns[19].NumberFormat = ".00";
			dtgGammaReading.Splits[0].DisplayColumns[19].Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);
			dtgGammaReading.Splits[0].DisplayColumns[19].Width = 60;
			dtgGammaReading.Splits[0].DisplayColumns[19].Visible = true;
			dtgGammaReading.Splits[0].DisplayColumns[19].HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);

			//Data Alignment
			dtgGammaReading.Style.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Far);

			//All other curves will be added to the end of the list by default
			for (int i = 20; i < dtgGammaReading.Columns.Count; i++)
			{
				//just use the column Name, since it corresponds to the mnemonic. chop off the leading "Gr_".
				dtgGammaReading.Columns[i].Caption = modMain.MemoryManager.CurveDataTable.Columns[i].ColumnName.Substring(3);
				// Columns past the twenty fixed ones take their caption from the table column at
				// the same index with its first three characters removed, so "Gr_XYZ" becomes
				// "XYZ"; this means grid and table columns must line up by index. A name shorter
				// than three characters makes Substring throw, and the Load handler catches that.
				// With 23 table columns the loop covers 20, 21 and 22; with 20 or fewer it does
				// not run.
				dtgGammaReading.Columns[i].NumberFormat = ".00";
				dtgGammaReading.Splits[0].DisplayColumns[i].Style.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
				dtgGammaReading.Splits[0].DisplayColumns[i].Width = 60;
				dtgGammaReading.Splits[0].DisplayColumns[i].Visible = true;
				dtgGammaReading.Splits[0].DisplayColumns[i].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
			}

			//Formatting
			dtgGammaReading.HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			((C1.Win.C1TrueDBGrid.BaseGrid.Frame)dtgGammaReading).AllowSort = false;
			// Sorting and column moves are off, so rows and columns keep the order the table gives
			// them, and header positions keep the meanings listed in the HeadClick switch.
			dtgGammaReading.AllowColMove = false;
			((Control)dtgGammaReading).TabStop = false;
			// Row selection is off; HeadClick also clears any column selection after showing its
			// message.
			dtgGammaReading.AllowRowSelect = false;
			((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.VScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
			((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.HScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
			// Splits[0] is the grid's first split; the header font, height and alignment set below
			// apply to its headings.
			var split = dtgGammaReading.Splits[0];
			// Builds a bold copy of the split's caption font for the column headers.
			var restFont = new System.Drawing.Font(split.CaptionStyle.Font, System.Drawing.FontStyle.Bold);
			split.HeadingStyle.Font = restFont;
			// Doubles the header height so two-line captions fit; a height of 17 would become 34.
			// Each call doubles the current value again, and SetDisplay is only called from the
			// Load handler.
			split.ColumnCaptionHeight = split.ColumnCaptionHeight * 2;
			split.HeadingStyle.HorizontalAlignment = (C1.Win.C1TrueDBGrid.AlignHorzEnum)(C1.Win.C1TrueDBGrid.AlignHorzEnum.Center);
			split.HeadingStyle.VerticalAlignment = (C1.Win.C1TrueDBGrid.AlignVertEnum)(C1.Win.C1TrueDBGrid.AlignVertEnum.Center);

			//Set the accept button
			AcceptButton = cmdClose;

			//Update the default button
			UpdateDefaultButton();

		}

		//Gamma Ray grid: refresh the form
		private void AdoGammaRefresh()
		{

			//Glue the Datagrid stuff back on while we remember how
			try
			{

				// The local function reads MemoryManager.CurveDataTable at the moment it is
				// called, so a table replaced since Load is the one that gets bound.
				System.Data.DataTable localCurveDataTable() { var argvar = modMain.MemoryManager.CurveDataTable; return argvar; }
				((C1.Win.C1TrueDBGrid.BaseGrid.Frame)dtgGammaReading).DataSource = localCurveDataTable();
				dtgGammaReading.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Single;
				dtgGammaReading.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.NoMarquee;
				dtgGammaReading.ColumnHeaders = true;
				dtgGammaReading.AllowArrows = false;
				// Unlike the Load handler, this block sets AllowUpdate explicitly, besides the
				// designer setting.
				dtgGammaReading.AllowUpdate = false;
				dtgGammaReading.AllowAddNew = false;
				dtgGammaReading.AllowDelete = false;
				dtgGammaReading.RecordSelectors = false;
				((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.VScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
				((C1.Win.C1TrueDBGrid.Util.SBar)dtgGammaReading.HScrollBar).Style = (C1.Win.C1TrueDBGrid.ScrollBarStyleEnum)(C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.HighlightArrow);
				dtgGammaReading.DefColWidth = 0;

			}
			catch (System.Exception exc)
			{
				// Logs and sets the same status text as the Load handler, but the rethrow below
				// passes the exception on to cmdRefresh_Click.
				Logger.Error(exc);
				//Something went wrong
				modMain.FrmMainForm.SetSbText("Window too small...");
				throw;
			}
		}

		#endregion
		#region "    Windows Form Designer generated code    "

		/// <summary>
		/// Container checked in Dispose. This class never assigns it, so it stays null and only
		/// base.Dispose does the releasing.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button cmdRefresh;
		public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgGammaReading;
		public System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool Disposing)
		{
			// Disposing is true for an explicit Dispose call; on that path owned components are
			// disposed first, then the base form releases its controls.
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Builds the layout. panel1 is docked to the bottom, 26 high, and holds Refresh and Close
		/// anchored top-right; panel2 fills the rest and holds the grid docked to fill it, so 593
		/// plus 26 gives the 619 client height. It also wires Click, HeadClick, Error and Load to
		/// the handlers above and makes cmdClose both the Accept and Cancel button.
		/// DebuggerStepThrough makes the debugger step over this method.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGammaReadingsView));
			this.cmdRefresh = new System.Windows.Forms.Button();
			this.dtgGammaReading = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.cmdClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dtgGammaReading)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			//
			// cmdRefresh
			//
			this.cmdRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRefresh.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRefresh.Location = new System.Drawing.Point(919, 4);
			this.cmdRefresh.Name = "cmdRefresh";
			this.cmdRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRefresh.Size = new System.Drawing.Size(57, 22);
			this.cmdRefresh.TabIndex = 1;
			this.cmdRefresh.Text = "&Refresh";
			this.cmdRefresh.UseVisualStyleBackColor = false;
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			//
			// dtgGammaReading
			//
			this.dtgGammaReading.AllowArrows = false;
			this.dtgGammaReading.AllowUpdate = false;
			this.dtgGammaReading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtgGammaReading.GroupByCaption = "Drag a column header here to group by that column";
			this.dtgGammaReading.Images.Add(((System.Drawing.Image)(resources.GetObject("dtgGammaReading.Images"))));
			this.dtgGammaReading.Location = new System.Drawing.Point(0, 0);
			this.dtgGammaReading.Name = "dtgGammaReading";
			this.dtgGammaReading.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.dtgGammaReading.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.dtgGammaReading.PreviewInfo.ZoomFactor = 75D;
			this.dtgGammaReading.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dtgGammaReading.PrintInfo.PageSettings")));
			this.dtgGammaReading.Size = new System.Drawing.Size(1042, 593);
			this.dtgGammaReading.TabIndex = 2;
			this.dtgGammaReading.TabStop = false;
			this.dtgGammaReading.UseCompatibleTextRendering = false;
			this.dtgGammaReading.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
			this.dtgGammaReading.HeadClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.dtgGammaReading_HeadClick);
			this.dtgGammaReading.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(this.dtgGammaReading_Error);
			this.dtgGammaReading.PropBag = resources.GetString("dtgGammaReading.PropBag");
			//
			// cmdClose
			//
			this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClose.Location = new System.Drawing.Point(982, 3);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdClose.Size = new System.Drawing.Size(57, 22);
			this.cmdClose.TabIndex = 0;
			this.cmdClose.Text = "&Close";
			this.cmdClose.UseVisualStyleBackColor = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.cmdRefresh);
			this.panel1.Controls.Add(this.cmdClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 593);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1042, 26);
			this.panel1.TabIndex = 3;
			//
			// panel2
			//
			this.panel2.Controls.Add(this.dtgGammaReading);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1042, 593);
			this.panel2.TabIndex = 4;
			//
			// frmGammaReadingsView
			//
			this.AcceptButton = this.cmdClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(1042, 619);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(50, 50);
			this.MinimizeBox = false;
			this.Name = "frmGammaReadingsView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "View Gamma Readings  (read-only)";
			this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
			this.Load += new System.EventHandler(this.frmGammaReadingsView_Load);
			((System.ComponentModel.ISupportInitialize)(this.dtgGammaReading)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
