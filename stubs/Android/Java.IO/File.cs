// Stand-in for Java.IO.File: a path on the device's disk. Creating a file in the public storage
// folders needs the storage write permission, as on Android.
using System;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public string AbsolutePath { get; }

        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File dir, string name) : this(System.IO.Path.Combine(dir.AbsolutePath, name)) { }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        /// <summary>
        /// Always true here; Java gives false when the folder already exists or cannot be made.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }

        public bool Delete()
        {
            // Only files are deleted; an empty folder answers false here, where Java would delete
            // it.
            if (!System.IO.File.Exists(AbsolutePath)) return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var dir = directory?.AbsolutePath ?? System.IO.Path.GetTempPath();
            if (dir.StartsWith(Android.OS.Environment.PublicRoot) && Android.Support.V4.Content.ContextCompat.CheckSelfPermission(null, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                throw new IOException("Permission denied");
            System.IO.Directory.CreateDirectory(dir);
            var path = System.IO.Path.Combine(dir, prefix + Guid.NewGuid().ToString("N").Substring(0, 12) + (suffix ?? ".tmp"));
            System.IO.File.WriteAllBytes(path, new byte[0]);
            return new File(path);
        }

        public override string ToString() => AbsolutePath;
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : Java.Lang.Exception
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
