/*
 * Adds a join point amount to the DefaultResult fields.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.Member
{
    public class ResultGetJoinPoint : DefaultResult
    {
        public int Point { get; set; }
    }
}
