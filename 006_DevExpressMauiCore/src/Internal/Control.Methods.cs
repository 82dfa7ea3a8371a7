/*
 * Turns MAUI image sources into Android drawables and PNG bytes. ToPlatformImageAsync finds an
 * IMauiContext from the source's element tree and asks the image source service for the platform
 * image. SetPlatformImageAsync then passes the drawable to a caller action on the given
 * dispatcher. WriteToStreamAsync loads the platform image off the main thread, flattens it into a
 * bitmap through DrawableToBitmap and writes it as PNG; GetStreamAsync wraps that in a rewound
 * MemoryStream.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;

using MauiGraphics = Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {

    public static class ImageConverter		{
        /// <summary>
        /// ToPlatformImageAsync awaits with ConfigureAwait(false), so its continuation may run on
        /// any thread; dispatching the setter moves the use of the drawable back onto the
        /// dispatcher's thread.
        /// </summary>
        static async Task SetPlatformImageCoreAsync(IDispatcher dispatcher, ImageSource imageSource, Action<global::Android.Graphics.Drawables.Drawable> setImageAction) {
            var image = await ToPlatformImageAsync(imageSource);
            await dispatcher.DispatchAsync(() => setImageAction(image));
        }
        public static Task SetPlatformImageAsync(IDispatcher dispatcher, ImageSource imageSource, Action<global::Android.Graphics.Drawables.Drawable> setImageAction){
			return SetPlatformImageCoreAsync(dispatcher, imageSource, setImageAction);
		}
        public static async Task<global::Android.Graphics.Drawables.Drawable> ToPlatformImageAsync(this ImageSource imageSource) {
			if(imageSource == null)
				return null;
			// Without a context no image service can be resolved, so the result is null rather
			// than an exception.
			var mauiContext = ViewHelper.GetMauiContext(imageSource);
			if(mauiContext == null)
				return null;
			// Stream, URI and file sources are loaded on a thread-pool thread, where the blocking
			// Result waits, instead of on the caller's thread; other sources are awaited directly.
			// A null service result gives a null drawable through ?.Value.
			if(imageSource is StreamImageSource || imageSource is UriImageSource || imageSource is FileImageSource)
				return (global::Android.Graphics.Drawables.Drawable)((await Task.Run(() => ((IImageSource)imageSource).GetPlatformImageAsync(mauiContext).Result).ConfigureAwait(false))?.Value);
			else
				return (global::Android.Graphics.Drawables.Drawable)((await ((IImageSource)imageSource).GetPlatformImageAsync(mauiContext).ConfigureAwait(false))?.Value); 
		}
    }
	public static class ImageSourceExtensions {
        public static async Task WriteToStreamAsync(this IImageSource imageSource, IMauiContext mauiContext, System.IO.Stream stream) {
            if(MainThread.IsMainThread)
                throw new InvalidOperationException("This method cannot be called from the main thread.");
            IImageSourceServiceResult<object> platformImage = null;
            if(ON.iOS && imageSource is Microsoft.Maui.Controls.FontImageSource) {
                await MainThread.InvokeOnMainThreadAsync(async() => {
                    platformImage = await imageSource.GetPlatformImageAsync(mauiContext);
                });
            }else {
				platformImage = await imageSource.GetPlatformImageAsync(mauiContext);
			}
            PlatformImageToStream((global::Android.Graphics.Drawables.Drawable)platformImage.Value, stream);
        }
        public static async Task<System.IO.MemoryStream> GetStreamAsync(this IImageSource imageSource, IMauiContext mauiContext) {
            var stream = new System.IO.MemoryStream();
            await WriteToStreamAsync(imageSource, mauiContext, stream);
            // Rewinding after the write lets the caller read the PNG from its start.
            stream.Position = 0;
            return stream;
        }
        static void PlatformImageToStream(global::Android.Graphics.Drawables.Drawable image, System.IO.Stream stream) {
            DrawableToBitmap(image).Compress(global::Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
        }
        static global::Android.Graphics.Bitmap DrawableToBitmap(global::Android.Graphics.Drawables.Drawable drawable) {
            if(drawable is global::Android.Graphics.Drawables.BitmapDrawable bitmapDrawable){
                return bitmapDrawable.Bitmap;
			}
            // Set bounds take precedence, and an unsized drawable falls back to its intrinsic
            // size. Non-positive sizes become 1, so even a drawable with no intrinsic size
            // (Android reports -1) gets a 1x1 bitmap.
            int width = drawable.Bounds.IsEmpty ? drawable.IntrinsicWidth : drawable.Bounds.Width();
            int height = drawable.Bounds.IsEmpty ? drawable.IntrinsicHeight : drawable.Bounds.Height();
            var bitmap = global::Android.Graphics.Bitmap.CreateBitmap(width <= 0 ? 1 : width, height <= 0 ? 1 : height, global::Android.Graphics.Bitmap.Config.Argb8888);
            var canvas = new global::Android.Graphics.Canvas(bitmap);
            // This overwrites the drawable's own bounds with the bitmap size before drawing.
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);
            return bitmap;
        }
    }
}
