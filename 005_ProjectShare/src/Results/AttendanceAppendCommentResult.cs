using Project.Share.Models;

namespace Project.Share.Results
{
    public class AttendanceAppendCommentResult : DefaultResult
    {
        /// <summary>
        /// Comment just appended; it may be unset when Status is false.
        /// </summary>
        public AttendanceCommentItem Item { set; get; }
    }
}
