/*
 * Holds app-wide state as bindable properties, so pages can bind to the padding, member points,
 * push-receipt flag and advertisement list. Each property defaults to OneWayToSource binding, so
 * bindings push their target values back into this object rather than reading from it.
 */
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Project.App.Mobile.Models;

namespace Project.App.Mobile {
	public class AppData : BindableObject {
		public static BindableProperty AppPaddingProperty = BindableProperty.Create(nameof(AppPadding), typeof(Thickness), typeof(AppData), defaultBindingMode: BindingMode.OneWayToSource);
		public Thickness AppPadding {
			get => (Thickness)GetValue(AppPaddingProperty);
			set => SetValue(AppPaddingProperty, value);
		}

		public static BindableProperty MemberPointProperty = BindableProperty.Create(nameof(MemberPoint), typeof(int), typeof(AppData), defaultBindingMode: BindingMode.OneWayToSource);
		public int MemberPoint {
			get => (int)GetValue(MemberPointProperty);
			set => SetValue(MemberPointProperty, value);
		}

		/// <summary>
		/// This property is registered under the name IsReceivePush, and its default of true
		/// matches the value the constructor sets.
		/// </summary>
		public static BindableProperty IsPushReceiveProperty = BindableProperty.Create(nameof(IsReceivePush), typeof(bool), typeof(AppData), defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);
		public bool IsReceivePush {
			get => (bool)GetValue(IsPushReceiveProperty);
			set => SetValue(IsPushReceiveProperty, value);
		}

		/// <summary>
		/// The default is null, so without the constructor's assignment Advertisements would be
		/// null rather than empty.
		/// </summary>
		public static readonly BindableProperty AdvertisementsProperty = BindableProperty.Create(propertyName: nameof(Advertisements),
																								 returnType: typeof(ObservableCollection<Advertisement>),
																								 declaringType: typeof(AppData),
																								 defaultValue: null,
																								 defaultBindingMode: BindingMode.OneWayToSource);
		public ObservableCollection<Advertisement> Advertisements {
			get => (ObservableCollection<Advertisement>)GetValue(AdvertisementsProperty);
			set => SetValue(AdvertisementsProperty, value);
		}

		public AppData () {
			MemberPoint = 0;
			IsReceivePush = true;
			// Each AppData starts with its own empty collection, not one shared through the
			// property default.
			Advertisements = new ObservableCollection<Advertisement>();
		}
	}
}
