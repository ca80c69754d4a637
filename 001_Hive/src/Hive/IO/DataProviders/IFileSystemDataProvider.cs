/*
 * File operations over string paths: an existence check, create and open that return a Stream the
 * caller must dispose, delete, and copy or move from src to dst.
 */
using System.IO;

namespace Hive.IO.DataProviders
{
    public interface IFileSystemDataProvider: IDataProvider
    {
        bool FileExists(string path);

        Stream CreateFile(string path);

        Stream OpenFile(string path);

        void DeleteFile(string path);

        void CopyFile(string src, string dst);

        void MoveFile(string src, string dst);
    }
} // namespace Hive.IO.DataProviders
