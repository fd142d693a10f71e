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
