/*
 * Restores the chart window layout, takes files dropped on the main form for upload to the current
 * well, and handles ribbon toggles and buttons that save user settings, update open chart windows
 * or open dialogs. A drop passes through frmMain_DragEnter, which allows a copy, then
 * frmMain_DragDrop, which sends plain file paths to DropFiles or virtual files described by a
 * FileGroupDescriptor to DropAttachments. Both routes end in the three-argument DropFiles, which
 * asks for confirmation before UploadFiles. The arrangement code and the toggles share
 * modMain.FrmChartsDisplayList with the rest of the form.
 */
using C1.Win.C1Ribbon;
using DRANEREL.Application.Calculations;
using DRANEREL.Charting.Entity;
using DRANEREL.Logging;
using LatNavNet.Controls;
using LatNavNet.Custom.Classes;
using LatNavNet.PDF;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using DRANEREL.Application.Calculations.DipTesting;

namespace LatNavNet
{
	internal partial class frmMain : FormBase
	{
		/// <summary>
		/// Each newline-separated entry in the WindowArrangement setting is "key, id" with optional
		/// "x, y, width, height". It returns false at once when the setting is empty, so
		/// default-open reports are then not opened here. Otherwise it returns true only if at
		/// least one chart window (key C or R) was opened.
		/// </summary>
		public bool ShowDefaultArrangement()
		{
			string windowArrangement = Properties.Settings.Default.WindowArrangement;
			if (string.IsNullOrEmpty(windowArrangement))
			{
				return false;
			}
			List<string> entries = windowArrangement.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
			List<string> defaultOpenEntries = (from r in modMain.MemoryManager.VisualizerReports
				where r.Report.IsDefaultOpen
				select r into vr
				select string.Format("{0}, {1}", "R", vr.ReportID)).ToList<string>();
			// When any report is marked default-open, the saved entries are discarded and replaced
			// by "R, reportId" entries, which carry no bounds, so saved positions are not applied.
			if (defaultOpenEntries.Any<string>())
			{
				entries.Clear();
				entries.AddRange(defaultOpenEntries);
			}
			List<Guid> openCharts = new List<Guid>();
			foreach (string entry in entries)
			{
				// Each entry needs at least a key and a Guid id; the key is compared exactly, so
				// an entry with any other key opens nothing.
				string[] fields = entry.Split(new char[] { ',' });
				string formKey = fields[0];
				Guid id = new Guid(fields[1]);
				FormBase formBase = null;
				if (!(formKey == "C"))
				{
					if (!(formKey == "D"))
					{
						if (formKey == "R")
						{
							VisualizerReport visualizerReport = modMain.MemoryManager.VisualizerReports.FirstOrDefault((VisualizerReport r) => r.ReportID == id);
							if (visualizerReport == null)
							{
								continue;
							}
							// An existing window for the same report is reused; a new
							// frmChartsDisplay is created only when none exists.
							formBase = (from f in modMain.FrmChartsDisplayList
								where f.VReport.Report.ReportID == visualizerReport.Report.ReportID
								select f).FirstOrDefault<frmChartsDisplay>() ?? new frmChartsDisplay(visualizerReport);
							openCharts.Add(visualizerReport.Report.ReportID);
						}
					}
					else
					{
						// A D entry holds an axis id, not a report id, and it reuses the single
						// modMain.FrmDr window, creating it only on first use; it is not added to
						// openCharts, so it neither counts toward the result nor protects a chart
						// window from closing.
						VisualizerReport dipReport = modMain.MemoryManager.VisualizerReports.FirstOrDefault((VisualizerReport r) => r.Report.XAxisID == id || r.Report.VerticalYAxisID == id);
						if (dipReport == null)
						{
							continue;
						}
						formBase = (modMain.FrmDr ?? (modMain.FrmDr = new frmFormationDip(dipReport)));
					}
				}
				else
				{
					// A C entry is matched on either the X axis id or the vertical Y axis id of a
					// report, then handled like an R entry.
					VisualizerReport chartReport = modMain.MemoryManager.VisualizerReports.FirstOrDefault((VisualizerReport r) => r.Report.XAxisID == id || r.Report.VerticalYAxisID == id);
					if (chartReport == null)
					{
						continue;
					}
					formBase = (from f in modMain.FrmChartsDisplayList
						where f.VReport.Report.ReportID == chartReport.Report.ReportID
						select f).FirstOrDefault<frmChartsDisplay>() ?? new frmChartsDisplay(chartReport);
					openCharts.Add(chartReport.Report.ReportID);
				}
				if (formBase != null)
				{
					this.ShowForm(formBase, false);
					// Bounds are read from fields 2 to 5 only when the entry has more than two
					// fields; DoEvents lets the window process the new bounds before the next
					// entry is opened.
					if (fields.Length > 2)
					{
						int x = int.Parse(fields[2]);
						int y = int.Parse(fields[3]);
						int width = int.Parse(fields[4]);
						int height = int.Parse(fields[5]);
						formBase.SetBounds(x, y, width, height);
						Application.DoEvents();
					}
				}
			}
			(from f in modMain.FrmChartsDisplayList
				where !openCharts.Contains(f.VReport.Report.ReportID)
				select f).ToList<frmChartsDisplay>().ForEach(delegate(frmChartsDisplay f)
			{
				// Every chart window whose report was not opened by this arrangement is closed, so
				// after the call only the listed charts remain.
				f.Close(false);
			});
			Application.DoEvents();
			return openCharts.Any<Guid>();
		}

