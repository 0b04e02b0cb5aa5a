/*
 * Registers user-scoped settings on an ApplicationSettingsBase at run time and reads and writes
 * them by name. AddSettings builds one property per FormSetting, typed from its generic argument
 * and bound to the local file provider, then reloads so stored values replace the defaults;
 * GetSetting and SaveSettings then work on those names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DRANEREL.Application.AppSettings
{
    /// <summary>
    /// Creates new properties/settings on the application settings for form specific configurations
    /// </summary>
    public class DynamicSettingsService
    {
        private readonly ApplicationSettingsBase _settings;
        public DynamicSettingsService(ApplicationSettingsBase settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Add a list of form settings to the settings with the default values
        /// </summary>
        /// <param name="formSettings">settings to add and their default</param>
        public void AddSettings(IEnumerable<FormSetting> formSettings)
        {
            var isp = _settings.Providers["LocalFileSettingsProvider"];
            
            foreach (var settings in formSettings)
            {
                // Each item must be a FormSetting<T>, because a non-generic subclass has no
                // generic arguments and First throws.
                var type = settings.GetType().GetGenericArguments().First();

                var sp = new SettingsProperty(settings.Name)
                {
                    PropertyType = type,
                    DefaultValue = settings.Default,
                    Provider = isp,
                    SerializeAs = SettingsSerializeAs.Xml
                };
                
                sp.Attributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
                
                _settings.Properties.Add(sp);
            }
            
            // Reload drops cached values, so the new properties are read from the stored user file
            // or fall back to their defaults.
            _settings.Reload();
        }

        public bool HasSetting(string name)
        {
            return _settings.Properties[name] != null;
        }

        public T GetSetting<T>(string name)
        {
            if (!HasSetting(name))
            {
                // A name that is not registered gives default(T) instead of an exception.
                return default(T);
            }

            // T must match the registered PropertyType exactly: unboxing a stored long as int
            // throws InvalidCastException.
            return (T)_settings[name];
        }

        public void SaveSettings(IEnumerable<Tuple<string, object>> values)
        {
            foreach (var value in values)
            {
                _settings[value.Item1] = value.Item2;
            }

            // Assignments stay in memory until Save writes them all, and an unregistered name
            // throws at the indexer before Save is reached.
            _settings.Save();
        }
    }
}
