// Stand-in of the vendor's effects view (touch ripple/highlight) for iOS and its Forms renderer.
using System;
using UIKit;

namespace Syncfusion.iOS.Effects
{
    /// <summary>The view that draws a touch effect over its host.</summary>
    public class EffectsView : UIView
    {
    }

    public class SfEffectsView : UIView
    {
        public UIView Host { get; set; }

        /// <summary>Makes the nearest ancestor that holds an effects view its host.</summary>
        public static void SetHostUsingEffectiveParent(UIView view)
        {
            for (var parent = view.Superview; parent != null; parent = parent.Superview)
                if (parent is SfEffectsView effects)
                {
                    effects.Host = view;
                    return;
                }
        }
    }
}

namespace Syncfusion.XForms.iOS.EffectsView
{
    public class SfEffectsViewRenderer : UIView
    {
        /// <summary>Stops any effect drawn over the view.</summary>
        public void ResetAnimation(UIView view)
        {
            if (view != null)
                view.Alpha = 1;
        }

        /// <summary>Lays the effect out over the view.</summary>
        public void UpdateEffectsLayout(UIView view, Enum animationType)
        {
            if (view != null)
                Frame = view.Bounds;
        }
    }
}
