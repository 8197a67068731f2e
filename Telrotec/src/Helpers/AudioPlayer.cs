/*
 * Keeps a bindable view of the background media player and relays commands to the background task.
 * Commands go out as single-key ValueSet messages through
 * BackgroundMediaPlayer.SendMessageToBackground. Replies come back in the message handler: a
 * TingId key raises TingChanged and an Error key is reported to analytics. Player state changes
 * update IsBuffering, IsPlay and IsStop, and a one-second DispatcherTimer refreshes the time and
 * position bindings. Resume attaches the handlers and starts the timer, Suspend undoes both, and
 * the constructor calls Resume so a new instance is live at once.
 */
using Caliburn.Micro;
using Newtonsoft.Json;
using Telrotec.AudioPlayer;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Calnotec.Common.Storage;
using System;
using System.Collections.Generic;
using UmengSDK;
using Windows.Foundation.Collections;
using Windows.Media.Playback;
using Windows.Storage;
using Windows.UI.Xaml;

namespace Telrotec.Helpers
{
    public class AudioPlayer : PropertyChangedBase
    {
        /// <summary>
        /// Storage file that Play overwrites with the play list serialized as JSON before it tells
        /// the background to reread the list.
        /// </summary>
        const string AUDIO_INFO_FILE_NAME = "audioInfo.xml";
        readonly MediaPlayer player;
        /// <summary>
        /// Ticks once a second while resumed, and each tick raises change notifications for the
        /// time texts and Position.
        /// </summary>
        readonly DispatcherTimer timer;
        bool isBuffering;
        public event EventHandler<string> TingChanged;
        protected virtual void OnTingChanged(string e)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot make it invoke a null handler.
            var handler = TingChanged;
            if (handler != null) handler(this, e);
        }
        MediaPlayerState state;
        public bool IsBuffering
        {
            get { return isBuffering; }
            set
            {
                // Notifies only on a real change, unlike State, which notifies on every
                // assignment.
                if (isBuffering != value)
                {
                    isBuffering = value;
                    NotifyOfPropertyChange("IsBuffering");
                }
            }
        }

        public MediaPlayerState State
        {
            get { return state; }
            set
            {
                state = value;
                NotifyOfPropertyChange("State");
            }
        }
        /// <summary>
        /// The getters compute their values from the live player, so raising the notifications is
        /// enough to make bindings read fresh values.
        /// </summary>
        void UpdatePosition(object sender, object e)
        {
            NotifyOfPropertyChange("RestTime");
            NotifyOfPropertyChange("PassedTime");
            if (!Manipulating)//防止操作滑块的时候修改滑块的值
                NotifyOfPropertyChange("Position");
        }
        public string PassedTime
        {
            get
            {
                // Outside Playing and Paused, or if reading the player throws, the text falls back
                // to "00:00".
                try
                {
                    if (player.CurrentState == MediaPlayerState.Playing || player.CurrentState == MediaPlayerState.Paused)
                    {
                        return player.Position.ToString(@"mm\:ss");
                    }
                    else
                        return "00:00";
                }
                catch (Exception)
                {
                    return "00:00";
                }
            }

        }
        public string RestTime
        {
            get
            {
                try
                {
                    // The positive-duration check avoids subtracting from a zero length. Example:
                    // a 180 s duration at a 65 s position gives 115 s, shown as "01:55".
                    if ((player.CurrentState == MediaPlayerState.Playing || player.CurrentState == MediaPlayerState.Paused) && player.NaturalDuration.TotalSeconds > 0)
                    {
                        return (player.NaturalDuration - player.Position).ToString(@"mm\:ss");
                    }
                    else
                        return "00:00";
                }
                catch (Exception)
                {
                    return "00:00";
                }
            }

        }
        public double Position
        {
            get
            {
                try
                {
                    // Progress is a percentage from 0 to 100. Example: 30 s into a 120 s track
                    // gives 30*100/120 = 25. The duration check keeps the division off a zero
                    // duration.
                    if ((player.CurrentState == MediaPlayerState.Playing || player.CurrentState == MediaPlayerState.Paused) && player.NaturalDuration.TotalSeconds > 0)
                    {
                        return (player.Position.TotalSeconds * 100) / player.NaturalDuration.TotalSeconds;
                    }
                    else
                        return 0;
                }
                catch (Exception)
                {
                    return 0;
                }

            }
            set
            {
                // Maps a percentage back to a time. Example: 50 on a 120 s track seeks to 60 s.
                // Any exception is swallowed, so a failed seek is silently ignored.
                try
                {
                    player.Position = TimeSpan.FromSeconds((value / 100) * player.NaturalDuration.TotalSeconds);
                }
                catch (Exception)
                {
                }
            }
        }
        public bool Manipulating { get; set; }
        bool isPlay;
        public bool IsPlay
        {
            get { return isPlay; }
            set
            {
                isPlay = value;
                // The field changes and IsPlay is notified before the player reacts.
                // player_CurrentStateChanged later writes the field directly to match the real
                // state.
                if (isPlay)
                {
                    // From Closed or Stopped there is nothing to resume, so a NewTing message with
                    // an empty id is sent to the background instead of calling Play.
                    if (player.CurrentState == MediaPlayerState.Closed || player.CurrentState == MediaPlayerState.Stopped)
                    {
                        ValueSet vs = new ValueSet();
                        vs.Add("NewTing", string.Empty);//如果没播放历史记录，暂停无效，因为vs不会传递到后台，申请一次播放历史
                        BackgroundMediaPlayer.SendMessageToBackground(vs);
                    }
                    else
                        player.Play();
                }
                else
                    player.Pause();
                NotifyOfPropertyChange("IsPlay");
            }
        }
        bool isStop;
        public bool IsStop
        {
            get { return isStop; }
            set
            {
                isStop = value;
                NotifyOfPropertyChange("IsStop");
            }
        }

