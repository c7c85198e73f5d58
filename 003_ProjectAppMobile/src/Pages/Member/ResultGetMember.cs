/*
 * Carries one Models.Member on top of the DefaultResult fields.
 */
using Project.App.Mobile.Models;
using Project.Share;

namespace Project.App.Mobile.Pages.Member
{
    public class ResultGetMember : DefaultResult
    {
        public Models.Member Member { get; set; }
    }
}
