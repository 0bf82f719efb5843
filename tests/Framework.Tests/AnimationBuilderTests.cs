/*
 * Checks the storyboards that AnimationBuilder returns and what it sets on the element it
 * animates, by reading back what the Silverlight types hold: each animation's target, property
 * path, From, To, duration, easing, repeat behaviour and key frames. AssertAnimation bundles the
 * checks shared by the plain DoubleAnimation cases and returns the animation, so a test can go on
 * to check its easing or repeat behaviour.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ELREBEX.Framework.Animations;
using Xunit;

namespace ELREBEX.Framework.Tests
{
    public class AnimationBuilderTests
    {
        /// <summary>
        /// Assert.IsType fails the test unless the timeline is exactly a DoubleAnimation; the
        /// duration is compared with a TimeSpan built from seconds, so 0.5 means 500 ms.
        /// </summary>
        private static DoubleAnimation AssertAnimation(Timeline timeline, DependencyObject target, string path, double from, double to, double seconds)
        {
            DoubleAnimation animation = Assert.IsType<DoubleAnimation>(timeline);
            Assert.Same(target, Storyboard.GetTarget(animation));
            Assert.Equal(path, Storyboard.GetTargetProperty(animation).Path);
            Assert.Equal(from, animation.From);
            Assert.Equal(to, animation.To);
            Assert.Equal(TimeSpan.FromSeconds(seconds), animation.Duration.TimeSpan);
            return animation;
        }

        [Fact]
        public void Create3DFlipRotatesANewPlaneProjection()
        {
            var element = new Ellipse();

            // The assertion below reads the arguments as start angle, end angle and length in
            // seconds: 0 to 90 degrees over 0.5 s.
            Storyboard storyboard = AnimationBuilder.Create3DFlip(element, 0, 90, 0.5);

            Assert.IsType<PlaneProjection>(element.Projection);
            AssertAnimation(Assert.Single(storyboard.Children), element, "(UIElement.Projection).(PlaneProjection.RotationY)", 0, 90, 0.5);
        }

        [Fact]
        public void CreateScaleWithEasingEasesOutWhenGrowingAndInWhenShrinking()
        {
            var element = new Ellipse();

            Storyboard grow = AnimationBuilder.CreateScaleWithEasing(element, 1, 2, 0.3);

            TransformGroup group = Assert.IsType<TransformGroup>(element.RenderTransform);
            Assert.IsType<ScaleTransform>(Assert.Single(group.Children));
            Assert.Equal(new Point(0.5, 0.5), element.RenderTransformOrigin);
            Assert.Equal(2, grow.Children.Count);
            // Index 0 in the path is the single ScaleTransform asserted above, the only child of
            // the group.
            string prefix = "(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.";
            DoubleAnimation scaleX = AssertAnimation(grow.Children[0], element, prefix + "ScaleX)", 1, 2, 0.3);
            DoubleAnimation scaleY = AssertAnimation(grow.Children[1], element, prefix + "ScaleY)", 1, 2, 0.3);
            // Growing from 1 to 2 expects a cubic ease-out on both axes.
            Assert.Equal(EasingMode.EaseOut, Assert.IsType<CubicEase>(scaleX.EasingFunction).EasingMode);
            Assert.Equal(EasingMode.EaseOut, Assert.IsType<CubicEase>(scaleY.EasingFunction).EasingMode);

            // The same element is used again; shrinking from 2 to 1 expects ease-in, and the casts
            // throw, failing the test, if a child is not a DoubleAnimation with a CubicEase.
            Storyboard shrink = AnimationBuilder.CreateScaleWithEasing(element, 2, 1, 0.3);

            Assert.Equal(EasingMode.EaseIn, ((CubicEase)((DoubleAnimation)shrink.Children[0]).EasingFunction).EasingMode);
            Assert.Equal(EasingMode.EaseIn, ((CubicEase)((DoubleAnimation)shrink.Children[1]).EasingFunction).EasingMode);
        }

        [Fact]
        public void CreatePathStrokMovingCrawlsTheDashOffsetForever()
        {
            var path = new Path();
            Color color = Color.FromArgb(0xff, 0x10, 0x20, 0x30);

            Storyboard storyboard = AnimationBuilder.CreatePathStrokMoving(path, color, 3, 1.5);

            Assert.Equal(color, Assert.IsType<SolidColorBrush>(path.Stroke).Color);
            Assert.Equal(3, path.StrokeThickness);
            // With a thickness of 3 the test expects the dash offset to start at 6, the value the
            // first key frame also holds.
            Assert.Equal(6, path.StrokeDashOffset);
            Assert.Equal(PenLineCap.Round, path.StrokeDashCap);
            Assert.Equal(PenLineJoin.Round, path.StrokeLineJoin);
            Assert.Equal(PenLineCap.Round, path.StrokeStartLineCap);
            Assert.Equal(PenLineCap.Round, path.StrokeEndLineCap);
            // StrokeDashArray is a Collection<double>, so Assert.Equal compares it element by
            // element with the array.
            Assert.Equal(new[] { 1, 1.1 }, path.StrokeDashArray);

            var animation = Assert.IsType<DoubleAnimationUsingKeyFrames>(Assert.Single(storyboard.Children));
            Assert.Same(path, Storyboard.GetTarget(animation));
            Assert.Equal("StrokeDashOffset", Storyboard.GetTargetProperty(animation).Path);
            // RepeatBehavior is a struct without its own Equals, so the comparison is field by
            // field and any Forever equals Forever.
            Assert.Equal(RepeatBehavior.Forever, animation.RepeatBehavior);
            Assert.Equal(2, animation.KeyFrames.Count);
            Assert.IsType<LinearDoubleKeyFrame>(animation.KeyFrames[0]);
            Assert.Equal(TimeSpan.Zero, animation.KeyFrames[0].KeyTime.TimeSpan);
            Assert.Equal(6, animation.KeyFrames[0].Value);
            // The two linear key frames move the offset from 6 at time zero to 2 at 1.5 s, the
            // last argument given above.
            Assert.Equal(TimeSpan.FromSeconds(1.5), animation.KeyFrames[1].KeyTime.TimeSpan);
            Assert.Equal(2, animation.KeyFrames[1].Value);
        }

        [Fact]
        public void CreateShrinkingCycleShrinksWidthAndHeightToZeroForever()
        {
            var cycle = new Ellipse();

            // The arguments read as 2 seconds and size 40: each axis goes from 40 to 0 over 2 s
            // and repeats forever.
            Storyboard storyboard = AnimationBuilder.CreateShrinkingCycle(cycle, 2, 40);

            Assert.Equal(2, storyboard.Children.Count);
            Assert.Equal(RepeatBehavior.Forever, AssertAnimation(storyboard.Children[0], cycle, "Width", 40, 0, 2).RepeatBehavior);
            Assert.Equal(RepeatBehavior.Forever, AssertAnimation(storyboard.Children[1], cycle, "Height", 40, 0, 2).RepeatBehavior);
        }

        [Fact]
        public void CreateFadeInAndOutAnimateOpacity()
        {
            var element = new Ellipse();

            AssertAnimation(Assert.Single(AnimationBuilder.CreateFadeIn(element, 0.2).Children), element, "Opacity", 0, 1, 0.2);
            AssertAnimation(Assert.Single(AnimationBuilder.CreateFadeOut(element, 0.4).Children), element, "Opacity", 1, 0, 0.4);
        }
    }
}
