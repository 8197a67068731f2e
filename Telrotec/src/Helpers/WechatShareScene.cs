namespace Telrotec.Helpers
{
    /// <summary>
    /// Where WeChat puts a shared item, as the scene number its SDK takes.
    /// </summary>
    public enum WechatShareScene
    {
        ChooseByUser = 0,
        Session = 1,
        TimeLine = 2
    }
}
