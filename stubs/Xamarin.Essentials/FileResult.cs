// Stand-in for Xamarin.Essentials.FileBase / FileResult: a picture file on this device, as MediaPicker
// hands it to the app (path, name, content type, and a stream to read it).
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
            ContentType = Path.GetExtension(fullPath).ToLowerInvariant() == ".png" ? "image/png" : "image/jpeg";
        }

        public string FullPath { get; }

        public string FileName { get; }

        public string ContentType { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath)
            : base(fullPath)
        {
        }
    }
}
