using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    //
    // A utility class to convert from System.Drawing.Image and System.Drawing.Icon 
    // to a stdole.Picture object via GetIPictureDispFromPicture.
    // 
    public sealed class ImageToPictureConverter : AxHost
    {
        // The private constructor prevents the class from being constructed.
        private ImageToPictureConverter() : base(null)
        {
        }

        // Converts a Image to a picture object
        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            // The cast holds because the returned object is the COM picture that Office ribbon and
            // command bar images expect.
            return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }

        // Converts an Icon to a picture object
        public static stdole.IPictureDisp IconToPictureDisp(Icon icon)
        {
            // The icon is first drawn onto a new Bitmap and passed to the Image overload, so both
            // paths share one conversion.
            return ImageToPictureDisp(icon.ToBitmap());
        }

        /// <summary>
        /// Reverse of ImageToPictureDisp, turning a COM picture back into a managed Image.
        /// </summary>
        public static Image PictureDispToImage(stdole.IPictureDisp picture)
        {
            return AxHost.GetPictureFromIPicture(picture);
        }
    }
}
