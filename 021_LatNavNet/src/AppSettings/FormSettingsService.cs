/*
 * Saves and restores each form's window size, location and state using two stores: named entries
 * in the application settings object, reached through DynamicSettingsService, and per-user JSON
 * records, reached through UserSettingService. AddFormSettings registers three entry names for
 * every FormBase subclass found by reflection. LoadWindowState reads the settings entries first.
 * If there are none, it falls back to JSON saved under the form's own name and then under its
 * default name. SaveWindowState writes to the settings store only when a Location entry already
 * exists there, and otherwise to JSON. The list of registered entries is cached in a static field
 * that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DRANEREL.Application.AppSettings;
using DRANEREL.Application.UserSetting.Service;
using LatNavNet.Properties;
using LinqKit;
using log4net;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;

namespace LatNavNet.AppSettings
{
    public class FormSettingsService
    {
        /// <summary>
        /// Wraps Settings.Default; every key is "&lt;form name&gt;_Size", "&lt;form
        /// name&gt;_Location" or "&lt;form name&gt;_WindowState".
        /// </summary>
        private readonly DynamicSettingsService _service = new DynamicSettingsService(Settings.Default);
        private readonly UserSettingService _userSettingService = new UserSettingService();

        /// <summary>
        /// Built lazily by AddFormSettings or ResetAllFormSettingsToDefaults. It holds the
        /// unevaluated LINQ query, so each enumeration scans the assembly's types again.
        /// </summary>
        private static IEnumerable<FormSetting> _formSettings;

        //---------------------------------------------------------------------
        public void Upgrade()
        {
            // The flag keeps the migration to a single run: Upgrade copies values from the
            // previous application version, then the flag is cleared and saved.
            if (!Settings.Default.UpgradeRequired)
            {
                return;
            }

            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
        }

        //---------------------------------------------------------------------
        public void AddFormSettings()
        {
            if (_formSettings == null)
            {
                _formSettings = BuildFormSettings();
            }

            _service.AddSettings(_formSettings);
        }

        //---------------------------------------------------------------------
        private static IEnumerable<FormSetting> BuildFormSettings()
        {
            // IsSubclassOf matches subclasses at any depth but not FormBase itself. Each match
            // yields three entries keyed by its short type name, with no default location or size.
            return typeof(FormBase).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(FormBase)))
                .SelectMany(t => BuildFormSettings(t));
        }

        //---------------------------------------------------------------------
        private static IEnumerable<FormSetting> BuildFormSettings(Type formType, Point? defaultLocation = null,
            Size? defaultSize = null)
        {
            return BuildFormSettings(formType.Name, defaultLocation, defaultSize);
        }

        //---------------------------------------------------------------------
        private static IEnumerable<FormSetting> BuildFormSettings(string name, Point? defaultLocation = null,
            Size? defaultSize = null)
        {
            // For a form named "Main" this gives "Main_Size", "Main_Location" and
            // "Main_WindowState".
            var settings = new List<FormSetting>();

            settings.Add(new FormSetting<Size?>
            {
                Name = $"{name}_Size",
                DefaultValue = defaultSize
            });

            settings.Add(new FormSetting<Point?>
            {
                Name = $"{name}_Location",
                DefaultValue = defaultLocation
            });

            // Size and location default to null, meaning "nothing stored", but the window state
            // always has a value, Normal.
            settings.Add(new FormSetting<FormWindowState>
            {
                Name = $"{name}_WindowState",
                DefaultValue = FormWindowState.Normal
            });

            return settings;
        }

        //---------------------------------------------------------------------
        public void LoadWindowState(FormBase form,
            bool setWindowState = true,
            bool setLocation = true,
            Point? defaultLocation = null,
            bool setSize = true,
            FormBase offsetForm = null,
            Size offset = default(Size))
        {
            // Null only when neither store has anything for the form; the form is then left
            // untouched.
            var formSettings = GetFormSettings(form);

            if (formSettings == null)
            {
                return;
            }

            // Save original location
            var originalLocation = form.Location;

            // A stored location wins; defaultLocation is used only when nothing is stored.
            if (setLocation && formSettings.Location != null)
            {
                form.Location = formSettings.Location.Value;
            }
            else if (setLocation && defaultLocation != null)
            {
                form.Location = defaultLocation.Value;
            }

            // In case a monitor is disconnected
            if (setLocation && !IsOnScreen(form))
            {
                // If the new top-left corner is outside every screen's working area, the form goes
                // back to the location it had when this method was called.
                form.Location = originalLocation;
            }

            // There is no default size, so the form keeps its current size when none is stored.
            if (setSize && formSettings.Size != null)
            {
                form.Size = formSettings.Size.Value;
            }

            if (setWindowState)
            {
                // The state is set after size and location, so a form that is then maximized keeps
                // the stored bounds as its normal bounds.
                form.WindowState = formSettings.State;
            }

            if (setLocation && offsetForm != null)
            {
                // offsetForm overrides every location set above, and the result is not checked
                // against the screens. Example: offsetForm at (100,50) with offset (20,20) gives
                // (120,70).
                form.Location = offsetForm.Location + offset;
            }
        }

        //---------------------------------------------------------------------
        private FormSettings GetFormSettings(FormBase form)
        {
            // Only the Location entry decides which store is used; a stored Size with a null
            // Location still falls through to the JSON lookup.
            var hasSettings = _service.GetSetting<Point?>($"{form.FormNameForSettings}_Location") != null;

            if (hasSettings)
            {
                return new FormSettings
                {
                    Location = _service.GetSetting<Point?>($"{form.FormNameForSettings}_Location"),
                    Size = _service.GetSetting<Size?>($"{form.FormNameForSettings}_Size"),
                    State = _service.GetSetting<FormWindowState>($"{form.FormNameForSettings}_WindowState")
                };
            }

            // Looks up the current user's WindowState record under the form's own name, then under
            // its default name. SaveDefaults writes that default record.
            var json = _userSettingService.GetUserSetting(PublicDef.gUserID,
                           UserSettingKey.WindowState, form.FormNameForSettings, null) ??
                       _userSettingService.GetUserSetting(PublicDef.gUserID,
                           UserSettingKey.WindowState, form.FormNameForSettingsDefault, null);

            if (json != null)
            {
                // The JSON property names must match the FormSettings shape that SaveWindowState
                // serializes.
                return JsonConvert.DeserializeObject<FormSettings>(json);
            }

            return null;
        }

        //---------------------------------------------------------------------
        private bool IsOnScreen(Form form)
        {
            // Only the top-left corner is tested. A form whose corner lies in a working area
            // counts as on screen even if the rest of it hangs off.
            foreach (var screen in Screen.AllScreens)
            {
                Point formTopLeft = new Point(form.Left, form.Top);
                if (screen.WorkingArea.Contains(formTopLeft))
                {
                    return true;
                }
            }

            return false;
        }


        //---------------------------------------------------------------------
        public void SaveWindowState(FormBase form, bool saveDefaults = false)
        {
            // With saveDefaults the state goes under the default name, which GetFormSettings uses
            // as its second fallback.
            string formName = saveDefaults ? form.FormNameForSettingsDefault : form.FormNameForSettings;

            var state = form.WindowState;
            // The form is made Normal before its bounds are read, so a maximized or minimized form
            // records its normal bounds. It stays Normal afterwards.
            form.WindowState = FormWindowState.Normal;

            var formSettings = new FormSettings
            {
                Location = form.Location,
                Size = form.Size,
                State = state
            };

            // If the form settings exist in app.config, save them there.
            // Note: new forms should not be added to app.config
            if (_service.HasSetting($"{formName}_Location"))
            {
                // The check is that the entry exists, not that it is non-null as when loading, so
                // forms registered by AddFormSettings keep using the settings store.
                var settings = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>($"{formName}_WindowState", formSettings.State),
                    new Tuple<string, object>($"{formName}_Size", formSettings.Size),
                    new Tuple<string, object>($"{formName}_Location", formSettings.Location)
                };

                _service.SaveSettings(settings);
            }
            else
            {
                var json = JsonConvert.SerializeObject(formSettings);
                _userSettingService.SaveUserSetting(PublicDef.gUserID, UserSettingKey.WindowState, formName, json);
            }
        }

        //---------------------------------------------------------------------
        public void ResetAllFormSettingsToDefaults()
        {
            if (_formSettings == null)
            {
                _formSettings = BuildFormSettings();
            }

            // Writes each registered entry's Default back to the settings store, then purges the
            // per-user WindowState records.
            var settings = _formSettings.Select(fs => new Tuple<string, object>(fs.Name, fs.Default));
            _service.SaveSettings(settings);
            _userSettingService.PurgeOldUserSettings(UserSettingKey.WindowState.ToString(), 0);
        }

        //---------------------------------------------------------------------
        public void SaveDefaults(ICollection<FormBase> forms)
        {
            // Each form is also switched to Normal state as a side effect of SaveWindowState.
            forms.ForEach(f => SaveWindowState(f, saveDefaults: true));
        }
    }

    //-------------------------------------------------------------------------
    internal class FormSettings
    {
        /// <summary>
        /// This shape is stored as JSON. The nullable members let a missing Location or Size come
        /// back as null.
        /// </summary>
        public Point? Location { get; set; }
        public Size? Size { get; set; }
        public FormWindowState State { get; set; }
    }
}
