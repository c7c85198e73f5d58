/*
 * A plain record with no change notification; QnaListPageData and ResultGetQnaList hold it as
 * rows.
 */
using System;

namespace Project.Share
{
    public class DefaultVO
    {
        public Int32 IDX { set; get; }
        public String Title { set; get; }
        public String Content { set; get; }
        public String Status { set; get; }
        public DateTime CreateDate { set; get; }
    }
}
