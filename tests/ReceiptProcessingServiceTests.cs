/*
 * Tests how ReceiptProcessingService picks a pipeline for a receipt and how pipelines built by
 * ReceiptProcessingPipelineBuilder run their steps. xUnit creates a new instance of the class for
 * each test, so _service and _log start empty every time. Named builds a one-step pipeline whose
 * only effect is a Result carrying its name, which lets a test see which pipeline handled a
 * receipt.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Pipelines;
using Xunit;

namespace Mosaic.Receipts.Runtime.Core.Tests
{
    public class ReceiptProcessingServiceTests
    {
        private readonly ReceiptProcessingService _service = new();
        private readonly List<string> _log = new();

        private static ReceiptProcessingPipeline Named(string name) => new ReceiptProcessingPipelineBuilder()
            .WithProcessor(new Step(c => c.SetResult(new Result(name))))
            .Build();

        [Fact]
        public async Task ProcessRunsTheStepsOfTheReceiptsPipelineInOrderOnOneContext()
        {
            _service.RegisterPipeline<Receipt>(new ReceiptProcessingPipelineBuilder()
                .WithProcessor(new Step(c => c.SetResult(new Result("paid"))))
                .WithProcessor(new Step(c => _log.Add(c.GetResult<Result>()?.Message)))
                .Build());
            var receipt = new Receipt();

            var context = await _service.Process(receipt);

            Assert.Same(receipt, context.Receipt);
            Assert.Equal(new[] { "paid" }, _log);
            Assert.Equal("paid", context.GetResult<Result>().Message);
        }

        [Fact]
        public async Task ProcessFallsBackToTheClosestRegisteredType()
        {
            _service.RegisterPipeline<ITaggedReceipt>(Named("interface"));
            _service.RegisterPipeline<Receipt>(Named("base"));
            _service.RegisterPipeline<DerivedReceipt>(Named("derived"));

            // TaggedReceipt fits both the interface and Receipt registrations, and the expected
            // "base" shows the class registration wins. DeeperReceipt resolves to its nearest
            // registered base, DerivedReceipt.
            Assert.Equal("base", (await _service.Process(new TaggedReceipt())).GetResult<Result>().Message);
            Assert.Equal("derived", (await _service.Process(new DeeperReceipt())).GetResult<Result>().Message);
        }

        [Fact]
        public async Task ProcessCompletesWithNullWhenNoPipelineMatches()
        {
            _service.RegisterPipeline<DerivedReceipt>(Named("derived"));

            // A registration for a subclass does not cover its base type, so a plain Receipt finds
            // no pipeline.
            Assert.Null(await _service.Process(new Receipt()));
        }

        [Fact]
        public void RegisteringASecondPipelineForTheSameTypeThrows()
        {
            _service.RegisterPipeline<Receipt>(Named("first"));

            Assert.Throws<ArgumentException>(() => _service.RegisterPipeline<Receipt>(Named("second")));
        }

        [Fact]
        public async Task AStepThatSetsIsProcessedStopsTheChainAndEachRunGetsAFreshContext()
        {
            var pipeline = new ReceiptProcessingPipelineBuilder()
                .WithProcessor(new Step(c => { _log.Add("first"); c.IsProcessed = true; }))
                .WithProcessor(new Step(c => _log.Add("second")))
                .Build();

            var context = await pipeline.ProcessAsync(new Receipt());
            var again = await pipeline.ProcessAsync(new Receipt());

            Assert.NotSame(context, again);
            // "second" never appears because IsProcessed from the first step stops the chain on
            // both runs. The second run starts with a fresh context, so the flag begins unset
            // again.
            Assert.Equal(new[] { "first", "first" }, _log);
        }

        [Fact]
        public async Task BuildCopiesTheBuildersSteps()
        {
            var builder = new ReceiptProcessingPipelineBuilder().WithProcessor(new Step(c => _log.Add("before")));
            var pipeline = builder.Build();
            // This step is added after Build, and the expected log shows the built pipeline does
            // not see it.
            builder.WithProcessor(new Step(c => _log.Add("after")));

            await pipeline.ProcessAsync(new Receipt());

            Assert.Equal(new[] { "before" }, _log);
        }
    }
}
