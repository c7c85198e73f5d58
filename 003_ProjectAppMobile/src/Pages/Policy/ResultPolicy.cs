/*
 * Server reply for a policy request, adding the policy text.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.Policy
{
    public class ResultPolicy : DefaultResult
    {
        public string Content { get; set; }
    }
}
