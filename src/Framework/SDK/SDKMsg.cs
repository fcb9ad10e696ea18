namespace Framework.SDK
{
    /// <summary>
    /// A message from the platform SDK.
    /// </summary>
    public class SDKMsg
    {
    }
}