		/// <summary>
		/// The setting is saved before the zoom is reapplied with the current text of the zoom
		/// combo box.
		/// </summary>
		private void cbZoomWidthOnly_CheckedChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.ZoomWidthOnly = this.cbZoomWidthOnly.Checked;
			Properties.Settings.Default.Save();
			this.AdjustChartZoom();
		}

		public void AdjustChartZoom()
		{
			this.AdjustChartZoom(this.cmbZoom.Text);
		}

		private void btnConnect_Click(object sender, EventArgs e)
		{
			// The login prompt runs only when CheckForOnline is false; the heartbeat tick is then
			// called directly so that IsOnline is refreshed before it is checked.
			if (!PublicDef.CheckForOnline)
			{
				MainSupport.UserLogIn(false);
			}
			this.tmrHeartbeat_Tick(null);
			if (!PublicDef.IsOnline)
			{
				MessageBox.Show("Connection to server is not available.", "Connect error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void frmMain_DragDrop(object sender, DragEventArgs e)
		{
			// Drops are ignored until a lateral is selected; real file paths take priority over
			// virtual files.
			if (PublicDef.gLateralNumber == Guid.Empty)
			{
				return;
			}
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				this.DropFiles(sender, e);
				return;
			}
			if (e.Data.GetDataPresent("FileGroupDescriptor"))
			{
				this.DropAttachments(sender, e);
			}
		}

		private void DropAttachments(object sender, DragEventArgs e)
		{
			// A unique temp folder per drop keeps files from different drops apart; the finally
			// block deletes it with its contents whether the upload succeeds or fails, so the
			// files must be fully used before DropFiles returns.
			string tempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			try
			{
				OutlookDataObject outlookDataObject = new OutlookDataObject(e.Data);
				string[] dataFileNames = outlookDataObject.GetDataFileNames();
				// With no names the method returns before the folder is created, and the finally
				// block finds nothing to delete.
				if (!dataFileNames.Any<string>())
				{
					return;
				}
				Stream[] fileStreams = outlookDataObject.GetFileStreams();
				string[] savedFiles = new string[dataFileNames.Length];
				Directory.CreateDirectory(tempFolder);
				for (int i = 0; i < dataFileNames.Length; i++)
				{
					// Streams are matched to names by index and rewound before writing;
					// GetFileName keeps only the name, so two attachments with the same name write
					// to one path and the later one overwrites the earlier.
					MemoryStream memoryStream = (MemoryStream)fileStreams[i];
					memoryStream.Seek(0L, SeekOrigin.Begin);
					string savedFile = Path.Combine(tempFolder, Path.GetFileName(dataFileNames[i]));
					savedFiles[i] = savedFile;
					using (FileStream fileStream = File.Create(savedFile))
					{
						memoryStream.WriteTo(fileStream);
					}
				}
				this.DropFiles(sender, e, savedFiles);
			}
			catch (Exception ex)
			{
				frmMain.Logger.Error(ex);
				// Failures from reading the dropped data, writing the files or uploading are
				// logged and shown, not rethrown.
				MessageBox.Show(string.Format("An error occurred uploading files.  {0}", ex.Message), "Upload error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if (Directory.Exists(tempFolder))
				{
					Directory.Delete(tempFolder, true);
				}
			}
		}

		private void DropFiles(object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			this.DropFiles(sender, e, files);
		}

		private void DropFiles(object sender, DragEventArgs e, string[] files)
		{
			string qualifiedName = modMain.MemoryManager.Well.QualifiedName;
			string fileWord = (files.Length == 1) ? "file" : "files";
			// TopMost keeps the confirmation box in front while the drag source may still hold
			// focus, and it is reset after the answer. For one file the prompt reads "Upload 1
			// file to '<well>'?".
			base.TopMost = true;
			if (MessageBox.Show(this, string.Format("Upload {0} {1} to '{2}'?", files.Length, fileWord, qualifiedName), "Confirm upload", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				this.UploadFiles(sender, e, files);
			}
			base.TopMost = false;
		}

		private void frmMain_DragEnter(object sender, DragEventArgs e)
		{
			if (PublicDef.gLateralNumber == Guid.Empty)
			{
				return;
			}
			// Leaving Effect unset when no lateral is selected or no file data is present makes
			// the form refuse the drop.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor"))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void btnSeriesData_Click(object sender, EventArgs e)
		{
			frmSeriesData form = new frmSeriesData();
			this.ShowForm(form, true);
		}

		private void btnRefreshLabels_Click(object sender, EventArgs e)
		{
			// Labels are rebuilt for every report, including those without an open window, using
			// the current legend, shading and label settings.
			modMain.MemoryManager.VisualizerReports.ForEach(delegate(VisualizerReport vr)
			{
				vr.RestoreAllLabels(new BuildChartOptions
				{
					ShowLegend = Properties.Settings.Default.ShowLegends,
					ShowShading = Properties.Settings.Default.ShowShading,
					ShowLabels = Properties.Settings.Default.ShowLabels
				}, true);
			});
		}

		private void cbShowLegends_CheckedChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.ShowLegends = this.cbShowLegends.Checked;
			Properties.Settings.Default.Save();
			// The new value is saved first, then applied to each open chart window.
			modMain.FrmChartsDisplayList.ForEach(delegate(frmChartsDisplay cd)
			{
				cd.ShowLegend(this.cbShowLegends.Checked);
			});
		}

		private void btnWaypoints_Click(object sender, EventArgs e)
		{
			frmAddWaypoints form = new frmAddWaypoints();
			this.ShowForm(form, true);
		}

		private void cbShowLabels_CheckedChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.ShowLabels = this.cbShowLabels.Checked;
			Properties.Settings.Default.Save();
			modMain.FrmChartsDisplayList.ForEach(delegate(frmChartsDisplay cd)
			{
				cd.ShowLabels(this.cbShowLabels.Checked);
			});
		}

		private void btnChangeScales_Click(object sender, EventArgs e)
		{
			// Only the topmost chart window is rescaled; nothing happens when no chart window is
			// open.
			if (modMain.FrmChartsDisplayTop == null)
			{
				return;
			}
			frmReportScale form = new frmReportScale(modMain.FrmChartsDisplayTop, null);
			this.ShowForm(form, true);
		}

		private void mnuAddCalculatedCurve_Click(object sender, EventArgs e)
		{
			frmCalculatedCurves form = new frmCalculatedCurves();
			this.ShowForm(form, true);
		}

		private void btnCreateQuickPDF_Click(object sender, EventArgs e)
		{
			frmChartsDisplay frmChartsDisplayTop = LatNavNet.modMain.FrmChartsDisplayTop;
			DRANEREL.Charting.Entity.Report report = frmChartsDisplayTop?.VReport?.Report;
			// The quick PDF is built from the topmost chart's report and is skipped when there is
			// no chart or report.
			if (report == null)
			{
				return;
			}
			QuickPDFReport quickPDFReport = new QuickPDFReport(report);
			quickPDFReport.CreateQuickReport();
		}

		private void btnDipTest_Click(object sender, EventArgs e)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var dipTestData = new BuildDipDataForTesting();
				var data = new FormDipDataFromMemoryManager();
				// Dots are replaced across the whole base path, including ".csv"; for a well named
				// "A.1" the dips file becomes d:\projects\dip_compare\A_1_csv_dips.csv.
				string sBaseFile = string.Format(@"d:\projects\dip_compare\{0}.csv", modMain.MemoryManager.Well.QualifiedName);
				var ranges = dipTestData.GetDips(data).ToList();
				dipTestData.OutputDipRanges(ranges, string.Format("{0}_dips.csv", sBaseFile.Replace(@".", @"_")));
				foreach (var range in ranges.Where(dr => dr.Dip.HasValue))
				{
					// Only ranges that have a dip value are calculated.
					CalcEngine.CalculateDipSegment(range.BeginDepth, range.EndDepth, range.Dip.Value);
				}
				// When the lateral defines no null value, -999.25 is used, and the step falls back
				// to 1.
				var nullValue = modMain.MemoryManager.Lateral.NullValue ?? -999.25;
				stopWatch.Stop();
				dipTestData.OutputFaults(string.Format("{0}_faults.csv", sBaseFile.Replace(@".", @"_")), modMain.MemoryManager.Lateral.Faults);
				dipTestData.OutputValues(string.Format(@"{0}_vars.csv", sBaseFile.Replace(@".", @"_")), nullValue, modMain.MemoryManager.Lateral.Step ?? 1, DbTools.GetVariance(modMain.MemoryManager.OffsetsManager.Primary.OffsetID, modMain.MemoryManager.Lateral.LateralID), modMain.MemoryManager.Tsp0);
				dipTestData.OutputResults(data, string.Format(@"{0}_result.csv", sBaseFile.Replace(@".", @"_")), nullValue);
				modMain.MemoryManager.Cancel();
			}
			catch (Exception ex)
			{
				// Errors are only logged; the user sees no message.
				Logger.Error(ex);
			}
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// The designer components are disposed only on an explicit dispose, and the base
			// dispose always runs afterward.
			if (Disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(Disposing);
		}
	}
}
