using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace LatNavNet
{
    public class FormBase : C1.Win.C1Ribbon.C1RibbonForm
    {
        private readonly AppSettings.FormSettingsService _formSettingsService = new AppSettings.FormSettingsService();

        #region Design mode
        private static readonly bool IsDesignMode;

        static FormBase()
        {
            // Evaluated once per process; when the designer hosts the form, window state is
            // neither restored nor saved.
            IsDesignMode = Process.GetCurrentProcess().ProcessName == "devenv";
        }
        #endregion

        #region Constructors
        public FormBase() : this(true)
        {
        }

        public FormBase(bool manageWindowState)
        {
            if (manageWindowState && !IsDesignMode)
            {
                // Restoring on Load applies saved settings before the form is first shown. The
                // virtual flags let a subclass choose which parts are restored.
                Load += (sender, args) => _formSettingsService.LoadWindowState(this, SetWindowState, SetLocation, DefaultLocation, SetSize, 
                    DisplayOffsetForm,
                    DisplayOffset
                    );

                // Window state is saved on every close, including a close that ends the
                // application.
                Closing += (sender, args) => _formSettingsService.SaveWindowState(this, false);
            }
        }
        #endregion

        #region Window settings
        /// <summary>
        /// Default name for the form for settings purposes is the Forms Name property.
        /// </summary>
        public virtual string FormNameForSettings => Name;
        public virtual string FormNameForSettingsDefault => Name;
        #endregion

        /// <summary>
        /// The form's background colour, the same as BackColor.
        /// </summary>
        public Color BackgroundColor { get => BackColor; set => BackColor = value; }

        #region DefaultLocation
        /// <summary>
        /// Supplies a X & Y screen coordinate defining the default position if no settings.
        /// </summary>
        /// <returns>New screen position or null if no default location</returns>
        protected virtual Point? DefaultLocation => null;

        /// <summary>
        /// Sets whether the form's window state should be restored.
        /// </summary>
        /// <returns>Returns True, if window state is to be set</returns>
        protected virtual bool SetWindowState => true;

        /// <summary>
        /// Sets whether the form should be restored to it's last size.
        /// </summary>
        /// <returns>Returns True, if size is to be set</returns>
        protected virtual bool SetSize => FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow;

        /// <summary>
        /// Sets whether the form should be restored to it's last position.
        /// </summary>
        /// <returns>Returns True, if location is to be set</returns>
        protected virtual bool SetLocation => StartPosition != FormStartPosition.CenterParent && StartPosition != FormStartPosition.CenterScreen;

        /// <summary>
        /// Form whose window state is used to determine the display offset.
        /// </summary>
        protected virtual FormBase DisplayOffsetForm => null;

        /// <summary>
        /// Offset added to the window location.
        /// </summary>
        protected virtual Size DisplayOffset => new Size(0, 0);
        #endregion

        /// <summary>
        /// Keeps this form's right edge inside the parent area. For example, with form at X=100 and
        /// width 300, parent right 800 and this width 500, x = min(400, 300) = 300.
        /// </summary>
        protected Point GetLocationToTheRightOf(C1.Win.C1Ribbon.C1RibbonForm form, bool verticallyCentered = true)
        {
            if (form == null) return new Point(0, 0);

            // An MDI child's Location is mapped with PointToScreen before it is used for
            // placement.
            Point p = form.IsMdiChild ? form.PointToScreen(form.Location) : form.Location;
            Size s = form.Size;
            Rectangle parentArea = GetParentArea();
            int x = Math.Min(p.X + s.Width, parentArea.Right - Width);
            // Centring uses only the parent area's height, not the reference form; otherwise the
            // top aligns with the form but never above 0.
            int y = verticallyCentered ? (parentArea.Height - Height) / 2 : Math.Max(p.Y, 0);

            return new Point(x, y);
        }

        protected Point GetTopLeftLocation()
        {
            return new Point(0, 0);
        }

        protected Point GetLocationCenter()
        {
            Rectangle parentArea = GetParentArea();
            int x = (parentArea.Width - Width) / 2;
            int y = (parentArea.Height - Height) / 2;

            return new Point(x, y);
        }

        /// <summary>
        /// Prefers the containing control, then the MDI parent's client area, then the bounds of
        /// the screen holding this form.
        /// </summary>
        private Rectangle GetParentArea()
        {
            Control parent = Parent;

            return parent != null ? parent.ClientRectangle :
                MdiParent?.ClientRectangle ?? Screen.GetBounds(this);
        }

        protected Point GetLocationBelow(C1.Win.C1Ribbon.C1RibbonForm form)
        {
            if (form == null) return new Point(0, 0);

            Point p = form.IsMdiChild ? form.PointToScreen(form.Location) : form.Location;
            Size s = form.Size;
            Rectangle parentArea = GetParentArea();
            // Clamping keeps the right and bottom edges inside the parent area, and gives negative
            // coordinates if this form is larger than the area.
            int x = Math.Min(p.X, parentArea.Right - Width);
            int y = Math.Min(p.Y + s.Height, parentArea.Bottom - Height);

            return new Point(x, y);
        }

        public bool CanLockMemoryManager()
        {
            // Any pending persist is awaited before the lock attempt.
            modMain.MemoryManager.WaitForPersist();
            // Returns true only when the lock is obtained; a null manager counts as failure.
            if (modMain.MemoryManager?.AttemptLock(this) == true)
                return true;

            MessageBox.Show(string.Format("Please complete change operation before proceeding.  Check window {0}.",
                modMain.MemoryManager?.LockingForm?.Text));
            return false;
        }
    }
}
