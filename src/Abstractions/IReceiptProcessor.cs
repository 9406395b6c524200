/*
 * One pipeline step, which reads and updates the shared receipt context.
 */
using System.Threading.Tasks;

namespace Mosaic.Receipts.Runtime.Core.Abstractions
{
    public interface IReceiptProcessor
    {
        Task ProcessAsync(IReceiptContext context);
    }
}
