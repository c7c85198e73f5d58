/*
 * Extends the inherited status and message with an integer Point value.
 */
namespace Project.Share.Results
{
    public class PurchaseCheckResult : DefaultResult
    {
        public int Point { get; set; }

    }
}