        public AudioPlayer()
        {
            player = BackgroundMediaPlayer.Current; timer = new DispatcherTimer(); timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += UpdatePosition;
            Resume();

        }
        public void Suspend()
        {
            player.MediaEnded -= player_MediaEnded;
            player.CurrentStateChanged -= player_CurrentStateChanged;
            BackgroundMediaPlayer.MessageReceivedFromBackground -= BackgroundMediaPlayer_MessageReceivedFromBackground;
            timer.Stop();
        }

        public void Resume()
        {
            // Handlers are detached before they are attached again. Calling Resume more than once,
            // including after the constructor's own call, still leaves exactly one subscription
            // each.
            player.MediaEnded -= player_MediaEnded;
            player.CurrentStateChanged -= player_CurrentStateChanged;
            BackgroundMediaPlayer.MessageReceivedFromBackground -= BackgroundMediaPlayer_MessageReceivedFromBackground;
            player.MediaEnded += player_MediaEnded;
            player.CurrentStateChanged += player_CurrentStateChanged;
            BackgroundMediaPlayer.MessageReceivedFromBackground += BackgroundMediaPlayer_MessageReceivedFromBackground;
            timer.Start();
        }



        void player_CurrentStateChanged(MediaPlayer sender, object args)
        {
            // State is assigned on every change, and the switch below maps it onto the flags.
            // States that are not listed leave the flags unchanged.
            State = sender.CurrentState;
            switch (sender.CurrentState)
            {
                case MediaPlayerState.Buffering:
                case MediaPlayerState.Opening:
                    IsBuffering = true;
                    break;
                case MediaPlayerState.Paused:
                    IsBuffering = false;
                    // The backing field is set instead of IsPlay so that the setter does not call
                    // Pause or Play on the player again, which is why the notification is raised
                    // by hand.
                    this.isPlay = false;
                    NotifyOfPropertyChange("IsPlay");
                    IsStop = false;
                    break;
                case MediaPlayerState.Playing:
                    IsBuffering = false;
                    this.isPlay = true;
                    NotifyOfPropertyChange("IsPlay");
                    IsStop = false;
                    break;
                case MediaPlayerState.Stopped:
                    IsBuffering = false;
                    IsStop = true;
                    break;
                case MediaPlayerState.Closed:
                    IsBuffering = false;
                    IsStop = true;
                    break;
                default:
                    break;
            }
        }

