/*
 * Base result shape: a boolean status plus a text message.
 */
using System;

namespace Project.Share
{
    public class DefaultResult
    {
        public Boolean Status { set; get; }
        public String Message { set; get; }
    }
}
