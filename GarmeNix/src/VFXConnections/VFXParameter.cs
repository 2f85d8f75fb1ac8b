using System;
using System.Globalization;

namespace VFXConnections
{
    /// <summary>
    /// One named request parameter; its value is kept as invariant-culture text, or null when
    /// there was none.
    /// </summary>
    public class VFXParameter
    {
        public VFXParameters Name { get; }
        public string Value { get; }

        public VFXParameter(VFXParameters Name, object Value)
        {
            this.Name = Name;
            this.Value = Value == null ? null : Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
