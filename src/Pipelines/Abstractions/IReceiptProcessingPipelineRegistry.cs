/*
 * Maps receipt types to pipelines, registering by a compile-time type and looking up by a runtime
 * Type.
 */
using System;

namespace Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions
{
    public interface IReceiptProcessingPipelineRegistry
    {
        void RegisterPipeline<T>(IReceiptProcessingPipeline pipeline) where T : Core.Abstractions.IReceipt;
        IReceiptProcessingPipeline GetPipeline(Type type);
    }
}
