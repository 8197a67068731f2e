/*
 * Runs as a background audio task that plays a list of media items and keeps the system transport
 * controls and the foreground app in step with it. Run hooks player, transport-control and
 * foreground-message events and takes a deferral that only OnCanceled or TaskCompleted release.
 * Foreground messages load the list from a JSON file, choose an item by id, skip, or arm a sleep
 * timer. Play, PlayNext and PlayPrevious share currentTingId, tingId and playList. Playback
 * requested while isReading is set is held back until ReadPlayList finishes and calls Play again
 * if readyToPlay is still set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.ApplicationModel.Background;
using Windows.Media.Playback;
using Windows.Media;
using Windows.Foundation.Collections;
using System.Threading;
using Windows.Storage;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.IO;
using Windows.Security.ExchangeActiveSyncProvisioning;

namespace Telrotec.AudioPlayer
{
    public sealed class BackgroundAudioPlayerTask : IBackgroundTask
    {
        /// <summary>
        /// Id of the item whose source was last given to the player; Play compares against it to
        /// decide between loading a new source and resuming.
        /// </summary>
        private string currentTingId = string.Empty;
        /// <summary>
        /// Id most recently requested; Play looks it up and falls back to the first list item when
        /// no item matches.
        /// </summary>
        private string tingId = string.Empty;
        /// <summary>
        /// Replaced as a whole by ReadPlayList; its order decides what Next and Previous mean.
        /// </summary>
        private List<MediaItem> playList = new List<MediaItem>();

        /// <summary>
        /// Read from LocalCacheFolder; despite the extension, the content is parsed as JSON.
        /// </summary>
        private const string AUDIO_INFO_FILE_NAME = "audioInfo.xml";
        #region Private Fields

        // Reference to background task deferral
        private BackgroundTaskDeferral deferral;

        /// <summary>
        /// Reference to SystemMediaTransportControl so we can listen to when a button is pressed
        /// </summary>
        private Windows.Media.SystemMediaTransportControls systemMediaTransportControl;
        private MediaPlayer player;

        /// <summary>
        /// Only touched by timer_Tick, which clears its SetTimerTime and SetTimerSecond after the
        /// sleep timer fires.
        /// </summary>
        private CommonSettingManager commonSettingManager;

        /// <summary>
        /// Set for the length of ReadPlayList so that Play does nothing while the list is being
        /// replaced.
        /// </summary>
        private bool isReading;
        /// <summary>
        /// Records whether the foreground asked to play, so a read that finishes later starts
        /// playback only in that case.
        /// </summary>
        private bool readyToPlay;
        private Timer timer;

        /// <summary>
        /// Becomes true the first time Play sets a source, and nothing resets it; reported to the
        /// foreground for IsOpened.
        /// </summary>
        private bool isOpen = false;

        #endregion

        #region Background Task Code

        /// <summary>
        /// Method that activates when the Background Task is started.
        /// Takes in an instance of a background task, which tells us the
        /// reason we are here and allows us to get a deferral which we will
        /// need to tell the system when we are done activating etc...
        /// </summary>
        /// <param name="taskInstance">Task instance</param>
        public void Run(IBackgroundTaskInstance taskInstance)
        {
            try
            {
                // With AutoPlay on, each new source passed to SetUriSource starts playing once it
                // opens, so Play never has to call Play after changing the source.
                player = Windows.Media.Playback.BackgroundMediaPlayer.Current;
                player.AutoPlay = true;

                player.MediaEnded += MediaEnded;
                player.MediaFailed += MediaFailed;
                player.CurrentStateChanged += BackgroundMediaPlayerCurrentStateChanged;

                systemMediaTransportControl = SystemMediaTransportControls.GetForCurrentView();
                systemMediaTransportControl.ButtonPressed += MediaTransportControlButtonPressed;

                Windows.Media.Playback.BackgroundMediaPlayer.MessageReceivedFromForeground += MessageReceivedFromForeground;

                // Empty title and artist at start-up; this enables the buttons before any list has
                // been read.
                SetUI(true, true, string.Empty, string.Empty);

                // The deferral keeps the task alive after Run returns; OnCanceled and
                // TaskCompleted complete it.
                deferral = taskInstance.GetDeferral();
                taskInstance.Canceled += OnCanceled;
                taskInstance.Task.Completed += TaskCompleted;

                commonSettingManager = new CommonSettingManager();
            }
            catch (Exception e)
            {
                // Errors go to the foreground as an Error message, the same reporting path used
                // throughout the class.
                SendMessageToForeground("Error", string.Format("Error: {0}", e));
            }
        }


        #endregion


        private void BackgroundMediaPlayerCurrentStateChanged(MediaPlayer sender, object args)
        {
            // Only Playing and Paused are mirrored; other states such as Opening leave the
            // displayed status as it was.
            switch (sender.CurrentState)
            {
                case MediaPlayerState.Playing:
                    systemMediaTransportControl.PlaybackStatus = MediaPlaybackStatus.Playing;
                    break;
                case MediaPlayerState.Paused:
                    systemMediaTransportControl.PlaybackStatus = MediaPlaybackStatus.Paused;
                    break;

            }
        }

        private void MediaTransportControlButtonPressed(SystemMediaTransportControls sender, SystemMediaTransportControlsButtonPressedEventArgs args)
        {
            try
            {
                // Next and Previous move through playList in order, the same path used by the
                // foreground SkipNext and SkipPrevious messages.
                switch (args.Button)
                {
                    case SystemMediaTransportControlsButton.Play:
                        player.Play();
                        break;
                    case SystemMediaTransportControlsButton.Pause:
                        player.Pause();
                        break;
                    case SystemMediaTransportControlsButton.Next:
                        PlayNext();
                        break;
                    case SystemMediaTransportControlsButton.Previous:
                        PlayPrevious();
                        break;
                }
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("Error: {0}", e));
            }
        }

        private void MediaFailed(MediaPlayer sender, MediaPlayerFailedEventArgs args)
        {
            SendMessageToForeground("Error", string.Format("MediaFailed:{0}", args.ErrorMessage));
        }

        /// <summary>
        /// Event handlers which responds to messages sent from the foreground task.
        /// </summary>
        private async void MessageReceivedFromForeground(object sender, MediaPlayerDataReceivedEventArgs args)
        {
            try
            {
                ValueSet message = args.Data;
                // Each key in one message is handled in turn, and a ReadList key is awaited before
                // the keys after it run.
                foreach (var key in message.Keys)
                {
                    switch (key)
                    {
                        case "ReadList":
                            await ReadPlayList();
                            break;
                        //Fired when a track has been selected in the foreground.  The background task will play this track.
                        case "NewTing":
                            readyToPlay = true;
                            var newTingId = message[key].ToString();
                            // An empty id means "play the current item", so Play then finds
                            // currentTingId and simply resumes.
                            tingId = string.IsNullOrEmpty(newTingId) ? currentTingId : newTingId;
                            Play();
                            break;
                        case "NewTingOrGetTingId":
                            tingId = message[key].ToString();
                            // Plays only when nothing has been loaded yet; otherwise it answers
                            // with the current id and clears readyToPlay so a pending ReadPlayList
                            // does not start playback.
                            if (string.IsNullOrEmpty(currentTingId))
                            {
                                readyToPlay = true;
                                Play();
                            }
                            else
                            {
                                readyToPlay = false;
                                SendMessageToForeground("TingId", currentTingId);
                            }
                            break;
                        case "GetTingId":
                            readyToPlay = false;
                            SendMessageToForeground("TingId", currentTingId);
                            break;
                        case "SkipNext":
                            PlayNext();
                            break;
                        case "SkipPrevious":
                            PlayPrevious();
                            break;
                        case "SetTimer":
                            if (timer != null)
                            {
                                timer.Dispose();
                            }
                            // The value must arrive as a boxed int; any other type throws here and
                            // the outer catch reports it.
                            var value = TimeSpan.FromSeconds((int)message[key]);
                            // The one-argument Timer constructor passes the timer itself as the
                            // callback state, which is why timer_Tick can cast state back to
                            // Timer; the timer does not run until Change is called.
                            timer = new Timer(timer_Tick);
                            // Period equals due time, but timer_Tick disposes the timer on its
                            // first tick, so in practice it fires once, e.g. 1800 gives a
                            // 30-minute sleep timer.
                            timer.Change(value, value);
                            break;
                        case "StopTimer":
                            if (timer != null)
                            {
                                timer.Dispose();
                            }
                            break;
                        case "IsOpened":
                            SendMessageToForeground("IsOpened", isOpen.ToString());
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("MessageReceivedFromForeground:{0}", e.Message));
            }
        }

        /// <summary>
        /// Event handler for Timer
        /// </summary>
        /// <param name="state">the timer that fired</param>
        private void timer_Tick(object state)
        {
            try
            {
                // Shuts down the background player, stopping playback, before the timer and the
                // saved timer values are cleared.
                Windows.Media.Playback.BackgroundMediaPlayer.Shutdown();
                ((Timer)state).Dispose();
                commonSettingManager.SetTimerTime = default(DateTime);
                commonSettingManager.SetTimerSecond = 0;
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("MessageReceivedFromForeground:{0}", e.Message));
            }
        }

        /// <summary>
        /// Updates the system media transport controls
        /// </summary>
        private void SetUI(bool canGoNext, bool canGoPrevious, string title, string artist)
        {
            try
            {
                // Title and artist come from the current item; the Previous and Next flags come
                // from its position, computed by Play.
                systemMediaTransportControl.DisplayUpdater.Type = MediaPlaybackType.Music;
                systemMediaTransportControl.DisplayUpdater.MusicProperties.Title = title;
                systemMediaTransportControl.DisplayUpdater.MusicProperties.Artist = artist;

                systemMediaTransportControl.IsPauseEnabled = true;
                systemMediaTransportControl.IsPlayEnabled = true;

                systemMediaTransportControl.IsNextEnabled = canGoNext;
                systemMediaTransportControl.IsPreviousEnabled = canGoPrevious;

                //You have to explicity call update at the end.
                systemMediaTransportControl.DisplayUpdater.Update();
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("SetUI:{0}", e.Message));
            }
        }

        /// <summary>
        /// When the current media is ended, play the next one.
        /// </summary>
        private void MediaEnded(MediaPlayer sender, object args)
        {
            PlayNext();
        }

        private void Play()
        {
            if (!isReading)
            {
                // Falls back to the first item when tingId matches nothing, e.g. an id that is not
                // in a newly read list; an empty list gives null and nothing happens.
                var item = playList.FirstOrDefault(t => t.TingId.Equals(tingId)) ?? playList.FirstOrDefault();

                if (item != null)
                {
                    // A matching current id means the source is already loaded, so the player is
                    // just resumed instead of reopened.
                    if (!currentTingId.Equals(item.TingId))
                    {
                        if (item.Source.StartsWith("http"))
                        {
                            player.SetUriSource(new Uri(item.Source));
                        }
                        else
                        {
                            var path = item.Source.Replace(ApplicationData.Current.LocalFolder.Path, string.Empty).Replace("\\", "/");
                            path = string.Format("ms-appdata:///local{0}", path);
                            player.SetUriSource(new Uri(path));
                        }
                        isOpen = true;
                        var current = playList.IndexOf(item);
                        // For a list of 3 items, index 2 gives canGoNext false and canGoPrevious
                        // true, and index 0 gives the opposite.
                        bool canGoNext = current < playList.Count - 1;
                        bool canGoPrevious = current > 0;
                        SetUI(canGoNext, canGoPrevious, item.Title, item.Artist);
                        // Set only after the source is set and the UI updated; the foreground then
                        // learns the new id.
                        currentTingId = item.TingId;
                        SendMessageToForeground("TingId", item.TingId);
                    }
                    else
                    {
                        player.Play();
                    }
                }
            }
        }

        private void PlayNext()
        {
            try
            {
                // If currentTingId is not in the list (e.g. nothing played yet), item is null and
                // IndexOf gives -1, so with a non-empty list the first item is played; with an
                // empty list -1 is not below -1 and nothing happens.
                var item = playList.FirstOrDefault(t => t.TingId.Equals(currentTingId));
                var current = playList.IndexOf(item);
                if (current < playList.Count - 1)
                {
                    current++;
                    // Play is steered through tingId rather than called with the item, so the same
                    // lookup and UI update apply.
                    tingId = playList[current].TingId;
                    Play();
                }
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("PlayNext:{0}", e.Message));
            }
        }

        private void PlayPrevious()
        {
            try
            {
                var item = playList.FirstOrDefault(t => t.TingId.Equals(currentTingId));
                var current = playList.IndexOf(item);
                // An unknown current id gives -1 here, so Previous does nothing rather than
                // jumping to an item.
                if (current > 0)
                {
                    current--;
                    tingId = playList[current].TingId;
                    Play();
                }
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("PlayNext:{0}", e.Message));
            }
        }

        private void SendMessageToForeground(string key, string value)
        {
            // Each message carries one key and a string value; the foreground tells message kinds
            // apart by the key.
            var message = new ValueSet
            {
                {
                    key,
                    value
                }
            };
            BackgroundMediaPlayer.SendMessageToForeground(message);
        }

        public static StorageFolder LocalCacheFolder
        {
            get
            {
                var deviceInfo = new EasClientDeviceInformation();
                // Phone builds read from the local cache folder and desktop builds from the local
                // folder; any other OS string throws NotSupportedException, which ReadPlayList
                // catches and reports.
                switch (deviceInfo.OperatingSystem)
                {
                    case "WindowsPhone":
                        {
                            return ApplicationData.Current.LocalCacheFolder;
                        }

                    case "Windows":
                        {
                            return ApplicationData.Current.LocalFolder;
                        }

                    default:
                        throw new NotSupportedException();
                }
            }
        }

        private async Task ReadPlayList()
        {
            // While this is set Play does nothing, so requests made during the read wait for the
            // call to Play at the end.
            isReading = true;
            try
            {
                var file = await LocalCacheFolder.GetFileAsync(AUDIO_INFO_FILE_NAME);

                using (var stream = await file.OpenSequentialReadAsync())
                {
                    var streamReader = new StreamReader(stream.AsStreamForRead(), Encoding.UTF8);
                    var content = streamReader.ReadToEnd();
                    // On success the whole list is replaced; on any failure below, the previous
                    // list is kept.
                    playList = JsonConvert.DeserializeObject<List<MediaItem>>(content);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is reported apart from other errors, so the foreground can tell
                // that no list was saved.
                SendMessageToForeground("Error", "ReadPlayList.FileNotFound");
            }
            catch (Exception e)
            {
                SendMessageToForeground("Error", string.Format("ReadPlayList.Exception:{0}", e.Message));
            }
            // Both catches handle every exception, so the flag is cleared and the deferred Play is
            // reached after a failed read too.
            isReading = false;

            // Plays the pending request from NewTing or NewTingOrGetTingId that arrived while the
            // list was loading or before ReadList.
            if (readyToPlay)
            {
                Play();
            }
        }

        private void OnCanceled(IBackgroundTaskInstance sender, BackgroundTaskCancellationReason reason)
        {
            try
            {
                // Handlers are removed before shutdown so no late event runs against the cleared
                // list and id.
                systemMediaTransportControl.ButtonPressed -= MediaTransportControlButtonPressed;
                Windows.Media.Playback.BackgroundMediaPlayer.MessageReceivedFromForeground -= MessageReceivedFromForeground;

                Windows.Media.Playback.BackgroundMediaPlayer.Current.CurrentStateChanged -= BackgroundMediaPlayerCurrentStateChanged;
                Windows.Media.Playback.BackgroundMediaPlayer.Current.MediaEnded -= MediaEnded;
                Windows.Media.Playback.BackgroundMediaPlayer.Current.MediaFailed -= MediaFailed;

                playList = null;
                currentTingId = null;

                Windows.Media.Playback.BackgroundMediaPlayer.Shutdown();
            }
            catch (Exception)
            {

            }
            // Outside the try, so the deferral is completed even when the cleanup above throws.
            deferral.Complete();
        }

        /// <summary>
        /// Same cleanup as OnCanceled, but without the try, so an exception here skips
        /// deferral.Complete.
        /// </summary>
        private void TaskCompleted(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args)
        {
            systemMediaTransportControl.ButtonPressed -= MediaTransportControlButtonPressed;
            Windows.Media.Playback.BackgroundMediaPlayer.MessageReceivedFromForeground -= MessageReceivedFromForeground;

            Windows.Media.Playback.BackgroundMediaPlayer.Current.CurrentStateChanged -= BackgroundMediaPlayerCurrentStateChanged;
            Windows.Media.Playback.BackgroundMediaPlayer.Current.MediaEnded -= MediaEnded;
            Windows.Media.Playback.BackgroundMediaPlayer.Current.MediaFailed -= MediaFailed;

            playList = null;
            currentTingId = null;

            Windows.Media.Playback.BackgroundMediaPlayer.Shutdown();
            deferral.Complete();
        }
    }
}
