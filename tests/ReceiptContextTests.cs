/*
 * Checks how a context stores results by type: lookup under the type given to SetResult,
 * replacement by a later result of the same type, and default values when nothing was set.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Abstractions;
using Mosaic.Receipts.Runtime.Core.Pipelines;
using Xunit;

namespace Mosaic.Receipts.Runtime.Core.Tests
{
    public class ReceiptContextTests
    {
        /// <summary>
        /// Builds a pipeline with one Step per action, in the given order, and returns the context
        /// from processing a new Receipt.
        /// </summary>
        private static Task<IReceiptContext> Run(params Action<IReceiptContext>[] actions)
        {
            var builder = new ReceiptProcessingPipelineBuilder();
            foreach (var action in actions)
            {
                builder.WithProcessor(new Step(action));
            }
            return builder.Build().ProcessAsync(new Receipt());
        }

        [Fact]
        public async Task AResultSetUnderABaseTypeIsFoundByThatType()
        {
            var context = await Run(c => c.SetResult<IReceiptResult>(new Result("paid")));

            Assert.Equal("paid", context.GetResult<IReceiptResult>().Message);
        }

        [Fact]
        public async Task ASecondResultOfTheSameTypeReplacesTheFirst()
        {
            var context = await Run(c => c.SetResult(new Result("first")), c => c.SetResult(new Result("second")));

            Assert.Equal("second", context.GetResult<Result>().Message);
        }

        [Fact]
        public async Task AResultNoStepSetIsNullForAClassAndDefaultForAStruct()
        {
            var context = await Run();

            Assert.Null(context.GetResult<Result>());
            // GetResult yields default(T) when nothing was set, so a struct comes back as its
            // default value rather than null.
            Assert.Equal(default, context.GetResult<StructResult>());
        }
    }
}
