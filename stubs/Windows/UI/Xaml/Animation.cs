// Stand-in of the Windows Runtime (not on these machines): storyboards that hold their state and complete.
// Nothing is drawn: each animation sets its target property to the key frame values at their key times
// (a From/To animation to To at its end) on the thread that began it, then Completed is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.UI.Xaml
{
    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; }

        public static implicit operator Duration(TimeSpan timeSpan)
        {
            return new Duration(timeSpan);
        }
    }
}

namespace Windows.UI.Xaml.Media.Animation
{
    public enum EasingMode { EaseOut, EaseIn, EaseInOut }

    public enum RepeatBehaviorType { Count, Duration, Forever }

    public struct RepeatBehavior
    {
        public RepeatBehavior(double count)
            : this()
        {
            Count = count;
            Type = RepeatBehaviorType.Count;
        }

        public static RepeatBehavior Forever
        {
            get { return new RepeatBehavior { Type = RepeatBehaviorType.Forever }; }
        }

        public double Count { get; set; }

        public RepeatBehaviorType Type { get; set; }
    }

    public struct KeyTime
    {
        public TimeSpan TimeSpan { get; private set; }

        public static KeyTime FromTimeSpan(TimeSpan timeSpan)
        {
            return new KeyTime { TimeSpan = timeSpan };
        }

        public static implicit operator KeyTime(TimeSpan timeSpan)
        {
            return FromTimeSpan(timeSpan);
        }
    }

    public partial class EasingFunctionBase : DependencyObject
    {
        public EasingMode EasingMode { get; set; }
    }

    public partial class CubicEase : EasingFunctionBase
    {
    }

    public partial class ExponentialEase : EasingFunctionBase
    {
        public double Exponent { get; set; }
    }

    public abstract partial class Timeline : DependencyObject
    {
        private static readonly ConditionalWeakTable<Timeline, Tuple<DependencyObject, string>> targets =
            new ConditionalWeakTable<Timeline, Tuple<DependencyObject, string>>();

        /// <summary>
        /// Begin never reads this, so nothing is played backwards; the Windows Runtime runs a
        /// reversing timeline back to its start values.
        /// </summary>
        public bool AutoReverse { get; set; }

        /// <summary>
        /// Left unset, this is a zero span, so a From/To animation sets To at once; the Windows
        /// Runtime default is Automatic, which gives a lone animation one second.
        /// </summary>
        public Duration Duration { get; set; }

        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// Begin reads only whether the storyboard's own behavior is Forever, so a count above one
        /// still makes one pass; the Windows Runtime repeats the timeline that many times.
        /// </summary>
        public RepeatBehavior RepeatBehavior { get; set; } = new RepeatBehavior(1);

        /// <summary>The (time, value) steps this timeline sets on its target.</summary>
        internal abstract IEnumerable<Tuple<TimeSpan, object>> Steps();

        internal static void SetTarget(Timeline timeline, DependencyObject target, string path)
        {
            Tuple<DependencyObject, string> old;
            if (targets.TryGetValue(timeline, out old))
            {
                targets.Remove(timeline);
                target = target ?? old.Item1;
                path = path ?? old.Item2;
            }
            targets.Add(timeline, Tuple.Create(target, path));
        }

        internal void Apply(object value)
        {
            Tuple<DependencyObject, string> target;
            if (!targets.TryGetValue(this, out target) || target.Item1 == null || target.Item2 == null)
            {
                return;
            }
            // A path like "(UIElement.RenderTransform).(CompositeTransform.TranslateY)": each step names a
            // property, the last one is set.
            object owner = target.Item1;
            var names = Regex.Matches(target.Item2, @"\(?(?:\w+\.)?(\w+)\)?").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            for (int i = 0; i < names.Count && owner != null; i++)
            {
                var property = owner.GetType().GetProperty(names[i]);
                // A name that matches no property ends the pass silently here, whereas the Windows
                // Runtime throws when it cannot resolve a target property.
                if (property == null)
                {
                    return;
                }
                if (i < names.Count - 1)
                {
                    owner = property.GetValue(owner);
                }
                else
                {
                    property.SetValue(owner, value is double && property.PropertyType != typeof(double) ? Convert.ChangeType(value, property.PropertyType) : value);
                }
            }
        }
    }

