// Stands in for the Windows Phone framework (Silverlight for Windows Phone): storyboards and
// animations. They hold what they are given; there is no animation clock, so nothing runs.
using System.Collections.ObjectModel;

namespace System.Windows.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        /// <summary>
        /// An unset Duration reads here as a zero TimeSpan; in Silverlight a timeline's Duration
        /// defaults to Automatic, whose TimeSpan property throws.
        /// </summary>
        public Duration Duration { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
    }

    /// <summary>
    /// Unlike Silverlight's Storyboard, this one has no Begin, Stop or Pause, so a storyboard can
    /// only be inspected, never run.
    /// </summary>
    public sealed class Storyboard : Timeline
    {
        private static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(DependencyObject), typeof(Storyboard), new PropertyMetadata(null));
        private static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register("TargetProperty", typeof(PropertyPath), typeof(Storyboard), new PropertyMetadata(null));
        private readonly Collection<Timeline> children = new Collection<Timeline>();

        public Collection<Timeline> Children
        {
            get { return children; }
        }

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            timeline.SetValue(TargetProperty, target);
        }

        public static DependencyObject GetTarget(Timeline timeline)
        {
            return (DependencyObject)timeline.GetValue(TargetProperty);
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.SetValue(TargetPropertyProperty, path);
        }

        public static PropertyPath GetTargetProperty(Timeline element)
        {
            return (PropertyPath)element.GetValue(TargetPropertyProperty);
        }
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public IEasingFunction EasingFunction { get; set; }
    }

    public sealed class DoubleAnimationUsingKeyFrames : Timeline
    {
        private readonly Collection<DoubleKeyFrame> keyFrames = new Collection<DoubleKeyFrame>();

        public Collection<DoubleKeyFrame> KeyFrames
        {
            get { return keyFrames; }
        }
    }

    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public double Value { get; set; }
    }

    public sealed class LinearDoubleKeyFrame : DoubleKeyFrame
    {
    }

    public struct Duration
    {
        private readonly TimeSpan timeSpan;

        public Duration(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
        }

        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
        }

        public static implicit operator Duration(TimeSpan timeSpan)
        {
            return new Duration(timeSpan);
        }
    }

    public struct KeyTime
    {
        private readonly TimeSpan timeSpan;

        private KeyTime(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
        }

        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
        }

        public static implicit operator KeyTime(TimeSpan timeSpan)
        {
            return new KeyTime(timeSpan);
        }
    }

    public struct RepeatBehavior
    {
        private readonly bool forever;

        private RepeatBehavior(bool forever)
        {
            this.forever = forever;
        }

        public static RepeatBehavior Forever
        {
            get { return new RepeatBehavior(true); }
        }
    }

    public interface IEasingFunction
    {
    }

    public enum EasingMode
    {
        EaseOut,
        EaseIn
    }

    public sealed class CubicEase : DependencyObject, IEasingFunction
    {
        public EasingMode EasingMode { get; set; }
    }
}
