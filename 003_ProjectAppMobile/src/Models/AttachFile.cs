using System;

namespace Project.App.Mobile.Models
{
    /// <summary>
    /// A file to attach, held as a name with its whole content in memory.
    /// </summary>
    public class AttachFile
    {
        /// <summary>
        /// 이름입니다.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 버퍼입니다.
        /// </summary>
        public byte[] Buffer { get; set; }
    }
}
