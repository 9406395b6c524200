/*
 * Describes a receipt by name and timestamp, the input that pipelines process.
 */
using System;

namespace Mosaic.Receipts.Runtime.Core.Abstractions
{
    public interface IReceipt
    {
        string ReceiptName { get; }
        DateTime Timestamp { get; }
    }
}
