/*
 * Wires a two-step purchase pipeline into a ReceiptProcessingService, runs four sample receipts
 * through it and prints each outcome. ValidateAmountStep runs first and can end the run with a
 * failure, and GrantItemStep then records a success. Both steps read and write the same context
 * that Process returns, so Main reads whatever result the last step left. The pipeline is
 * registered once, under PurchaseReceipt. SubscriptionReceipt reaches it as a subclass, while
 * AdRewardReceipt has no pipeline.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Receipts.Runtime.Core;
using Mosaic.Receipts.Runtime.Core.Abstractions;
using Mosaic.Receipts.Runtime.Core.Pipelines;

namespace Mosaic.Receipts.Example
{
    public class PurchaseReceipt : IReceipt
    {
        public PurchaseReceipt(string receiptName, decimal amount)
        {
            ReceiptName = receiptName;
            Amount = amount;
        }

        public string ReceiptName { get; }
        /// <summary>
        /// Captured once, in UTC, when the receipt is constructed.
        /// </summary>
        public DateTime Timestamp { get; } = DateTime.UtcNow;
        public decimal Amount { get; }
    }

    public class SubscriptionReceipt : PurchaseReceipt
    {
        public SubscriptionReceipt(string receiptName, decimal amount) : base(receiptName, amount) { }
    }

    public class AdRewardReceipt : IReceipt
    {
        public string ReceiptName => "ad reward";
        public DateTime Timestamp { get; } = DateTime.UtcNow;
    }

    public class PurchaseResult : IReceiptResult
    {
        public PurchaseResult(ReceiptStatus status, string message)
        {
            Status = status;
            Message = message;
        }

        public ReceiptStatus Status { get; }
        public string Message { get; }
    }

    /// <summary>
    /// Rejects a purchase with no amount and stops the chain.
    /// </summary>
    public class ValidateAmountStep : IReceiptProcessor
    {
        public Task ProcessAsync(IReceiptContext context)
        {
            // The cast assumes the pipeline only sees a PurchaseReceipt or a subclass of it, as
            // registered in Main.
            var receipt = (PurchaseReceipt)context.Receipt;
            if (receipt.Amount <= 0)
            {
                context.SetResult(new PurchaseResult(ReceiptStatus.Failure, "rejected: no amount"));
                // Setting IsProcessed keeps GrantItemStep from running, so "free gift" at 0 ends
                // with Failure and "rejected: no amount".
                context.IsProcessed = true;
            }
            return Task.CompletedTask;
        }
    }

    public class GrantItemStep : IReceiptProcessor
    {
        public Task ProcessAsync(IReceiptContext context)
        {
            var receipt = (PurchaseReceipt)context.Receipt;
            context.SetResult(new PurchaseResult(ReceiptStatus.Success, $"granted {receipt.ReceiptName} for {receipt.Amount}"));
            return Task.CompletedTask;
        }
    }

    public static class Program
    {
        public static async Task Main()
        {
            var service = new ReceiptProcessingService();
            service.RegisterPipeline<PurchaseReceipt>(new ReceiptProcessingPipelineBuilder()
                .WithProcessor(new ValidateAmountStep())
                .WithProcessor(new GrantItemStep())
                .Build());

            // Expected outcomes: gem pack and season pass succeed, season pass through its
            // PurchaseReceipt base. Free gift fails, and ad reward has no pipeline.
            IReceipt[] receipts =
            {
                new PurchaseReceipt("gem pack", 4.99m),
                new SubscriptionReceipt("season pass", 9.99m),
                new PurchaseReceipt("free gift", 0m),
                new AdRewardReceipt()
            };

            foreach (var receipt in receipts)
            {
                var context = await service.Process(receipt);
                // Process completes with null when no pipeline matches the receipt's type, as for
                // AdRewardReceipt, hence the null-conditional call.
                var result = context?.GetResult<PurchaseResult>();
                Console.WriteLine(result != null
                    ? $"{receipt.ReceiptName}: {result.Status} - {result.Message}"
                    : $"{receipt.ReceiptName}: no pipeline handled it");
            }
        }
    }
}
