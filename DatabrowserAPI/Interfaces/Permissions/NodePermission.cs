namespace DatabrowserAPI.Interfaces.Permissions
{
    /// <summary>
    /// Node permissions checked through the core service; the name is what is sent.
    /// </summary>
    public enum NodePermission
    {
        ManageConfig
    }
}
