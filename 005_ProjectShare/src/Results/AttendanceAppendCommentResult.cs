using Project.Share.Models;

namespace Project.Share.Results
{
    public class AttendanceAppendCommentResult : DefaultResult
    {
        /// <summary>
        /// Comment just appended; the shown code does not guarantee it is set when Status is false.
        /// </summary>
        public AttendanceCommentItem Item { set; get; }
    }
}
