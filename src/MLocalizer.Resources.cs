using System.Globalization;
using System.Resources;

namespace StyleBuilderUI
{
    public partial class MLocalizer
    {
        /// <summary>
        /// The text for the key in the program's strings resource, for the current UI culture; null
        /// when there is none.
        /// </summary>
        public string LocalizedString(string key)
        {
            if (res_manager_ == null)
            {
                res_manager_ = new ResourceManager("StyleBuilderUI.Strings", typeof(MLocalizer).Assembly);
                culture_info_ = CultureInfo.CurrentUICulture;
            }
            return res_manager_.GetString(key, culture_info_);
        }
    }
}
