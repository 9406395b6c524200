/*
 * Test doubles for the pipeline tests: a small receipt hierarchy that mixes a base class, a
 * subclass chain and a marker interface, plus two result types and a step that runs a given
 * action.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core.Abstractions;

namespace Mosaic.Receipts.Runtime.Core.Tests
{
    public class Receipt : IReceipt
    {
        /// <summary>
        /// Reports the runtime type name, so a DerivedReceipt names itself DerivedReceipt.
        /// </summary>
        public string ReceiptName => GetType().Name;
        public DateTime Timestamp { get; } = DateTime.UtcNow;
    }

    public interface ITaggedReceipt : IReceipt { }

    public class TaggedReceipt : Receipt, ITaggedReceipt { }

    public class DerivedReceipt : Receipt { }

    public class DeeperReceipt : DerivedReceipt, ITaggedReceipt { }

    public class Result : IReceiptResult
    {
        public Result(string message)
        {
            Message = message;
        }

        public ReceiptStatus Status => ReceiptStatus.Success;
        public string Message { get; }
    }

    public struct StructResult : IReceiptResult
    {
        public ReceiptStatus Status => ReceiptStatus.Other;
        public string Message => "struct";
    }

    public class Step : IReceiptProcessor
    {
        private readonly Action<IReceiptContext> _action;

        public Step(Action<IReceiptContext> action)
        {
            _action = action;
        }

        public async Task ProcessAsync(IReceiptContext context)
        {
            // Yielding makes every step finish asynchronously, so the ordering tests pass only if
            // the pipeline awaits each step before starting the next.
            await Task.Yield();
            _action(context);
        }
    }
}
