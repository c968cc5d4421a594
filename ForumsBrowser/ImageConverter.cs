/*
 * Converts an image key string from a binding into a WPF ImageSource. It fetches a
 * System.Drawing.Bitmap from Gateway and copies it through a GDI bitmap handle. A null or empty
 * key, or no bitmap from Gateway, yields null, and converting back always yields null.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Data;
using ForumsBrowser.ObjectGateway;

namespace ForumsBrowser
{
    public class ImageConverter : IValueConverter
    {
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an ImageSource target is accepted, and any other target type throws when the
            // binding converts.
            if (targetType != typeof(System.Windows.Media.ImageSource))
                throw new InvalidOperationException("Return type must be BitmapSource");

            var src = value as string;
            if (!string.IsNullOrEmpty(src))
            {
                var bm = (System.Drawing.Bitmap)Gateway.ImageGet(src);
                
                if (bm != null)
                {
                    // GetHbitmap creates a GDI object that the garbage collector does not free.
                    // CreateBitmapSourceFromHBitmap copies its pixels, so DeleteObject can release
                    // the handle before the result is returned.
                    var hBitmap = bm.GetHbitmap();
                    var result =
                        System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                                                     System.Windows.Int32Rect.Empty,
                                                                                     System.Windows.Media.Imaging.
                                                                                         BitmapSizeOptions.
                                                                                         FromEmptyOptions());
                    DeleteObject(hBitmap);
                    return result;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
