using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Extensions
{
    /// <summary>
    /// {ext:Image Filename=x.png}: the image embedded in this assembly as
    /// Project.App.Mobile.Images.x.png. A missing resource gives a blank image.
    /// </summary>
    [ContentProperty(nameof(Filename))]
    public class ImageExtension : IMarkupExtension<ImageSource>
    {
        public string Filename { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            return GetImageSource(Filename);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }

        public static ImageSource GetImageSource(string filename)
        {
            // [설명] 리소스가 없으면 스트림이 null이 되어 빈 이미지로 그려집니다.
            return ImageSource.FromResource($"Project.App.Mobile.Images.{filename}", typeof(ImageExtension).GetTypeInfo().Assembly);
        }
    }

    public static class ImageSourceStringExtension
    {
        public static ImageSource GetImageSource(this string filename)
        {
            return ImageExtension.GetImageSource(filename);
        }
    }
}
