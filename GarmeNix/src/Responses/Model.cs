using System;

namespace GarmeNix.Responses
{
    /// <summary>
    /// One chart point, taking an X position and a Y value.
    /// </summary>
    public class Model
    {
        #region Backing Variables
        /// <summary>
        /// Both fields are set only through the constructor or the write-only properties, and
        /// neither can be read from outside the class.
        /// </summary>
        private double xIndex;
        private double yValue;
        /// <summary>
        /// Write-only property, so assigning it never raises a change notification.
        /// </summary>
        public double Index
        {
            set
            {
                xIndex = value;
            }
        }
        public double Value
        {
            set
            {
                yValue = value;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor for our class
        /// </summary>
        /// <param name="xIndex"></param>
        /// <param name="yValue"></param>
        public Model(double xIndex, double yValue)
        {
            this.xIndex = xIndex;
            this.yValue = yValue;
        }
        #endregion

        /// <summary>
        /// A timed point of the quote chart: the time, and the two prices drawn at it.
        /// </summary>
        public Model() { }
        public DateTime Date { get; set; }
        public decimal High { get; set; }
        public decimal Low { get; set; }
    }
}
