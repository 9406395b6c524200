/*
 * Runs a receipt through processors in the order they were added, with all of them sharing one new
 * context, and stops early once a step marks that context processed. The builder collects
 * processors fluently and copies them into a new pipeline on Build.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Abstractions;
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Pipelines
{
    public class ReceiptProcessingPipeline : IReceiptProcessingPipeline
    {
        private readonly List<IReceiptProcessor> _steps = new();

        public void AddProcessor(IReceiptProcessor processor)
        {
            _steps.Add(processor);
        }

        public async Task<IReceiptContext> ProcessAsync(IReceipt receipt)
        {
            // A new context per call, so results from one receipt never carry over into the next.
            var context = new ReceiptContext(receipt);

            foreach (var step in _steps)
            {
                await step.ProcessAsync(context);
                // Checked after each awaited step, so a step that sets IsProcessed ends the run
                // and later steps never see the context.
                if(context.IsProcessed)
                {
                    break;
                }
            }

            return context;
        }
    }
    
    public class ReceiptProcessingPipelineBuilder
    {
        private readonly List<IReceiptProcessor> _steps = new();

        public ReceiptProcessingPipelineBuilder WithProcessor(IReceiptProcessor processor)
        {
            _steps.Add(processor);
            return this;
        }

        public ReceiptProcessingPipeline Build()
        {
            // Each Build copies the current list, so later WithProcessor calls leave pipelines
            // already built unchanged.
            var pipeline = new ReceiptProcessingPipeline();
            foreach (var step in _steps)
            {
                pipeline.AddProcessor(step);
            }
            return pipeline;
        }
    }
}
