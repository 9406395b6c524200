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
            // A missing entry gives default(T): null for a class, the zero value for a struct.
            return Results.TryGetValue(typeof(T), out var result) ? (T)result : default;
        }

        public void SetResult<T>(T result) where T : IReceiptResult
        {
            // The key is T, the type GetResult<T> looks it up by.
            Results[typeof(T)] = result;
        }
    }
}
