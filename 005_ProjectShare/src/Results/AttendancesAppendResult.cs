/*
 * Adds nothing to DefaultResult, so only status and message are reported.
 */
namespace Project.Share.Results
{
    public class AttendancesAppendResult : DefaultResult
    {
    }
}
