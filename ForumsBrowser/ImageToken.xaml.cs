/*
 * Shows an image loaded from a URL. Setting ImageUrl starts a background fetch through
 * Gateway.ImageGet, and when it finishes, the GDI+ bitmap is turned into a WPF BitmapSource on the
 * image control's dispatcher thread. The delegate that ran the fetch is passed along as the async
 * state, so the completion callback can call EndInvoke on it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using ForumsBrowser.Common;
using ForumsBrowser.ObjectGateway;

namespace ForumsBrowser
{
    /// <summary>
    /// Interaction logic for ImageToken.xaml
    /// </summary>
    public partial class ImageToken : UserControl
    {
        /// <summary>
        /// Frees the GDI handle that GetHbitmap creates; without this call, each image load would
        /// leak a handle.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The default is an empty string, and every change of value runs OnPropertyChanged,
        /// including a change back to empty.
        /// </summary>
        public static readonly DependencyProperty ImageUrlProperty = DependencyProperty.Register("ImageUrl", typeof(string), typeof(ImageToken), new PropertyMetadata(String.Empty, OnPropertyChanged));

        public ImageToken()
        {
            this.InitializeComponent();
        }

        public string ImageUrl
        {
            get
            {
                return (string)GetValue(ImageUrlProperty);
            }
            set
            {
                this.SetValue(ImageUrlProperty, value);
            }
        }

        public static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ImageToken token = (ImageToken)sender;
            Func<string, System.Drawing.Bitmap> func = new Func<string, System.Drawing.Bitmap>(token.Convert);
            // BeginInvoke runs Convert on a thread-pool thread. The delegate itself is passed as
            // the state, so OnFileReceived can recover it.
            func.BeginInvoke((string)e.NewValue, token.OnFileReceived, func);
        }

        public void OnFileReceived(IAsyncResult result)
        {
            Func<string, System.Drawing.Bitmap> func = (Func<string, System.Drawing.Bitmap>)result.AsyncState;
            // Any exception from Convert comes back at EndInvoke and is dropped, as is one from
            // the dispatcher call, so the image keeps what it showed before.
            try
            {
                var bmp = func.EndInvoke(result);
                // The image element may only be touched on its own thread, so the bitmap is passed
                // through Dispatcher.Invoke.
                this.image.Dispatcher.Invoke(
                (Action<System.Drawing.Bitmap>)
                (
                i =>
                {
                    // A null bitmap, as an empty URL gives, leaves the current Source unchanged.
                    if (i != null)
                    {
                        var hBitmap = i.GetHbitmap();
                        var src = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        // The handle is deleted right after the BitmapSource has been built from
                        // it.
                        DeleteObject(hBitmap);
                        this.image.Source = src;
                    }
                }), bmp);
            }
            catch (Exception)
            {
            }
        }

        public System.Drawing.Bitmap Convert(string url)
        {
            // A null or empty URL returns null without calling the gateway.
            if (!string.IsNullOrEmpty(url))
            {
                return (System.Drawing.Bitmap)Gateway.ImageGet(url);
            }

            return null;
        }
    }
}
