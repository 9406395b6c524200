/*
 * Carries one receipt through a pipeline, stores typed results keyed by type, and holds a flag
 * that ends the run early.
 */
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Abstractions
{
    public interface IReceiptContext
    {
        IReceipt Receipt { get; }
        bool IsProcessed { get; set; }
        T GetResult<T>() where T : IReceiptResult;
        void SetResult<T>(T result) where T : IReceiptResult;
    }
}
