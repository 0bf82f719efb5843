/*
 * Builds ready-to-run storyboards for common visual effects: a flip around the vertical axis, a
 * centered scale, a dashed stroke that moves along a path, a shrinking circle, and opacity fades.
 * Each static method prepares the target where it needs to, by setting a projection, a render
 * transform or stroke settings. It then creates one or more animations and binds them to the
 * element with Storyboard.SetTarget and a property path. It returns the storyboard without
 * starting it, so the caller must call Begin. Calling Create3DFlip or CreateScaleWithEasing again
 * on the same element replaces the projection or transform installed earlier.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ELREBEX.Framework.Animations
{
    public class AnimationBuilder
    {
        public static Storyboard Create3DFlip(UIElement element, double degreeFrom, double degreeTo, double animationSeconds)
        {
            var rotateStoryBoard = new Storyboard();
            // From and To are both set, so the rotation always restarts at degreeFrom rather than
            // at the current angle; for example, going from 0 to 180 over 0.5 seconds passes 90
            // degrees, edge-on, at 0.25 seconds.
            var rotateDoubleAnimation = new DoubleAnimation { Duration = new Duration(TimeSpan.FromSeconds(animationSeconds)), From = degreeFrom, To = degreeTo };
            rotateStoryBoard.Children.Add(rotateDoubleAnimation);
            // A fresh PlaneProjection gives the property path below an object to resolve; any
            // projection already on the element is replaced.
            element.Projection = new PlaneProjection();
            Storyboard.SetTarget(rotateDoubleAnimation, element);

            // The path goes through Projection to its RotationY, so the element turns about its
            // vertical axis.
            Storyboard.SetTargetProperty(rotateDoubleAnimation, new PropertyPath("(UIElement.Projection).(PlaneProjection.RotationY)"));

            return rotateStoryBoard;
        }

        /// <summary>
        /// Creates the scale with easing.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="scaleFrom">The scale from.</param>
        /// <param name="scaleTo">The scale to.</param>
        /// <param name="animationSeconds">The animation seconds.</param>
        /// <returns></returns>
        public static Storyboard CreateScaleWithEasing(UIElement element, double scaleFrom, double scaleTo, double animationSeconds)
        {
            var transformGroup = new TransformGroup();

            // Any RenderTransform already on the element is replaced by this new group, which
            // holds a single ScaleTransform.
            element.RenderTransform = transformGroup;
            transformGroup.Children.Add(new ScaleTransform());

            // An origin of (0.5, 0.5) makes the element scale around its center instead of its
            // top-left corner.
            element.RenderTransformOrigin = new Point(0.5, 0.5);
            var storyboard = new Storyboard();
            // The easing depends on direction: growing, for example from 0.5 to 1, uses EaseOut,
            // so it starts fast and settles; shrinking uses EaseIn, so it starts slowly and speeds
            // up toward the end.
            var scaleXAnimation =
                new DoubleAnimation
                {
                    Duration = new Duration(TimeSpan.FromSeconds(animationSeconds)),
                    From = scaleFrom,
                    To = scaleTo,
                    EasingFunction = new CubicEase { EasingMode = scaleFrom < scaleTo ? EasingMode.EaseOut : EasingMode.EaseIn }
                };

            storyboard.Children.Add(scaleXAnimation);

            // The Y animation uses the same values and easing as the X one, so width and height
            // scale together.
            var scaleYAnimation =
                new DoubleAnimation
                {
                    Duration = new Duration(TimeSpan.FromSeconds(animationSeconds)),
                    From = scaleFrom,
                    To = scaleTo,
                    EasingFunction = new CubicEase { EasingMode = scaleFrom < scaleTo ? EasingMode.EaseOut : EasingMode.EaseIn }
                };

            storyboard.Children.Add(scaleYAnimation);

            Storyboard.SetTarget(scaleXAnimation, element);
            // The [0] index relies on the ScaleTransform being the first child of the group built
            // above; putting another transform in front of it would redirect both paths.
            Storyboard.SetTargetProperty(
                scaleXAnimation,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)"));

            Storyboard.SetTarget(scaleYAnimation, element);
            Storyboard.SetTargetProperty(
                scaleYAnimation,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"));
            return storyboard;
        }

        /// <summary>
        /// Creates the path strok moving.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pathStrokeColor">Color of the path stroke.</param>
        /// <param name="pathStrokThikness">The path strok thikness.</param>
        /// <param name="animationSeconds">The animation seconds.</param>
        /// <returns></returns>
        public static Storyboard CreatePathStrokMoving(Path path, Color pathStrokeColor, double pathStrokThikness, double animationSeconds)
        {
            path.Stroke = new SolidColorBrush(pathStrokeColor);
            path.StrokeThickness = pathStrokThikness;
            // The starting offset of 6 matches the first key frame, so the dashes do not jump when
            // the storyboard begins.
            path.StrokeDashOffset = 6;
            path.StrokeDashCap = PenLineCap.Round;
            path.StrokeLineJoin = PenLineJoin.Round;
            path.StrokeStartLineCap = PenLineCap.Round;
            path.StrokeEndLineCap = PenLineCap.Round;
            // Dash and gap lengths are multiples of StrokeThickness, so a dash of 1 and a gap of
            // 1.1 grow with pathStrokThikness.
            path.StrokeDashArray = new DoubleCollection();
            path.StrokeDashArray.Add(1);
            path.StrokeDashArray.Add(1.1);

            var pathStrokeDashOffsetAnimation
                = new DoubleAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };

            var lenearKeyFrame1 = new LinearDoubleKeyFrame() { KeyTime = TimeSpan.Zero, Value = 6 };
            // In each cycle the offset falls linearly from 6 to 2, then snaps back to 6 because
            // the animation repeats forever, which makes the dashes appear to travel along the
            // path.
            var lenearKeyFrame2 = new LinearDoubleKeyFrame { KeyTime = TimeSpan.FromSeconds(animationSeconds), Value = 2 };
            pathStrokeDashOffsetAnimation.KeyFrames.Add(lenearKeyFrame1);
            pathStrokeDashOffsetAnimation.KeyFrames.Add(lenearKeyFrame2);

            Storyboard.SetTarget(pathStrokeDashOffsetAnimation, path);
            Storyboard.SetTargetProperty(pathStrokeDashOffsetAnimation, new PropertyPath("StrokeDashOffset"));

            var pathLoadAnimationStoryboard = new Storyboard();
            pathLoadAnimationStoryboard.Children.Add(pathStrokeDashOffsetAnimation);

            return pathLoadAnimationStoryboard;
        }

        public static Storyboard CreateShrinkingCycle(Ellipse cycle, double animationSeconds, double maxDiameter)
        {
            // Width and Height share the same From, To and duration, so the ellipse stays circular
            // while it shrinks; with a maxDiameter of 40 over 2 seconds, it is 20 across at one
            // second, then snaps back to 40.
            var cycleWidthAnimation = new DoubleAnimation
                    {
                        From = maxDiameter,
                        To = 0,
                        Duration = TimeSpan.FromSeconds(animationSeconds),
                        RepeatBehavior = RepeatBehavior.Forever
                    };
            
            Storyboard.SetTarget(cycleWidthAnimation, cycle);
            Storyboard.SetTargetProperty(cycleWidthAnimation, new PropertyPath("Width"));

            var cycleHeightAnimation = new DoubleAnimation
            {
                From = maxDiameter,
                To = 0,
                Duration = TimeSpan.FromSeconds(animationSeconds),
                RepeatBehavior = RepeatBehavior.Forever
            };

            Storyboard.SetTarget(cycleHeightAnimation, cycle);
            Storyboard.SetTargetProperty(cycleHeightAnimation, new PropertyPath("Height"));

            // Both children repeat forever, so this storyboard never completes on its own and the
            // caller must stop it.
            var storyboard = new Storyboard();
            storyboard.Children.Add(cycleWidthAnimation);
            storyboard.Children.Add(cycleHeightAnimation);

            return storyboard;
        }

        /// <summary>
        /// Because From is set to 0, the element jumps to fully transparent when the storyboard
        /// begins, whatever its opacity was.
        /// </summary>
        public static Storyboard CreateFadeIn(UIElement element, double animationSeconds)
        {
            //--------------------------- Opacity animation ------------------------
            var animation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(animationSeconds)
            };

            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));

            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);

            return storyboard;
        }

        /// <summary>
        /// This mirrors CreateFadeIn, going from full opacity to transparent; with the default fill
        /// behavior, the final opacity of 0 is held after the animation ends.
        /// </summary>
        public static Storyboard CreateFadeOut(UIElement element, double animationSeconds)
        {
            //--------------------------- Opacity animation ------------------------
            var animation = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromSeconds(animationSeconds)
            };

            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));

            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);

            return storyboard; 
        }
    }
}
