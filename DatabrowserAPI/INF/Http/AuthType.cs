namespace DatabrowserAPI.INF.Http
{
    /// <summary>
    /// How a request authenticates; Undefined sends the caller's bearer token as it is.
    /// </summary>
    public enum AuthType
    {
        Undefined
    }
}
