namespace Telrotec.Common.Attributes
{
    /// <summary>
    /// What a list request does: refill the list from its first page, or add the next page.
    /// </summary>
    public enum ListActionType
    {
        Refresh,
        Load
    }
}