    public partial class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }

        internal override IEnumerable<Tuple<TimeSpan, object>> Steps()
        {
            if (From.HasValue)
            {
                yield return Tuple.Create(TimeSpan.Zero, (object)From.Value);
            }
            if (To.HasValue)
            {
                yield return Tuple.Create(Duration.TimeSpan, (object)To.Value);
            }
        }
    }

    public partial class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public double Value { get; set; }
    }

    public partial class EasingDoubleKeyFrame : DoubleKeyFrame
    {
        public EasingFunctionBase EasingFunction { get; set; }
    }

    public partial class DoubleAnimationUsingKeyFrames : Timeline
    {
        public DoubleAnimationUsingKeyFrames()
        {
            KeyFrames = new List<DoubleKeyFrame>();
        }

        public IList<DoubleKeyFrame> KeyFrames { get; private set; }

        internal override IEnumerable<Tuple<TimeSpan, object>> Steps()
        {
            return KeyFrames.Select(f => Tuple.Create(f.KeyTime.TimeSpan, (object)f.Value));
        }
    }

    public partial class ObjectKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public object Value { get; set; }
    }

    public partial class DiscreteObjectKeyFrame : ObjectKeyFrame
    {
    }

    public partial class ObjectAnimationUsingKeyFrames : Timeline
    {
        public ObjectAnimationUsingKeyFrames()
        {
            KeyFrames = new List<ObjectKeyFrame>();
        }

        public IList<ObjectKeyFrame> KeyFrames { get; private set; }

        internal override IEnumerable<Tuple<TimeSpan, object>> Steps()
        {
            return KeyFrames.Select(f => Tuple.Create(f.KeyTime.TimeSpan, f.Value));
        }
    }

    public sealed partial class Storyboard : Timeline
    {
        private CancellationTokenSource running;

        private bool paused;

        public Storyboard()
        {
            Children = new List<Timeline>();
        }

        public IList<Timeline> Children { get; private set; }

        public event EventHandler<object> Completed;

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            Timeline.SetTarget(timeline, target, null);
        }

        public static void SetTargetProperty(Timeline timeline, string path)
        {
            Timeline.SetTarget(timeline, null, path);
        }

        internal override IEnumerable<Tuple<TimeSpan, object>> Steps()
        {
            return Enumerable.Empty<Tuple<TimeSpan, object>>();
        }

        public void Begin()
        {
            Stop();
            running = new CancellationTokenSource();
            var token = running.Token;
            var context = SynchronizationContext.Current;
            var steps = Children.SelectMany(c => c.Steps().Select(s => Tuple.Create((c.BeginTime ?? TimeSpan.Zero) + s.Item1, c, s.Item2))).OrderBy(s => s.Item1).ToList();
            var end = Children.Select(c => (c.BeginTime ?? TimeSpan.Zero) + c.Duration.TimeSpan).Concat(steps.Select(s => s.Item1)).Concat(new[] { Duration.TimeSpan }).Max();
            // A storyboard that repeats forever never completes; its one pass here sets the values.
            var completes = RepeatBehavior.Type != RepeatBehaviorType.Forever;
            paused = false;
            Task.Run(async () =>
            {
                var started = DateTime.UtcNow;
                foreach (var step in steps)
                {
                    await Delay(started + step.Item1, token);
                    Post(context, () => step.Item2.Apply(step.Item3), token);
                }
                await Delay(started + end, token);
                if (!completes)
                {
                    return;
                }
                Post(context, () =>
                {
                    var completed = Completed;
                    if (completed != null)
                    {
                        completed(this, null);
                    }
                }, token);
            });
        }

        /// <summary>
        /// Only cancels the pending steps, so values already set stay; the Windows Runtime returns
        /// animated properties to their values from before Begin.
        /// </summary>
        public void Stop()
        {
            if (running != null)
            {
                running.Cancel();
            }
        }

        /// <summary>Holds the storyboard where it is: no further value is set until Resume begins it again.</summary>
        public void Pause()
        {
            Stop();
            paused = true;
        }

        /// <summary>
        /// Starts again from time zero and sets the earlier values anew, whereas the Windows
        /// Runtime carries on from the time it was paused.
        /// </summary>
        public void Resume()
        {
            if (paused)
            {
                Begin();
            }
        }

        private static Task Delay(DateTime at, CancellationToken token)
        {
            var wait = at - DateTime.UtcNow;
            return wait > TimeSpan.Zero ? Task.Delay(wait, token) : Task.CompletedTask;
        }

        private static void Post(SynchronizationContext context, Action action, CancellationToken token)
        {
            Action guarded = () =>
            {
                if (!token.IsCancellationRequested)
                {
                    action();
                }
            };
            if (context != null)
            {
                context.Post(_ => guarded(), null);
            }
            else
            {
                guarded();
            }
        }
    }
}
