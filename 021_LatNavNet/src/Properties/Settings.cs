using System.Configuration;

namespace LatNavNet.Properties
{
    // The program's user settings (display choices and the ribbon's state), kept per user by .NET's settings provider.
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UpgradeRequired { get => (bool)this[nameof(UpgradeRequired)]; set => this[nameof(UpgradeRequired)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RibbonMinimized { get => (bool)this[nameof(RibbonMinimized)]; set => this[nameof(RibbonMinimized)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string QatItems { get => (string)this[nameof(QatItems)]; set => this[nameof(QatItems)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WindowArrangement { get => (string)this[nameof(WindowArrangement)]; set => this[nameof(WindowArrangement)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowShading { get => (bool)this[nameof(ShowShading)]; set => this[nameof(ShowShading)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowLegends { get => (bool)this[nameof(ShowLegends)]; set => this[nameof(ShowLegends)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowLabels { get => (bool)this[nameof(ShowLabels)]; set => this[nameof(ShowLabels)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHeader { get => (bool)this[nameof(ShowHeader)]; set => this[nameof(ShowHeader)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseCurlyCalc { get => (bool)this[nameof(UseCurlyCalc)]; set => this[nameof(UseCurlyCalc)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ZoomWidthOnly { get => (bool)this[nameof(ZoomWidthOnly)]; set => this[nameof(ZoomWidthOnly)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseDots { get => (bool)this[nameof(UseDots)]; set => this[nameof(UseDots)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowPointForms { get => (bool)this[nameof(ShowPointForms)]; set => this[nameof(ShowPointForms)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CanSelectOffset { get => (bool)this[nameof(CanSelectOffset)]; set => this[nameof(CanSelectOffset)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DbBackground { get => (bool)this[nameof(DbBackground)]; set => this[nameof(DbBackground)] = value; }
    }
}
