/*
 * File operations on the machine's own file system; creating a file creates its folder first.
 */
using System.IO;

namespace Hive.IO.DataProviders
{
    public class CommonFileSystemDataProvider : IFileSystemDataProvider
    {
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public Stream CreateFile(string path)
        {
            // CreateDirectory does nothing when the folder already exists, so creating a file in
            // an existing folder also works.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            // File.Create truncates an existing file at this path to empty.
            return File.Create(path);
        }

        public Stream OpenFile(string path)
        {
            return File.OpenRead(path);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void CopyFile(string src, string dst)
        {
            // An existing file at dst is overwritten.
            File.Copy(src, dst, true);
        }

        public void MoveFile(string src, string dst)
        {
            // With the overwrite flag set to true, an existing file at dst is replaced.
            File.Move(src, dst, true);
        }
    }
} // namespace Hive.IO.DataProviders
