/*
 * Extends the shared DefaultResult with an integer Point value.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.Join
{
	public class ResultGetJoinPoint : DefaultResult
    {
		public int Point { get; set; }
    }
}
