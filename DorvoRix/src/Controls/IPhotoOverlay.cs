/*
 * Contract for a control that supplies an image overlay, typed only as object.
 */
namespace DorvoRix.Controls
{
    public interface IPhotoOverlay
    {
        object GetImageOverlay();
    }
}
