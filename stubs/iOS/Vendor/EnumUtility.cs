// Stand-in of the vendor's enum utility.
using System;

namespace Syncfusion.Utility
{
    public static class EnumUtility
    {
        public static object Parse(Type enumType, string value, bool ignoreCase) => Enum.Parse(enumType, value, ignoreCase);
    }
}
