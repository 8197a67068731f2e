// Stand-in of the Windows Runtime (not on these machines): background audio. The first touch of
// BackgroundMediaPlayer.Current starts, in this process, the background audio task that the app manifest
// (Package.appxmanifest beside the program) names; messages pass both ways in order. The MediaPlayer is a
// state machine without sound: opening a source fetches it (HTTP) or finds it (ms-appdata:///local/) and
// reads its length from a WAV header, then it plays until paused or, at that length, to its end.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel.Background;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;

namespace Windows.Media.Playback
{
    public enum MediaPlayerState { Closed, Opening, Buffering, Playing, Paused, Stopped }

    public sealed partial class MediaPlayerDataReceivedEventArgs
    {
        internal MediaPlayerDataReceivedEventArgs(ValueSet data)
        {
            Data = data;
        }

        public ValueSet Data { get; private set; }
    }

    public sealed partial class MediaPlayerFailedEventArgs
    {
        internal MediaPlayerFailedEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Only the message is carried here; the Windows class also gives an Error kind and an
        /// ExtendedErrorCode.
        /// </summary>
        public string ErrorMessage { get; private set; }
    }

    public sealed partial class MediaPlayer
    {
        private readonly Stopwatch played = new Stopwatch();

        private TimeSpan playedBefore;

        private int opening;

        private TimeSpan duration;

        private Timer end;

        internal MediaPlayer()
        {
        }

        public event TypedEventHandler<MediaPlayer, object> CurrentStateChanged;

        public event TypedEventHandler<MediaPlayer, object> MediaOpened;

        public event TypedEventHandler<MediaPlayer, object> MediaEnded;

        public event TypedEventHandler<MediaPlayer, MediaPlayerFailedEventArgs> MediaFailed;

        public bool AutoPlay { get; set; }

        public MediaPlayerState CurrentState { get; private set; }

        public Uri Source { get; private set; }

        public double Volume { get; set; } = 1;

        public TimeSpan Position
        {
            get { return playedBefore + played.Elapsed; }
            set
            {
                playedBefore = value;
                played.Reset();
                if (CurrentState == MediaPlayerState.Playing)
                {
                    played.Start();
                }
                ScheduleEnd();
            }
        }

        /// <summary>The length a WAV source's header gives; zero for any other source.</summary>
        public TimeSpan NaturalDuration
        {
            get { return duration; }
        }

