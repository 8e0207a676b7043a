using System.IO;

namespace valdavio.common.util
{
    public static class FileUtil
    {
        /// <summary>
        /// Copies every file and folder under src into dest, keeping the tree and overwriting
        /// files that are there.
        /// </summary>
        public static void CopyAllToDir(string src, string dest)
        {
            foreach (var dir in Directory.GetDirectories(src, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.Combine(dest, Path.GetRelativePath(src, dir)));
            }
            foreach (var file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                File.Copy(file, Path.Combine(dest, Path.GetRelativePath(src, file)), true);
            }
        }

        public static void DeleteDir(string dir)
        {
            Directory.Delete(dir, true);
        }
    }
}