        void player_MediaEnded(MediaPlayer sender, object args)
        {
            // Only IsStop changes here. IsPlay keeps its last value until a state change arrives.
            this.IsStop = true;
        }

        /// <summary>
        /// Because the method is async void, it returns to the caller at its first await, and
        /// callers cannot await its completion.
        /// </summary>
        public async void Play(List<PlayInfo> playInfos, string tingId)
        {
            List<MediaItem> items = new List<MediaItem>();
            foreach (var item in playInfos)
            {
                items.Add(new MediaItem() { TingId = item.TingId, Source = item.MusicUrl, Title = item.Title, Artist = item.AuthorInfo.Uname });
            }
            var json = JsonConvert.SerializeObject(items);
            // Awaiting the write means the file already holds the new list when ReadList is sent.
            await StorageHelper.WriteTextAsync(AUDIO_INFO_FILE_NAME, json, CreationCollisionOption.ReplaceExisting);
            var vs = new ValueSet();
            vs.Add("ReadList", null);//让后台播放读取新列表
            BackgroundMediaPlayer.SendMessageToBackground(vs);

            // With a null or empty tingId, only ReadList is sent and no NewTing message follows.
            if (!string.IsNullOrEmpty(tingId))
            {
                vs = new ValueSet();
                vs.Add("NewTing", tingId);//播放指定ID
                BackgroundMediaPlayer.SendMessageToBackground(vs);
            }
        }
        /// <summary>
        /// 当播放历史改变，发送一条消息到后台，读取最新的播放历史，并播放选择的播放的ID
        /// </summary>
        public void ChangeTingId(string tingId)
        {
            var vs = new ValueSet();
            vs.Add("NewTing", tingId);
            BackgroundMediaPlayer.SendMessageToBackground(vs);
        }
        /// <summary>
        /// 获取后台播放的Ting Id
        /// </summary>
        public void GetTingId()
        {
            // Nothing is returned here. Any reply arrives later through the message handler, where
            // a TingId key raises TingChanged.
            var vs = new ValueSet();
            vs.Add("GetTingId", null);
            BackgroundMediaPlayer.SendMessageToBackground(vs);
        }
        /// <summary>
        /// 可以开启后台播放，如果正在播放，传入的Id不处理，没有播放，则播放传入的id,不传，则播放本地列表第一首
        /// </summary>
        /// <param name="tingId"></param>
        public void NewTingOrGetTingId(string tingId)
        {
            var vs = new ValueSet();
            vs.Add("NewTingOrGetTingId", tingId);
            BackgroundMediaPlayer.SendMessageToBackground(vs);
        }
        void BackgroundMediaPlayer_MessageReceivedFromBackground(object sender, MediaPlayerDataReceivedEventArgs e)
        {
            try
            {
                var vs = e.Data;
                // Every key in the message is handled, so one message can both raise TingChanged
                // and report an error. A non-string value makes the cast throw, and the catch then
                // ends processing of the remaining keys.
                foreach (var item in vs.Keys)
                {
                    switch (item)
                    {
                        case "TingId":
                            var tingId = (string)e.Data[item];
                            OnTingChanged(tingId);
                            break;
                        case "Error":
                            var err = (string)vs[item];
                            if (!string.IsNullOrEmpty(err))
                                UmengAnalytics.TrackError(err);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Next and Previous each send a single skip message and change no local state.
        /// </summary>
        public void Next()
        {
            var vs = new ValueSet();
            vs.Add("SkipNext", null);
            BackgroundMediaPlayer.SendMessageToBackground(vs);
        }
        public void Previous()
        {
            var vs = new ValueSet();
            vs.Add("SkipPrevious", null);
            BackgroundMediaPlayer.SendMessageToBackground(vs);
        }



    }
}
