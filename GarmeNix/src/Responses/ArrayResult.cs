using System.Collections.Generic;

namespace GarmeNix.Responses
{
    /// <summary>A reply that carries a list.</summary>
    public class ArrayResult<T>
    {
        public ArrayResult(List<T> result) => Result = result;

        public List<T> Result { get; }
    }
}
