/*
 * Carries an array of AttendanceItem and a HasMore flag beside the inherited status and message.
 */
using System;
using Project.Share;
using Project.Share.Models;

namespace Project.Share.Results
{
    public class AttendanceItemsResult : DefaultResult
    {
        public Boolean HasMore { set; get; }

        public AttendanceItem[] Items { set; get; }
    }
}
