/*
 * Registers one pipeline per receipt type and hands each receipt to the pipeline that matches its
 * runtime type.
 */
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Abstractions
{
    public interface IReceiptProcessingService
    {
        IReceiptProcessingPipelineRegistry PipelineRegistry { get; }

        void RegisterPipeline<T>(IReceiptProcessingPipeline pipeline) where T : IReceipt;
        Task<IReceiptContext> Process(IReceipt receipt);
    }
}
