namespace Valnebex.Web.Silverlight.Core.System.Errors
{
    /// <summary>
    /// The Result values of a reply Header: 0 is success, 255 a reply that could not be read.
    /// </summary>
    public enum ResultHeader
    {
        Success = 0,
        ParseError = 255,
    }
}
