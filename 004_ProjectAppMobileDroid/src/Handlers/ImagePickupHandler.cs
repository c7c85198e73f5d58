/*
 * Gets a photo from the device camera or gallery and returns it as JPEG bytes, scaled so its
 * longer side is at most 800 pixels and turned upright from its EXIF orientation. Each request
 * starts an Android activity or permission dialog. It then awaits a static TaskCompletionSource
 * that the host activity completes by forwarding its OnActivityResult and
 * OnRequestPermissionsResult callbacks here. The request codes tell those callbacks which source
 * to complete. Because each source is replaced on every new request, only one pending request of
 * each kind is tracked at a time.
 */
using Android.Content;

using System.Threading.Tasks;
using System;
using Environment = Android.OS.Environment;
using Java.IO;
using Android;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Permission = Android.Content.PM.Permission;
using Android.Support.V4.Content;
using Uri = Android.Net.Uri;
using Application = Android.App.Application;
using Build = Android.OS.Build;
using SkiaSharp;
using System.IO;
using Android.Media;

namespace Project.App.Mobile.Droid.Handlers
{
    public class ImagePickupHandler
    {
        /// <summary>
        /// Request codes passed to StartActivityForResult and RequestPermissions; the callbacks
        /// compare against them to decide which pending task to finish, so the three must stay
        /// distinct.
        /// </summary>
        public const int GetGallaryPictureRequestCode = 5001;
        public const int GetCameraPictureRequestCode = 5002;
        public const int CameraPermissionRequestCode = 5003;

        /// <summary>
        /// Created anew by the Get methods when a request starts and completed by the callbacks;
        /// the next request replaces each one rather than resetting it.
        /// </summary>
        public static TaskCompletionSource<bool> PickCameraImageTaskCompletionSource { get; set; }
        public static TaskCompletionSource<Stream> PickGallaryImageTaskCompletionSource { get; set; }
        public static TaskCompletionSource<bool> CameraPermissionTaskCompletionSource { get; set; }

        /// <summary>
        /// Must be forwarded from the activity; both requested permissions must be granted.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == CameraPermissionRequestCode)
            {
                // An empty result array, as when the permission dialog is interrupted, counts as a
                // refusal, so the camera path then returns null.
                if (grantResults.Length > 0 && Array.TrueForAll(grantResults, result => result == Permission.Granted))
                    CameraPermissionTaskCompletionSource.SetResult(true);
                else
                    CameraPermissionTaskCompletionSource.SetResult(false);
            }
        }

