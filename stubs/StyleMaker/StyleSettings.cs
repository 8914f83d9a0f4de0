// Stand-in for the program's native core (see README): the style's settings, the object that the
// UI's controls bind to. Every change is a change of the document.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace style_maker
{
    public class StyleSettings : INotifyPropertyChanged
    {
        private readonly StyleMakerApp app_;
        private decimal drop_out_length_, fade_out_factor_, halo_length_, extension_length_;
        private bool use_halo_, use_extensions_, accented_profiles_, depth_cueing_;
        private Color color_;
        private string style_name_;

        public event PropertyChangedEventHandler PropertyChanged;

        // Under Mono a control bound straight onto this object re-reads a property only on its
        // <Property>Changed event, so Reset, the core's own change, raises these.
        public event EventHandler StkDropOutLengthChanged, StkFadeOutFactorChanged, StkColorChanged, UseHaloChanged,
            HaloLengthChanged, UseExtensionsChanged, ExtensionLengthChanged, AccentedProfilesChanged, DepthCueingChanged,
            StyleNameChanged, StkWidthTxtChanged;

        internal StyleSettings(StyleMakerApp app)
        {
            app_ = app;
            Reset();
        }

        internal void Reset()
        {
            drop_out_length_ = 3.0m;
            fade_out_factor_ = 1.5m;
            halo_length_ = 5;
            extension_length_ = 10;
            use_halo_ = use_extensions_ = accented_profiles_ = depth_cueing_ = false;
            color_ = Color.Black;
            style_name_ = "";
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            foreach (EventHandler changed in new[] { StkDropOutLengthChanged, StkFadeOutFactorChanged, StkColorChanged,
                UseHaloChanged, HaloLengthChanged, UseExtensionsChanged, ExtensionLengthChanged, AccentedProfilesChanged,
                DepthCueingChanged, StyleNameChanged, StkWidthTxtChanged })
            {
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public decimal StkDropOutLength { get { return drop_out_length_; } set { Set(ref drop_out_length_, value); } }
        public decimal StkFadeOutFactor { get { return fade_out_factor_; } set { Set(ref fade_out_factor_, value); } }
        public decimal StkFadeOutMin { get { return 0.1m; } }
        public Color StkColor { get { return color_; } set { Set(ref color_, value); } }
        public bool UseHalo { get { return use_halo_; } set { Set(ref use_halo_, value); } }
        public decimal HaloLength { get { return halo_length_; } set { Set(ref halo_length_, value); } }
        public bool UseExtensions { get { return use_extensions_; } set { Set(ref use_extensions_, value); } }
        public decimal ExtensionLength { get { return extension_length_; } set { Set(ref extension_length_, value); } }
        public bool AccentedProfiles { get { return accented_profiles_; } set { Set(ref accented_profiles_, value); } }
        public bool DepthCueing { get { return depth_cueing_; } set { Set(ref depth_cueing_, value); } }
        public string StyleName { get { return style_name_; } set { Set(ref style_name_, value); } }

        public string StkWidthTxt
        {
            get { return app_.StrokeWidth.ToString(CultureInfo.InvariantCulture); }
            set { app_.SetStrokeWidth(int.Parse(value, CultureInfo.InvariantCulture)); }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (!Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
                app_.SettingChanged();
            }
        }
    }
}
