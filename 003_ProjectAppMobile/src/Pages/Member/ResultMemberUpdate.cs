/*
 * Member update result with the join point and whether it was received.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.Member
{
    public class ResultMemberUpdate : DefaultResult
    {
        public int JoinPoint { get; set; }
        public bool IsReceivedJoinPoint { get; set; }
    }
}
