/*
 * Stores one pipeline per receipt type and resolves a runtime type to a pipeline. An exact key
 * match wins. Otherwise every registered base class or interface the type is assignable to is a
 * candidate, and the candidates are ranked by inheritance depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Receipts.Runtime.Core.Pipelines.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Pipelines
{
    public class ReceiptProcessingPipelineRegistry : IReceiptProcessingPipelineRegistry
    {
        private readonly Dictionary<Type, IReceiptProcessingPipeline> _pipelines = new();

        public void RegisterPipeline<T>(IReceiptProcessingPipeline pipeline) where T : Core.Abstractions.IReceipt
        {
            // Dictionary.Add throws if this type already has a pipeline.
            _pipelines.Add(typeof(T), pipeline);
        }

        public IReceiptProcessingPipeline GetPipeline(Type type)
        {
            if (_pipelines.TryGetValue(type, out var pipeline))
            {
                return pipeline;
            }

            // Find the most specific matching type (prefer class over interface)
            var matchingType = _pipelines.Keys
                .Where(baseType => baseType.IsAssignableFrom(type))
                .OrderByDescending(t => t.IsInterface ? 0 : GetInheritanceDepth(t))
                .FirstOrDefault();

            // If no key is assignable, FirstOrDefault yields null and the method returns null.
            return matchingType != null ? _pipelines[matchingType] : null;
        }

        /// <summary>
        /// Counts BaseType links up to object. A class deriving straight from object scores 1 and
        /// its subclass scores 2, so deeper registered classes outrank shallower ones, and
        /// interfaces, which score 0, rank last.
        /// </summary>
        private int GetInheritanceDepth(Type type)
        {
            var depth = 0;
            var currentType = type;
            while (currentType.BaseType != null)
            {
                depth++;
                currentType = currentType.BaseType;
            }
            return depth;
        }
    }
}
