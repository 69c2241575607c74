namespace ThinStateWizard.Properties
{
    /// <summary>
    /// Names Resources.resx, the icon and step images the steps read through a
    /// ComponentResourceManager.
    /// </summary>
    class Resources
    {
    }
}
