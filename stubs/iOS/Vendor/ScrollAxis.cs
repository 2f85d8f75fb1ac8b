// Stand-in of the vendor grid library's scroll-axis types (visible lines, line sizes, scroll bar, scroll position).
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.GridCommon.ScrollAxis
{
    /// <summary>One line shown in the viewport: its index, where it starts and its size.</summary>
    public class VisibleLineInfo
    {
        public VisibleLineInfo(int lineIndex, double origin, double size)
        {
            LineIndex = lineIndex;
            Origin = origin;
            Size = size;
        }
        public int LineIndex { get; }
        public double Origin { get; }
        public double Size { get; }
        public double Corner => Origin + Size;
        public override bool Equals(object obj) => obj is VisibleLineInfo l && l.LineIndex == LineIndex && l.Origin == Origin && l.Size == Size;
        public override int GetHashCode() => (LineIndex, Origin, Size).GetHashCode();
    }

    public class VisibleLinesCollection : List<VisibleLineInfo>
    {
    }

    /// <summary>The sizes of a run of lines, each the default size unless set.</summary>
    public class LineSizeCollection
    {
        readonly Dictionary<int, double> sizes = new Dictionary<int, double>();
        public int LineCount { get; set; }
        public double DefaultLineSize { get; set; }
        public double this[int index]
        {
            get { return sizes.TryGetValue(index, out var size) ? size : DefaultLineSize; }
            set { sizes[index] = value; }
        }
        public double TotalExtent => Enumerable.Range(0, LineCount).Sum(i => this[i]);
        public void Reset() => sizes.Clear();
    }

    public class ScrollAxisBase
    {
        public ScrollAxisBase(LineSizeCollection scrollProfile) { ScrollProfile = scrollProfile; }
        public LineSizeCollection ScrollProfile { get; }
    }

    public interface IScrollBar
    {
        void ChangeScrollAxisProperties();
    }
}

namespace Syncfusion.GridCommon.Scroll
{
    public enum ScrollToPosition
    {
        Start = 0,
        MakeVisible = 1,
        Center = 2,
        End = 3
    }
}
