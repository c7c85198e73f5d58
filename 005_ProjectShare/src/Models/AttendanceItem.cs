/*
 * A plain record of a post with member name and pictures; Images stays null unless assigned,
 * CreateTime reads DateTime.MinValue until set.
 */
using System;

namespace Project.Share.Models
{
    public class AttendanceItem
    {
        public Int32 Id { set; get; }
        public String MemberNickname { set; get; }
        public String MemberThumbanil { set; get; }
        public String ThumbnailUrl { set; get; }
        public String Title { set; get; }
        public String Content { set; get; }
        public DateTime CreateTime { set; get; }
        public String[] Images { set; get; }
    }
}
