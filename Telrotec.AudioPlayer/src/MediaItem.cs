namespace Telrotec.AudioPlayer
{
    /// <summary>
    /// One entry of the play list that the app writes and the background task reads.
    /// </summary>
    public sealed class MediaItem
    {
        public string TingId { get; set; }

        public string Source { get; set; }

        public string Title { get; set; }

        public string Artist { get; set; }
    }
}
