namespace GarmeNix
{
    /// <summary>The steps of exporting a report that the user is shown.</summary>
    public enum ExportScreens
    {
        BuildingPDF
    }
}
