/*
 * Plays a sprite-sheet animation: an image brush on the templated rectangle named "Rectangle" is
 * shifted cell by cell, so one cell of a SheetRows by SheetColumns grid shows at a time.
 * OnApplyTemplate fetches the rectangle, builds one looping storyboard from the current property
 * values and calls Run. After that only IsRunning has a change callback, and each change calls
 * Run, which either begins the storyboard or stops it and shows the top-left cell. Source,
 * Stretch, sheet size and timing are read only when the storyboard is built, so later changes to
 * them take effect only when the template is applied again.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;

namespace Calnotec.Controls
{
    public class SheetImage : ContentControl
    {
        /// <summary>
        /// Number of cell rows in the sheet; with the default 0 the storyboard gets no key frames.
        /// </summary>
        public static readonly DependencyProperty SheetRowsProperty = DependencyProperty.Register("SheetRows",
                                                                                                  typeof (int),
                                                                                                  typeof (SheetImage),
                                                                                                  new PropertyMetadata(0));
        private Rectangle rectangle;
        private Storyboard runningStoryboard;

        public int SheetRows
        {
            get { return (int) GetValue(SheetRowsProperty); }
            set { SetValue(SheetRowsProperty, value); }
        }

        /// <summary>
        /// Number of cell columns per row; like SheetRows, 0 yields no key frames.
        /// </summary>
        public static readonly DependencyProperty SheetColumnsProperty = DependencyProperty.Register("SheetColumns",
                                                                                                     typeof (int),
                                                                                                     typeof (SheetImage),
                                                                                                     new PropertyMetadata(
                                                                                                         0));

        public int SheetColumns
        {
            get { return (int) GetValue(SheetColumnsProperty); }
            set { SetValue(SheetColumnsProperty, value); }
        }

        /// <summary>
        /// Time each cell stays shown: every key frame starts this much after the previous one.
        /// </summary>
        public static readonly DependencyProperty KeyFrameProperty = DependencyProperty.Register("KeyFrame",
                                                                                                 typeof (KeyTime),
                                                                                                 typeof (SheetImage),
                                                                                                 new PropertyMetadata(KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(60d))));

        public KeyTime KeyFrame
        {
            get { return (KeyTime) GetValue(KeyFrameProperty); }
            set { SetValue(KeyFrameProperty, value); }
        }

        /// <summary>
        /// Pause added after the last cell's frame before the storyboard repeats; zero by default.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval",
                                                                                                 typeof (KeyTime),
                                                                                                 typeof (SheetImage),
                                                                                                 new PropertyMetadata(KeyTime.FromTimeSpan(TimeSpan.Zero)));

        public KeyTime Interval
        {
            get { return (KeyTime) GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source",
                                                                                               typeof (Uri),
                                                                                               typeof (SheetImage),
                                                                                               new PropertyMetadata(null));

        public Uri Source
        {
            get { return (Uri) GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch",
                                                                                                 typeof (Stretch),
                                                                                                 typeof (SheetImage),
                                                                                                 new PropertyMetadata(
                                                                                                     Stretch.None));

        public Stretch Stretch
        {
            get { return (Stretch) GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// The only property with a change callback; setting it starts or stops the animation once
        /// the template has been applied.
        /// </summary>
        public static readonly DependencyProperty IsRunningProperty = DependencyProperty.Register("IsRunning",
                                                                                                   typeof (bool),
                                                                                                   typeof (SheetImage),
                                                                                                   new PropertyMetadata(
                                                                                                       false,
                                                                                                       PropertyChangedCallback));

        /// <summary>
        /// Run is skipped while rectangle is null, before OnApplyTemplate has run; OnApplyTemplate
        /// then calls Run itself, so a value set earlier still takes effect.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs
                                                        dependencyPropertyChangedEventArgs)
        {
            var @this = (SheetImage) dependencyObject;
            if (@this.rectangle != null)
            {
                @this.Run();
            }
        }

        public bool IsRunning
        {
            get { return (bool) GetValue(IsRunningProperty); }
            set { SetValue(IsRunningProperty, value); }
        }

        public SheetImage()
        {
            DefaultStyleKey = typeof (SheetImage);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            rectangle = (Rectangle) GetTemplateChild("Rectangle");
            // The storyboard is built after rectangle is set because it reads the rectangle's
            // Fill, Width and Height; Run needs both fields, which is why the property callback
            // waits for rectangle.
            runningStoryboard = CreateSpriteSheetStoryboard(KeyFrame, Interval);
            Run();
        }

        private void Run()
        {
            if (IsRunning)
            {
                runningStoryboard.Begin();
            }
            else
            {
                // Stopping is followed by zeroing the brush translation so the sheet's top-left
                // cell is what stays visible.
                runningStoryboard.Stop();
                var imageBrush = (ImageBrush) rectangle.Fill;
                if (imageBrush != null)
                {
                    var translateTransform = (CompositeTransform) imageBrush.Transform;
                    translateTransform.TranslateX = translateTransform.TranslateY = 0d;
                }
            }
        }

        private Storyboard CreateSpriteSheetStoryboard(KeyTime keyframe, KeyTime interval)
        {
            // A fill that is already an ImageBrush in the template is kept as it is, so Stretch
            // and Source are applied only when a new brush is made here; a new brush is aligned
            // top-left and given an empty CompositeTransform for the animations to move.
            var imageBrush = rectangle.Fill as ImageBrush ?? new ImageBrush
            {
                Stretch = Stretch,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                Transform = new CompositeTransform(),
                ImageSource = new BitmapImage(Source)
            };
            rectangle.Fill = imageBrush;

            // Repeats forever; each pass lasts all the cell frames plus Interval.
            var storyboard = new Storyboard {RepeatBehavior = RepeatBehavior.Forever};
            var xanimation = new ObjectAnimationUsingKeyFrames();
            var yanimation = new ObjectAnimationUsingKeyFrames();
            xanimation.BeginTime = yanimation.BeginTime = new TimeSpan(0, 0, 0);

            var startTime = TimeSpan.Zero;
            // Cells are walked row by row, left to right. Example: 2 rows, 3 columns, a 100×50
            // rectangle and KeyFrame 60 ms give frames at 0, 60, 120, 180, 240 and 300 ms with X
            // 0, -100, -200, 0, -100, -200 and Y 0, 0, 0, -50, -50, -50.
            for (int y = 0; y < SheetRows; y++)
            {
                for (int x = 0; x < SheetColumns; x++)
                {
                    // Discrete frames jump rather than slide; offsets are negative so the brush
                    // moves left and up, bringing cell (x, y) to the rectangle's top-left corner.
                    var xframe = new DiscreteObjectKeyFrame {KeyTime = KeyTime.FromTimeSpan(startTime), Value = -(x*rectangle.Width)};
                    xanimation.KeyFrames.Add(xframe);
                    var yframe = new DiscreteObjectKeyFrame {KeyTime = KeyTime.FromTimeSpan(startTime), Value = -(y*rectangle.Height)};
                    yanimation.KeyFrames.Add(yframe);
                    startTime = startTime.Add(keyframe.TimeSpan);
                }
            }

            // For the example above with Interval 0 this is 360 ms, so the last cell stays shown
            // from 300 ms until the loop restarts.
            storyboard.Duration = startTime.Add(interval.TimeSpan);
            Storyboard.SetTarget(xanimation, rectangle.Fill);
            Storyboard.SetTarget(yanimation, rectangle.Fill);
            // The paths reach through the brush's Transform into the CompositeTransform created or
            // found above.
            Storyboard.SetTargetProperty(xanimation, "(ImageBrush.Transform).(CompositeTransform.TranslateX)");
            Storyboard.SetTargetProperty(yanimation, "(ImageBrush.Transform).(CompositeTransform.TranslateY)");
            storyboard.Children.Add(xanimation);
            storyboard.Children.Add(yanimation);
            return storyboard;
        }
    }
}
