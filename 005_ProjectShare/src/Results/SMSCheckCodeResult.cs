/*
 * Declares no members, so the outcome is only the inherited status and message.
 */
namespace Project.Share.Results
{
    public class SMSCheckCodeResult : DefaultResult
    {
    }
}
