// Stand-in for Xamarin.Essentials.MediaPicker / MediaPickerOptions: the device's camera and gallery are
// its photo folder (DEVICE_PHOTO_DIR). Both give the newest picture there (jpg, jpeg or png, by
// last-write time), or null, which the app reads as "cancelled", when the folder holds none. A capture is
// a new shot, so, as the camera does, it is saved under a new name in the cache before it is handed over.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class MediaPickerOptions
    {
        public string Title { get; set; }
    }

    public static class MediaPicker
    {
        private static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".png" };

        public static bool IsCaptureSupported => true;

        public static Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null)
        {
            var picture = NewestPicture();
            return Task.FromResult(picture == null ? null : new FileResult(picture.FullName));
        }

        public static Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
        {
            var picture = NewestPicture();
            if (picture == null)
            {
                return Task.FromResult<FileResult>(null);
            }

            var cameraFolder = Directory.CreateDirectory(Path.Combine(FileSystem.CacheDirectory, "camera")).FullName;
            var shot = Path.Combine(cameraFolder, $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}_{Guid.NewGuid():N}{picture.Extension.ToLowerInvariant()}");
            picture.CopyTo(shot);
            return Task.FromResult(new FileResult(shot));
        }

        private static FileInfo NewestPicture()
        {
            var folder = new DirectoryInfo(DeviceSettings.PhotoDirectory);
            if (!folder.Exists)
            {
                return null;
            }

            return folder.EnumerateFiles()
                .Where(file => PictureExtensions.Contains(file.Extension.ToLowerInvariant()))
                .OrderByDescending(file => file.LastWriteTimeUtc)
                .FirstOrDefault();
        }
    }
}
