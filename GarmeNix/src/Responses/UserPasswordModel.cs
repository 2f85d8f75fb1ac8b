namespace GarmeNix.Responses
{
    /// <summary>
    /// The web path's answer to a password change: each field's error, and whether the new
    /// password was taken.
    /// </summary>
    public class UserPasswordModel
    {
        public string OldPasswordError { get; set; }
        public string NewPasswordError { get; set; }
        public bool HasOldPasswordError { get; set; }
        public bool HasNewPasswordError { get; set; }
        public bool? OkNewPassword { get; set; }
    }
}
