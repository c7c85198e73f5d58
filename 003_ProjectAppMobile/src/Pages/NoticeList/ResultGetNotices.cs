/*
 * Extends the shared DefaultResult with the notices returned by the list request.
 */
namespace Project.App.Mobile.Pages.NoticeList
{
    /// <summary>
    /// 取得訊息列表回應
    /// </summary>
    public class ResultGetNotices: Project.Share.DefaultResult
    {
        public Project.App.Mobile.Models.Notice[] Notices { get; set; }
    }
}
