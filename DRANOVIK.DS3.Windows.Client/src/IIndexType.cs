namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Indexes into the inverter tree's image list (IL_InverterTypes): a device or group shows the
    /// server image, a module the cube, a back plane the cubes; Refresh marks a node that is being
    /// refreshed.
    /// </summary>
    public enum IIndexType
    {
        Group = 0,
        Module = 1,
        BackPlane = 2,
        Refresh = 4
    }
}
