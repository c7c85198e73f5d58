/*
 * Extends the shared DefaultResult with a string ApiKey value.
 */
using Project.Share;
namespace Project.App.Mobile.Pages.Join
{
	public class ResultMemberJoin : DefaultResult
    {
		public string ApiKey { get; set; }
	}
}
