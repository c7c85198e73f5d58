/*
 * Adds an array of comment items to the inherited status and message.
 */
using Project.Share.Models;

namespace Project.Share.Results
{
    public class AttendanceCommentsResult : DefaultResult
    {
        public AttendanceCommentItem[] Items { set; get; }
    }
}
