// Stands in for CSharp.OperationResult: a call's value or the exception that stopped it.
using System;

namespace CSharp.OperationResult
{
    public class OperationResult<T>
    {
        public T Value { get; private set; }
        public T Result => Value;
        public Exception Exception { get; private set; }
        public bool HasError => Exception != null;

        public static OperationResult<T> Create(T value) => new OperationResult<T> { Value = value };
        public static OperationResult<T> Error(Exception exception) => new OperationResult<T> { Exception = exception };
    }
}

namespace OperationResult
{
    /// <summary>A call's value or its error.</summary>
    public class Result<TValue, TError>
    {
    }
}
