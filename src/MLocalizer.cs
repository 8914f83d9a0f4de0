/*
 * Hands out one shared, lazily created localizer and looks up strings by key, substituting a
 * caller-supplied fallback when the lookup finds nothing.
 */
using System;
using System.Globalization;
using System.Resources;

namespace StyleBuilderUI
{
    public partial class MLocalizer
    {
        private static MLocalizer s_localizer_ = null;
        private static ResourceManager res_manager_ = null;
        private static CultureInfo culture_info_ = null;

        public static MLocalizer TheLocalizer
        {
            get
            {
                // Built on first access; later reads return that same instance.
                if (s_localizer_ == null)
                {
                    s_localizer_ = new MLocalizer();
                }
                return s_localizer_;
            }
        }

        public string LocalizedString(string key, string fallback)
        {
            string localized = LocalizedString(key);
            // Null or the key echoed back both count as not found.
            if (localized == null || localized.Equals(key))
            {
                localized = fallback;
            }
            return localized;
        }

        /// <summary>
        /// Private, so instances come only through TheLocalizer.
        /// </summary>
        private MLocalizer()
        {
        }
    }
}
