/*
 * Loads the stored note of the lateral in PublicDef.gLateralNumber into a text box when the form
 * opens, and saves the edited text back to that same lateral. Every handler reads the global
 * again, so the form always edits whichever lateral it names at the time of the call. Add
 * Interpretation changes only the text box. Nothing reaches storage until Save, which refuses
 * blank text and then closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANEREL.Application.Notes;
using DRANEREL.Application.Well.Service;
using LatNavNet.Custom.Classes;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Edits the open lateral's note, the single LateralNote record LateralService keeps per
    /// lateral. Add Interpretation puts the generated interpretation text above the note.
    /// </summary>
    internal class frmLatNote : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmLatNote));
        private readonly LateralService _lateralService = new LateralService();
        private readonly ILateralNoteService _lateralNoteService = new LateralNoteService();

        private TextBox txtNote;
        private Button cmdAddInterpretation;
        private Button cmdSave;
        private Button cmdClose;

        public frmLatNote()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmLatNote_Load(object sender, EventArgs e)
        {
            txtNote.Text = _lateralService.GetLateralNotes(PublicDef.gLateralNumber);
            // Puts the caret at the start of the note, so the form opens on the beginning of the
            // text.
            txtNote.SelectionStart = 0;
        }

        private void cmdAddInterpretation_Click(object sender, EventArgs e)
        {
            try
            {
                // The generated text goes in front of whatever the box holds now, unsaved edits
                // included. Clicking twice adds the interpretation twice.
                txtNote.Text = _lateralNoteService.GenerateLateralNote(PublicDef.gLateralNumber) + txtNote.Text;
            }
            catch (Exception ex)
            {
                // The interpretation needs survey and dip data; without them nothing is added.
                Logger.Error(ex);
                MessageBox.Show("The interpretation could not be generated: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, so this form cannot save a blank note.
            if (string.IsNullOrWhiteSpace(txtNote.Text))
            {
                MessageBox.Show("Please enter a note.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The status bar is updated and the form closed only after AddLateralNote returns; if
            // it throws, the form stays open with the text intact.
            _lateralService.AddLateralNote(PublicDef.gLateralNumber, txtNote.Text);
            modMain.FrmMainForm.SetSbText("Lateral note saved...");
            Close();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            txtNote = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, AcceptsReturn = true, Font = new Font("Courier New", 9F) };
            cmdAddInterpretation = new Button { Text = "&Add Interpretation", Size = new Size(120, 23), Location = new Point(6, 6) };
            cmdAddInterpretation.Click += cmdAddInterpretation_Click;
            cmdSave = new Button { Text = "&Save", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(334, 6) };
            cmdSave.Click += cmdSave_Click;
            cmdClose = new Button { Text = "&Close", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(415, 6) };
            cmdClose.Click += cmdClose_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35, Width = 496 };
            buttons.Controls.AddRange(new Control[] { cmdAddInterpretation, cmdSave, cmdClose });

            Controls.Add(txtNote);
            Controls.Add(buttons);
            CancelButton = cmdClose;
            ClientSize = new Size(496, 360);
            Name = "frmLatNote";
            Text = "Lateral Notes";
            Load += frmLatNote_Load;
            ResumeLayout(false);
        }
    }
}