        public static void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent intent)
        {
            // Request codes other than the two handled here are ignored, so the activity can
            // forward every result to this method.
            if(requestCode == GetGallaryPictureRequestCode)
            {
                // A cancelled pick or missing intent completes the task with null.
                if(resultCode == global::Android.App.Result.Ok && intent != null)
                {
                    var uri = intent.Data;
                    // The open content stream is handed to the awaiting GetGallaySource, which
                    // copies it and then disposes it.
                    var stream = global::Android.App.Application.Context.ContentResolver.OpenInputStream(uri);
                    PickGallaryImageTaskCompletionSource.SetResult(stream);
                }
                else
                {
                    PickGallaryImageTaskCompletionSource.SetResult(null);
                }
            }

            if (requestCode == GetCameraPictureRequestCode)
            {
                // Only a success flag is passed on; the photo itself is read from the file whose
                // URI went into the capture intent.
                if (resultCode == global::Android.App.Result.Ok)
                    PickCameraImageTaskCompletionSource.SetResult(true);
                else
                    PickCameraImageTaskCompletionSource.SetResult(false);
            }
        }

        public static async Task<byte[]> GetCameraSource()
        {
            // Runtime permission requests exist only from API level 23 (M); on older versions this
            // check is skipped entirely.
            if (Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.M)
            {
                var cameraPermission = ContextCompat.CheckSelfPermission(MainActivity.Instance, Manifest.Permission.Camera);
                var writePermission = ContextCompat.CheckSelfPermission(MainActivity.Instance, Manifest.Permission.WriteExternalStorage);

                // If either permission is missing, both are requested together and the method
                // waits for OnRequestPermissionsResult; a refusal ends it with null before any
                // file is created.
                if (cameraPermission == Permission.Denied || writePermission == Permission.Denied)
                {
                    ActivityCompat.RequestPermissions(MainActivity.Instance, new string[] { Manifest.Permission.Camera, Manifest.Permission.WriteExternalStorage }, CameraPermissionRequestCode);
                    CameraPermissionTaskCompletionSource = new TaskCompletionSource<bool>();
                    var grantResult = await CameraPermissionTaskCompletionSource.Task;
                    if (grantResult == false)
                        return null;
                }
            }

            // A uniquely named .jpg temp file in the shared Pictures directory receives the camera
            // output; the lowercased GUID with hyphens removed gives a 32-character prefix.
            var pictureFile = Java.IO.File.CreateTempFile(Guid.NewGuid().ToString().ToLower().Replace("-", ""), ".jpg", Environment.GetExternalStoragePublicDirectory(Environment.DirectoryPictures));
            var picturePath = pictureFile.AbsolutePath;

            Uri photoURI = null;
            try
            {
                // The FileProvider authority is the package name plus ".fileprovider"; if no
                // matching provider is configured, GetUriForFile throws and a plain file URI is
                // used instead.
                photoURI = FileProvider.GetUriForFile(MainActivity.Instance, Application.Context.PackageName + ".fileprovider", pictureFile);
            }
            catch
            {
                photoURI = Uri.FromFile(pictureFile);
            }

            Intent takePictureIntent = new Intent();
            takePictureIntent.SetAction(MediaStore.ActionImageCapture);
            takePictureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);
            // Without a camera app that can handle the intent, the method returns null and the
            // temp file is deleted.
            if (takePictureIntent.ResolveActivity(MainActivity.Instance.PackageManager) != null)
            {
                MainActivity.Instance.StartActivityForResult(takePictureIntent, GetCameraPictureRequestCode);
                PickCameraImageTaskCompletionSource = new TaskCompletionSource<bool>();
                // OnActivityResult completes this with true only for a Result.Ok capture.
                var pictureTaken = await PickCameraImageTaskCompletionSource.Task;
                if (pictureTaken)
                {
                    var exif = new ExifInterface(picturePath);
                    // The EXIF orientation defaults to 1 (normal) when the tag is absent; 3, 6 and
                    // 8 mean the stored pixels must be turned 180, 90 and 270 degrees clockwise to
                    // display upright.
                    var orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, 1);

                    using (var inputStream = new System.IO.FileStream(picturePath, System.IO.FileMode.Open))
                    using (var outputStream = new System.IO.MemoryStream())
                    using (var inputBitmap = SKBitmap.Decode(inputStream))
                    {
                        // A photo the decoder cannot read gives none, and its temp file goes.
                        if (inputBitmap == null)
                        {
                            pictureFile.Delete();
                            return null;
                        }
                        // Scale factor that caps the longer side at 800 pixels; smaller images
                        // keep a factor of 1 and are never enlarged. For example, a 4000 by 3000
                        // photo gives 800 / 4000 = 0.2.
                        float resizePercent = 1.0f;
                        int maxLength = Math.Max(inputBitmap.Width, inputBitmap.Height);
                        if (maxLength > 800)
                            resizePercent = (float)800 / maxLength;
                        // For orientations 6 and 8 the output swaps width and height because the
                        // image is turned a quarter turn: the 4000 by 3000 example with
                        // orientation 6 yields a bitmap 600 wide and 800 high.
                        var width = (orientation != 6 && orientation != 8) ? (int)(inputBitmap.Width * resizePercent) : (int)(inputBitmap.Height * resizePercent);
                        var height = (orientation != 6 && orientation != 8) ? (int)(inputBitmap.Height * resizePercent) : (int)(inputBitmap.Width * resizePercent);
                        using (var outputBitmap = new SKBitmap(width, height))
                        using (var canvas = new SKCanvas(outputBitmap))
                        {
                            // Clears the new bitmap to transparent so that any pixels the drawing
                            // does not cover start empty.
                            canvas.Clear();

                            switch (orientation)
                            {
                                case 6:
                                    // Moving the origin to the right edge, then rotating 90
                                    // degrees clockwise, maps the destination rectangle (sized
                                    // with output height and width swapped) onto the whole output.
                                    canvas.Translate(outputBitmap.Width, 0);
                                    canvas.RotateDegrees(90);
                                    canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Height, outputBitmap.Width), null);
                                    break;
                                case 3:
                                    // Translating to the bottom-right corner before the 180-degree
                                    // turn keeps the rotated drawing inside the canvas.
                                    canvas.Translate(outputBitmap.Width, outputBitmap.Height);
                                    canvas.RotateDegrees(180);
                                    canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Width, outputBitmap.Height), null);
                                    break;
                                case 8:
                                    // An origin at the bottom-left plus a 270-degree turn covers
                                    // the output for orientation 8, again with the destination
                                    // size swapped.
                                    canvas.Translate(0, outputBitmap.Height);
                                    canvas.RotateDegrees(270);
                                    canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Height, outputBitmap.Width), null);
                                    break;
                                default:
                                    // Every other orientation value, including the mirrored ones,
                                    // is only scaled and not rotated.
                                    canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Width, outputBitmap.Height), null);
                                    break;
                            }

                            // Encodes at JPEG quality 100 into the memory stream, whose bytes
                            // become the result.
                            SKPixmap.Encode(new SKManagedWStream(outputStream), outputBitmap, SKEncodedImageFormat.Jpeg, 100);
                            try
                            {
                                // A failure to delete the temp file is swallowed so that it cannot
                                // lose the photo that has already been encoded.
                                pictureFile.Delete();
                            }
                            catch (Exception)
                            { }
                            return outputStream.ToArray();
                        }
                    }
                }
            }

            // Also reached when the capture was cancelled or failed, so the unused temp file is
            // removed.
            pictureFile.Delete();
            return null;
        }

        /// <summary>
        /// Opens a chooser for any image type and waits for OnActivityResult to hand back the
        /// picked content stream; a cancelled pick yields null.
        /// </summary>
        public static async Task<byte[]> GetGallaySource()
        {
            var intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            MainActivity.Instance.StartActivityForResult(Intent.CreateChooser(intent, "이미지 선택"), GetGallaryPictureRequestCode);

            PickGallaryImageTaskCompletionSource = new TaskCompletionSource<Stream>();
            var stream = await PickGallaryImageTaskCompletionSource.Task;
            if (stream != null)
            {
				using (var bitmapStream = new MemoryStream())
				{
					// The content stream is copied into memory because it is read twice, once for
					// EXIF and once for decoding, and that needs seeking back to the start.
					await stream.CopyToAsync(bitmapStream);
					bitmapStream.Seek(0, SeekOrigin.Begin);
					stream.Dispose();

					var exif = new ExifInterface(bitmapStream);
					var orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, 1);

					// Rewinds after ExifInterface has read the data, so the decoder starts at the
					// first byte.
					bitmapStream.Seek(0, SeekOrigin.Begin);
					using (var outputStream = new MemoryStream())
					using (var inputBitmap = SKBitmap.Decode(bitmapStream))
					{
						// An undecodable file returns null; unlike the camera path, there is no
						// temp file to remove.
						if (inputBitmap == null)
							return null;
						// Scaling and rotation repeat the camera path step for step, so both
						// sources follow the same 800-pixel cap and orientation rules.
						float resizePercent = 1.0f;
						int maxLength = Math.Max(inputBitmap.Width, inputBitmap.Height);
						if (maxLength > 800)
							resizePercent = (float)800 / maxLength;
						var width = (orientation != 6 && orientation != 8) ? (int)(inputBitmap.Width * resizePercent) : (int)(inputBitmap.Height * resizePercent);
						var height = (orientation != 6 && orientation != 8) ? (int)(inputBitmap.Height * resizePercent) : (int)(inputBitmap.Width * resizePercent);
						using (var outputBitmap = new SKBitmap(width, height))
						using (var canvas = new SKCanvas(outputBitmap))
						{
							canvas.Clear();

							switch (orientation)
							{
								case 6:
									canvas.Translate(outputBitmap.Width, 0);
									canvas.RotateDegrees(90);
									canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Height, outputBitmap.Width), null);
									break;
								case 3:
									canvas.Translate(outputBitmap.Width, outputBitmap.Height);
									canvas.RotateDegrees(180);
									canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Width, outputBitmap.Height), null);
									break;
								case 8:
									canvas.Translate(0, outputBitmap.Height);
									canvas.RotateDegrees(270);
									canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Height, outputBitmap.Width), null);
									break;
								default:
									canvas.DrawBitmap(inputBitmap, SKRect.Create(inputBitmap.Width, inputBitmap.Height), SKRect.Create(outputBitmap.Width, outputBitmap.Height), null);
									break;
							}

							SKPixmap.Encode(new SKManagedWStream(outputStream), outputBitmap, SKEncodedImageFormat.Jpeg, 100);
							return outputStream.ToArray();
						}
					}
				}
            }

            return null;
        }
    }
}
