/*
 * Holds one advertisement record as a Xamarin.Forms bindable object. Each of its five values is
 * registered as a static BindableProperty. Each is exposed through a CLR property whose getter and
 * setter go through GetValue and SetValue, so a bound view sees each change and can write values
 * back.
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Models
{
    /// <summary>
    /// Deriving from BindableObject is what supplies GetValue, SetValue and the property change
    /// notification that the wrappers below depend on.
    /// </summary>
    public class Advertisement : BindableObject
    {
        /// <summary>
        /// 광고 종류입니다.
        /// </summary>
        public enum AdvertisementTypes
        {
            Bar,
            MainSlide,
            ListItem,
            Popup,
        }

        /// <summary>
        /// Each property here is registered with BindingMode.TwoWay, so a binding that names no
        /// mode also pushes edits from the view back into this object, not only shows its values.
        /// </summary>
        public static readonly BindableProperty IdProperty = BindableProperty.Create(
            nameof(Id),
            typeof(int),
            typeof(Advertisement),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(
            nameof(Type),
            typeof(AdvertisementTypes),
            typeof(Advertisement),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(
            nameof(Image),
            typeof(string),
            typeof(Advertisement),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty LinkProperty = BindableProperty.Create(
            nameof(Link),
            typeof(string),
            typeof(Advertisement),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(
            nameof(CreateTime),
            typeof(DateTime),
            typeof(Advertisement),
            null,
            BindingMode.TwoWay);


        /// <summary>
        /// ID입니다.
        /// </summary>
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            // Setting through SetValue instead of a backing field raises PropertyChanged for Id,
            // which is how bound views refresh.
            set { SetValue(IdProperty, value); }
        }
        /// <summary>
        /// 광고 종류입니다.
        /// </summary>
        public AdvertisementTypes Type
        {
            // The stored object is unboxed to the enum, and TypeProperty declares
            // AdvertisementTypes as its type, so a value set through this property already has
            // that type.
            get { return (AdvertisementTypes)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }
        /// <summary>
        /// 이미지입니다.
        /// </summary>
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        /// <summary>
        /// 링크입니다.
        /// </summary>
        public string Link
        {
            get { return (string)GetValue(LinkProperty); }
            // Link is kept as plain text, and nothing here checks that it is a valid address or
            // that it is non-empty.
            set { SetValue(LinkProperty, value); }
        }
        /// <summary>
        /// 생성시간입니다.
        /// </summary>
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }
    }
}
