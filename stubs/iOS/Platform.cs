// Stand-in of Xamarin.Forms.Platform.iOS: renderers, the export attribute, Forms.Init and the platform services of a phone.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using UIKit;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.iOS;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }

    /// <summary>Sets up Xamarin.Forms for the iOS stand-in, as an iOS app's Forms.Init does.</summary>
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            if (IsInitialized)
                return;
            Device.PlatformServices = new IOSPlatformServices();
            Device.Info = new IOSDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, IOSResourcesProvider>();
            // Only renderer exports are registered here, where the real Init also registers cell,
            // image-source and font exports.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        class IOSDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// The screen sizes and scale are fixed here, where the real device info reads them
            /// from the main screen.
            /// </summary>
            public override Size PixelScreenSize => new Size(750, 1334);
            public override Size ScaledScreenSize => new Size(375, 667);
            public override double ScalingFactor => 2;
        }

        class IOSTicker : Ticker
        {
            /// <summary>
            /// Both bodies are empty, so this ticker never ticks, unlike the real one, which is
            /// driven by the display.
            /// </summary>
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        class IOSPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.iOS;
            /// <summary>
            /// Runs the action at once on the caller's thread, where the real service queues it on
            /// the main thread.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new IOSTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 12;
                    case NamedSize.Small: return 14;
                    case NamedSize.Large: return 22;
                    default: return 17;
                }
            }
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri);
            /// <summary>
            /// Throws here, where the real service returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) { }
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                NSTimer.CreateScheduledTimer(interval, t => { if (callback()) StartTimer(interval, callback); });
            }
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }

        class IOSResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

namespace Xamarin.Forms.Platform.iOS
{
    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        UIView NativeView { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementRenderer<TElement> : UIView, IVisualElementRenderer where TElement : VisualElement
    {
        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public UIView NativeView => this;

        /// <summary>
        /// Never subscribes to the element's property changes, so OnElementPropertyChanged is not
        /// called, unlike the real renderer.
        /// </summary>
        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : UIView
    {
        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddSubview(control);
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            if (Control != null)
                Control.Frame = new CGRect(0, 0, Bounds.Width, Bounds.Height);
        }
    }

    /// <summary>The renderer of an element that no export names: it only holds the element.</summary>
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
    }

    public static class Platform
    {
        /// <summary>Creates the renderer the export attributes name for the element, and hands it the element.</summary>
        public static IVisualElementRenderer CreateRenderer(VisualElement element)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element) ?? new DefaultRenderer();
            renderer.SetElement(element);
            return renderer;
        }
    }

    public static class ColorExtensions
    {
        public static UIColor ToUIColor(this Color color) => new UIColor(color.R, color.G, color.B, color.A);
    }

    public static class RectangleExtensions
    {
        public static CGRect ToRectangleF(this Rectangle rect) => new CGRect(rect.X, rect.Y, rect.Width, rect.Height);
    }
}
