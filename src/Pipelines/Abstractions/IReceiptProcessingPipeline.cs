/*
 * An ordered chain of processors that turns a receipt into a context, built up one processor at a
 * time.
 */
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions
{
    public interface IReceiptProcessingPipeline
    {
        void AddProcessor(IReceiptProcessor processor);
        Task<IReceiptContext> ProcessAsync(IReceipt receipt);
    }   
}
