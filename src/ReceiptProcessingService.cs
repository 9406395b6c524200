/*
 * Front end for receipt processing. Pipelines registered here go into its registry, and Process
 * finds a pipeline by the receipt's runtime type and runs it.
 */
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Abstractions;
using Mosaic.Receipts.Runtime.Core.Pipelines;
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;
using UnityEngine;

namespace Mosaic.Receipts.Runtime.Core
{
    public class ReceiptProcessingService : IReceiptProcessingService
    {
        public IReceiptProcessingPipelineRegistry PipelineRegistry { get; private set; }
            = new ReceiptProcessingPipelineRegistry();

        public void RegisterPipeline<T>(IReceiptProcessingPipeline pipeline) where T : IReceipt
        {
            PipelineRegistry.RegisterPipeline<T>(pipeline);
        }

        public Task<IReceiptContext> Process(IReceipt receipt)
        {
            // A null receipt throws here, before any lookup.
            var pipeline = PipelineRegistry.GetPipeline(receipt.GetType());
            if (pipeline != null)
                return pipeline.ProcessAsync(receipt);

            Debug.LogError("No pipeline found for receipt type: " + receipt.GetType().Name);
            // With no pipeline, the error is logged through Unity and the caller gets a completed
            // task that holds a null context.
            return Task.FromResult<IReceiptContext>(null);
        }
    }
}
