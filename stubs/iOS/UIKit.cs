// Stand-in of iOS UIKit: views keep frames, subviews and gesture recognizers; layout calls LayoutSubviews.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public class UIColor
    {
        public UIColor(double red, double green, double blue, double alpha) { R = red; G = green; B = blue; A = alpha; }
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
    }

    public class UIFont
    {
        public double LineHeight { get; set; } = 17;
    }

    [Flags]
    public enum UIViewAutoresizing { None = 0, FlexibleWidth = 2, FlexibleHeight = 16 }

    public enum UISemanticContentAttribute { Unspecified, ForceLeftToRight = 3, ForceRightToLeft = 4 }

    [Flags]
    public enum UIAccessibilityTrait : long { None = 0, StartsMediaSession = 1 << 12 }

    public class UIView : NSObject
    {
        readonly List<UIView> subviews = new List<UIView>();
        readonly List<UIGestureRecognizer> gestureRecognizers = new List<UIGestureRecognizer>();
        CGRect frame;

        public UIView() { }
        public UIView(CGRect frame) { Frame = frame; }
        public UIView(IntPtr handle) { }

        public virtual CGRect Frame
        {
            get { return frame; }
            set { frame = value; Layer.Bounds = new CGRect(0, 0, value.Width, value.Height); }
        }
        public CGRect Bounds => new CGRect(0, 0, frame.Width, frame.Height);
        public CALayer Layer { get; } = new CALayer();
        public UIView[] Subviews => subviews.ToArray();
        public UIView Superview { get; private set; }
        public UIGestureRecognizer[] GestureRecognizers => gestureRecognizers.ToArray();
        public double Alpha { get; set; } = 1;
        public bool Hidden { get; set; }
        public UIColor BackgroundColor { get; set; }
        public bool UserInteractionEnabled { get; set; } = true;
        public bool ClipsToBounds { get; set; }
        public UIViewAutoresizing AutoresizingMask { get; set; }
        public string RestorationIdentifier { get; set; }
        public UISemanticContentAttribute SemanticContentAttribute { get; set; }
        public bool IsAccessibilityElement { get; set; }
        public string AccessibilityLabel { get; set; }
        public string AccessibilityValue { get; set; }
        public string AccessibilityHint { get; set; }
        public UIAccessibilityTrait AccessibilityTraits { get; set; }

        public virtual void AddSubview(UIView view) => InsertSubview(view, subviews.Count);

        public void InsertSubview(UIView view, int index)
        {
            view.RemoveFromSuperview();
            subviews.Insert(Math.Min(Math.Max(index, 0), subviews.Count), view);
            view.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        public void BringSubviewToFront(UIView view)
        {
            if (subviews.Remove(view))
                subviews.Add(view);
        }

        public void AddGestureRecognizer(UIGestureRecognizer recognizer)
        {
            recognizer.View = this;
            gestureRecognizers.Add(recognizer);
        }

        public virtual void LayoutSubviews() { }

        /// <summary>Lays this view out, then its subviews, as a layout pass does.</summary>
        public void LayoutIfNeeded()
        {
            // Runs LayoutSubviews on this view and every subview on each call, unlike UIKit, which
            // lays out only views marked as needing layout.
            LayoutSubviews();
            foreach (var view in Subviews)
                view.LayoutIfNeeded();
        }

        /// <summary>
        /// Does nothing in this stub, unlike UIKit, which schedules a layout pass for the next
        /// run-loop cycle, so only LayoutIfNeeded makes LayoutSubviews run here.
        /// </summary>
        public void SetNeedsLayout() { }

        /// <summary>
        /// Does nothing here, unlike UIKit, which marks the view to be redrawn on the next drawing
        /// cycle.
        /// </summary>
        public void SetNeedsDisplay() { }

        public static void Animate(double duration, Action animation, Action completion)
        {
            // The duration is ignored: the changes apply at once and the completion runs right
            // away, unlike UIKit, which animates over the duration and calls the completion when
            // it ends.
            animation();
            completion();
        }

        public static void AnimateNotify(double duration, Action animation, Action<bool> completion)
        {
            // The completion always gets true here, as if the animation had finished.
            animation();
            completion(true);
        }
    }

    public class UILabel : UIView
    {
        public string Text { get; set; }
        public UIColor TextColor { get; set; }
        public UIFont Font { get; set; } = new UIFont();
        public virtual void DrawText(CGRect rect) { }
    }

    public class UITextField : UIView
    {
        public string Text { get; set; }
    }

    public class UIScrollView : UIView
    {
        public CGPoint ContentOffset { get; set; }
        public CGSize ContentSize { get; set; }
        public void SetContentOffset(CGPoint offset, bool animated) => ContentOffset = offset;
    }

    public class UICollectionViewCell : UIView
    {
    }

    public class UITouch : NSObject
    {
    }

    public class UIEvent : NSObject
    {
    }

    public enum UIGestureRecognizerState { Possible, Began, Changed, Ended, Cancelled, Failed }

    public class UIGestureRecognizer : NSObject
    {
        protected Action action;

        public UIGestureRecognizer(Action action) { this.action = action; }

        public UIGestureRecognizerState State { get; private set; }
        public UIView View { get; internal set; }
        public bool CancelsTouchesInView { get; set; } = true;
        public bool DelaysTouchesBegan { get; set; }

        /// <summary>Moves the recognizer to the given state and calls its action, as a recognised touch does.</summary>
        public void Fire(UIGestureRecognizerState state = UIGestureRecognizerState.Ended)
        {
            State = state;
            action();
            State = UIGestureRecognizerState.Possible;
        }
    }

    public class UITapGestureRecognizer : UIGestureRecognizer
    {
        public UITapGestureRecognizer(Action action) : base(action) { }
        public UITapGestureRecognizer(Action<UITapGestureRecognizer> action) : base(null) { this.action = () => action(this); }
        public int NumberOfTapsRequired { get; set; } = 1;
    }

    public class UILongPressGestureRecognizer : UIGestureRecognizer
    {
        public UILongPressGestureRecognizer(Action action) : base(action) { }
        public UILongPressGestureRecognizer(Action<UILongPressGestureRecognizer> action) : base(null) { this.action = () => action(this); }
        public double MinimumPressDuration { get; set; } = 0.5;
    }
}

namespace CoreAnimation
{
    public class CALayer
    {
        public CGRect Bounds { get; set; }
    }
}
