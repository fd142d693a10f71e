namespace LorvaTia.SysProfile
{
    /// <summary>
    /// Changing fires before the change and Changed fires after it.
    /// </summary>
    public delegate void ProfileChangingHandler(object sender, ProfileChangingArgs e);
    public delegate void ProfileChangedHandler(object sender, ProfileChangedArgs e);

    public enum ProfileChangeType
    {
        Name,
        ReadOnly,
        SetValue,
        RemoveEntry,
        RemoveSection,
        /// <summary>
        /// Other covers any change not listed above.
        /// </summary>
        Other
    }
}

namespace LorvaTia.SysProfile
{
    /// <summary>
    /// Passed to a ProfileChangingHandler before a change is made.
    /// </summary>
    public class ProfileChangingArgs : System.EventArgs
    {
    }

    /// <summary>
    /// Passed to a ProfileChangedHandler after a change is made.
    /// </summary>
    public class ProfileChangedArgs : System.EventArgs
    {
    }
}
