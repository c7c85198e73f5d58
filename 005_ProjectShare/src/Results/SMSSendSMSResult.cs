/*
 * Adds a string Key alongside the inherited status and message fields.
 */
using System;

namespace Project.Share.Results
{
    public class SMSSendSMSResult : DefaultResult
    {
        public String Key { set; get; }
    }
}