        public void SetUriSource(Uri value)
        {
            Source = value;
            duration = TimeSpan.Zero;
            Position = TimeSpan.Zero;
            var attempt = Interlocked.Increment(ref opening);
            SetState(MediaPlayerState.Opening);
            Task.Run(async () =>
            {
                string error = null;
                var header = new byte[44];
                try
                {
                    if (value.Scheme == "ms-appdata")
                    {
                        var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, Uri.UnescapeDataString(value.AbsolutePath).TrimStart('/').Substring("local".Length).TrimStart('/'));
                        error = File.Exists(path) ? null : "file not found: " + path;
                        if (error == null)
                        {
                            using (var stream = File.OpenRead(path))
                            {
                                await stream.ReadAtLeastAsync(header, header.Length, false);
                            }
                        }
                    }
                    else
                    {
                        using (var client = new HttpClient())
                        using (var reply = await client.GetAsync(value, HttpCompletionOption.ResponseHeadersRead))
                        {
                            error = reply.IsSuccessStatusCode ? null : "HTTP " + (int)reply.StatusCode;
                            await (await reply.Content.ReadAsStreamAsync()).ReadAtLeastAsync(header, header.Length, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                if (attempt != opening)
                {
                    return;
                }
                if (error != null)
                {
                    SetState(MediaPlayerState.Closed);
                    Raise(MediaFailed, new MediaPlayerFailedEventArgs(error));
                    return;
                }
                duration = WavLength(header);
                Raise(MediaOpened, null);
                if (AutoPlay)
                {
                    played.Start();
                }
                SetState(AutoPlay ? MediaPlayerState.Playing : MediaPlayerState.Paused);
            });
        }

        public void Play()
        {
            if (Source != null && CurrentState != MediaPlayerState.Opening && CurrentState != MediaPlayerState.Closed)
            {
                played.Start();
                SetState(MediaPlayerState.Playing);
            }
        }

        public void Pause()
        {
            if (CurrentState == MediaPlayerState.Playing)
            {
                played.Stop();
                SetState(MediaPlayerState.Paused);
            }
        }

        internal void Close()
        {
            Interlocked.Increment(ref opening);
            played.Stop();
            Source = null;
            SetState(MediaPlayerState.Closed);
        }

        private void SetState(MediaPlayerState state)
        {
            if (CurrentState == state)
            {
                return;
            }
            CurrentState = state;
            ScheduleEnd();
            Raise(CurrentStateChanged, null);
        }

        /// <summary>While it plays a source of known length, the end comes when the position reaches it.</summary>
        private void ScheduleEnd()
        {
            var attempt = opening;
            var left = duration - Position;
            end?.Dispose();
            // With a zero duration no timer is set, so a source that is not WAV plays on without
            // ever raising MediaEnded, unlike the Windows player, which ends at the media's real
            // length.
            end = CurrentState != MediaPlayerState.Playing || duration == TimeSpan.Zero ? null : new Timer(_ =>
            {
                if (attempt == opening && CurrentState == MediaPlayerState.Playing)
                {
                    played.Reset();
                    playedBefore = duration;
                    SetState(MediaPlayerState.Stopped);
                    Raise(MediaEnded, null);
                }
            }, null, left > TimeSpan.Zero ? left : TimeSpan.Zero, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Data size over bytes per second, from a canonical 44-byte WAV header.</summary>
        private static TimeSpan WavLength(byte[] header)
        {
            var byteRate = BitConverter.ToInt32(header, 28);
            var isWav = global::System.Text.Encoding.ASCII.GetString(header, 0, 4) == "RIFF" && global::System.Text.Encoding.ASCII.GetString(header, 8, 4) == "WAVE";
            return isWav && byteRate > 0 ? TimeSpan.FromSeconds((double)BitConverter.ToInt32(header, 40) / byteRate) : TimeSpan.Zero;
        }

        private void Raise<T>(TypedEventHandler<MediaPlayer, T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }

    public static partial class BackgroundMediaPlayer
    {
        private static readonly object gate = new object();

        private static readonly Channel toBackground = new Channel();

        private static readonly Channel toForeground = new Channel();

        private static MediaPlayer current;

        private static BackgroundTaskInstance task;

        private static bool ending;

        public static event EventHandler<MediaPlayerDataReceivedEventArgs> MessageReceivedFromForeground
        {
            add { toBackground.Received += value; }
            remove { toBackground.Received -= value; }
        }

        public static event EventHandler<MediaPlayerDataReceivedEventArgs> MessageReceivedFromBackground
        {
            add { toForeground.Received += value; }
            remove { toForeground.Received -= value; }
        }

        /// <summary>The one player; the first touch, and the first after a shutdown, starts the background audio task before it returns.</summary>
        public static MediaPlayer Current
        {
            get
            {
                lock (gate)
                {
                    if (task == null)
                    {
                        current = current ?? new MediaPlayer();
                        task = new BackgroundTaskInstance();
                        CreateTaskFromManifest().Run(task);
                    }
                    return current;
                }
            }
        }

        public static void SendMessageToBackground(ValueSet value)
        {
            toBackground.Send(value);
        }

        public static void SendMessageToForeground(ValueSet value)
        {
            toForeground.Send(value);
        }

        /// <summary>
        /// Ends the background task and closes the player; while the task ends, its own calls see its
        /// player and a second shutdown does nothing. The next touch of Current starts the task again.
        /// </summary>
        public static void Shutdown()
        {
            BackgroundTaskInstance ended;
            lock (gate)
            {
                ended = task;
                if (ended == null || ending)
                {
                    return;
                }
                ending = true;
                current.Close();
            }
            try
            {
                ended.Cancel(BackgroundTaskCancellationReason.Abort);
            }
            finally
            {
                lock (gate)
                {
                    task = null;
                    ending = false;
                }
            }
        }

        private static IBackgroundTask CreateTaskFromManifest()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Package.appxmanifest"));
            var entryPoint = manifest.Descendants().Where(e => e.Name.LocalName == "Extension" && (string)e.Attribute("Category") == "windows.backgroundTasks")
                .First(e => e.Descendants().Any(t => t.Name.LocalName == "Task" && (string)t.Attribute("Type") == "audio"))
                .Attribute("EntryPoint").Value;
            // As the phone finds a component: the assembly is named by the longest namespace prefix.
            for (var name = entryPoint; name.Contains('.'); name = name.Substring(0, name.LastIndexOf('.')))
            {
                try
                {
                    var type = Assembly.Load(new AssemblyName(name)).GetType(entryPoint);
                    if (type != null)
                    {
                        return (IBackgroundTask)Activator.CreateInstance(type);
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }
            throw new TypeLoadException("Background task not found: " + entryPoint);
        }

        /// <summary>Messages one way, delivered in order on a thread of their own.</summary>
        private sealed class Channel
        {
            private readonly BlockingCollection<ValueSet> queue = new BlockingCollection<ValueSet>();

            public Channel()
            {
                new Thread(Deliver) { IsBackground = true, Name = "media messages" }.Start();
            }

            public event EventHandler<MediaPlayerDataReceivedEventArgs> Received;

            public void Send(ValueSet value)
            {
                queue.Add(value);
            }

            private void Deliver()
            {
                foreach (var value in queue.GetConsumingEnumerable())
                {
                    var handler = Received;
                    if (handler != null)
                    {
                        handler(null, new MediaPlayerDataReceivedEventArgs(value));
                    }
                }
            }
        }
    }
}

namespace Windows.Media
{
    public enum MediaPlaybackStatus { Closed, Changing, Stopped, Playing, Paused }

    public enum MediaPlaybackType { Unknown, Music, Video, Image }

    public enum SystemMediaTransportControlsButton { Play, Pause, Stop, Record, FastForward, Rewind, Next, Previous, ChannelUp, ChannelDown }

    public sealed partial class SystemMediaTransportControlsButtonPressedEventArgs
    {
        public SystemMediaTransportControlsButton Button { get; internal set; }
    }

    public sealed partial class MusicDisplayProperties
    {
        public string Title { get; set; }

        public string Artist { get; set; }
    }

    public sealed partial class SystemMediaTransportControlsDisplayUpdater
    {
        public SystemMediaTransportControlsDisplayUpdater()
        {
            MusicProperties = new MusicDisplayProperties();
        }

        public MediaPlaybackType Type { get; set; }

        public MusicDisplayProperties MusicProperties { get; private set; }

        /// <summary>
        /// Empty here, so nothing is shown; on the phone Update pushes Type and MusicProperties to
        /// the system's media controls.
        /// </summary>
        public void Update()
        {
        }
    }

    /// <summary>The phone's media controls (lock screen, volume popup): they hold what the app shows.</summary>
    public sealed partial class SystemMediaTransportControls
    {
        private static readonly SystemMediaTransportControls current = new SystemMediaTransportControls();

        private SystemMediaTransportControls()
        {
            DisplayUpdater = new SystemMediaTransportControlsDisplayUpdater();
        }

        public event TypedEventHandler<SystemMediaTransportControls, SystemMediaTransportControlsButtonPressedEventArgs> ButtonPressed;

        public MediaPlaybackStatus PlaybackStatus { get; set; }

        public SystemMediaTransportControlsDisplayUpdater DisplayUpdater { get; private set; }

        public bool IsPlayEnabled { get; set; }

        public bool IsPauseEnabled { get; set; }

        public bool IsNextEnabled { get; set; }

        public bool IsPreviousEnabled { get; set; }

        public static SystemMediaTransportControls GetForCurrentView()
        {
            return current;
        }
    }
}
