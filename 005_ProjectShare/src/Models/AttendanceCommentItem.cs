/*
 * Holds one comment: member display fields, content text, creation time and an integer id.
 */
using System;

namespace Project.Share.Models
{
    public class AttendanceCommentItem
    {
        public String MemberThumbanil { set; get; }
        public String MemberNickname { set; get; }
        public String Content { set; get; }
        public DateTime CreateTime { set; get; }
        public Int32 Id { set; get; }
    }
}
