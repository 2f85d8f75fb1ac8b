/*
 * Aliases stored fields under the saved-users screen's names; they and the four values after them
 * stay out of the SQLite table, but only the aliases also skip JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace GarmeNix
{
    /// <summary>
    /// The names the saved-users screen reads a user under.
    /// </summary>
    public partial class UserInfo
    {
        [Ignore, JsonIgnore] public string Login { get => Username; set => Username = value; }
        [Ignore, JsonIgnore] public string CompanyName { get => ServerName; set => ServerName = value; }
        [Ignore, JsonIgnore] public string fullname { get => FullName; set => FullName = value; }
        /// <summary>
        /// Setting is_selected writes IsCurrentLogin itself, so the stored flag changes too.
        /// </summary>
        [Ignore, JsonIgnore] public bool is_selected { get => IsCurrentLogin; set => IsCurrentLogin = value; }
        [Ignore] public bool HasImage { get; set; }
        [Ignore] public int plus_ftr { get; set; }
        [Ignore] public string EasyUrl { get; set; }
        [Ignore] public string Download_URL { get; set; }
    }
}
