using System;
using System.Collections.Generic;
using Mosaic.Receipts.Runtime.Core.Abstractions;
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;

namespace Mosaic.Receipts.Runtime.Core
{
    /// <summary>
    /// The context is created fresh for each pipeline run, and every step of that run shares it.
    /// </summary>
    public class ReceiptContext : IReceiptContext
    {
        public IReceipt Receipt { get; set; }
        public bool IsProcessed { get; set; }
        public Dictionary<Type, IReceiptResult> Results { get; } = new();

        public ReceiptContext(IReceipt receipt)
        {
            Receipt = receipt;
            IsProcessed = false;
        }

        public T GetResult<T>() where T : IReceiptResult
        {
            // A missing entry leaves result null, so a reference-type T gets null. A struct T
            // throws on the cast.
            Results.TryGetValue(typeof(T), out var result);
            return (T)result;
        }

        public void SetResult<T>(T result) where T : IReceiptResult
        {
            // The key is the runtime type, not T. A result stored as a derived type is then not
            // found by GetResult of its base type.
            Results[result.GetType()] = result;
        }
    }
}
