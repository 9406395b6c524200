/*
 * Defines the outcome a processor stores in a context: a status code and a message.
 */
namespace Mosaic.Receipts.Runtime.Core.Abstractions
{
    public enum ReceiptStatus
    {
        /// <summary>
        /// Success is 0, so it is the enum's default value.
        /// </summary>
        Unprocessed = -1,
        Success = 0,
        Failure = 1,
        Canceled = 2,
        Other = 3
    }
    
    public interface IReceiptResult
    {
        ReceiptStatus Status { get; }
        string Message { get; }
    }
}
