// Stand-in of iOS Foundation and ObjCRuntime: the object base, linker and export attributes, timers.
using System;
using System.Collections.Generic;

namespace Foundation
{
    public class NSObject : IDisposable
    {
        public IntPtr Handle { get; private set; } = new IntPtr(1);
        public void Dispose()
        {
            Dispose(true);
            Handle = IntPtr.Zero;
        }
        protected virtual void Dispose(bool disposing) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string selector) { }
    }

    /// <summary>A timer on the device's run loop: it fires when the run loop runs its due timers.</summary>
    public class NSTimer : NSObject
    {
        static readonly List<NSTimer> Scheduled = new List<NSTimer>();
        Action<NSTimer> action;
        DateTime due;

        public bool IsValid { get; private set; }

        public static NSTimer CreateScheduledTimer(TimeSpan interval, Action<NSTimer> action)
        {
            var timer = new NSTimer { action = action, due = DateTime.UtcNow + interval, IsValid = true };
            Scheduled.Add(timer);
            return timer;
        }

        public void Invalidate()
        {
            IsValid = false;
            Scheduled.Remove(this);
        }

        /// <summary>Runs the timers that are due by now plus the given time, as the main run loop would.</summary>
        public static void RunDue(TimeSpan ahead)
        {
            foreach (var timer in Scheduled.ToArray())
                if (timer.IsValid && timer.due <= DateTime.UtcNow + ahead)
                {
                    timer.Invalidate();
                    timer.action(timer);
                }
        }
    }
}

namespace ObjCRuntime
{
    /// <summary>An Objective-C selector name.</summary>
    public class Selector
    {
        public Selector(string name) { Name = name; }
        public string Name { get; }
    }
}
