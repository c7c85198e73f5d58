/*
 * Holds one member's profile and notification settings as bindable properties, so Xamarin.Forms
 * bindings can read them and are told when they change. Each value is registered once as a static
 * BindableProperty and exposed through a CLR property whose getter casts GetValue and whose setter
 * calls SetValue, so the instance keeps no fields of its own. None of these registrations gives a
 * default: the strings and BirthDay start null, while Gender, the bools and CreateTime start at
 * their type's default.
 */
using System;
using Xamarin.Forms;

using Project.App.Mobile.Types;

namespace Project.App.Mobile.Models {
    public class Member
        : BindableObject {
        /// <summary>
        /// nameof keeps the registered name in step with the CLR property through renames, and that
        /// registered name is what PropertyChanged reports and what binding paths match.
        /// </summary>
        public static readonly BindableProperty ThumbnailProperty = BindableProperty.Create (nameof (Thumbnail),
            typeof (string), typeof (Member));

        public static readonly BindableProperty NicknameProperty = BindableProperty.Create (nameof (Nickname),
            typeof (string), typeof (Member));

        public static readonly BindableProperty EmailProperty = BindableProperty.Create (nameof (Email),
            typeof (string), typeof (Member));

        /// <summary>
        /// With no default given, Gender starts at the GenderTypes value backed by zero until
        /// something is assigned.
        /// </summary>
        public static readonly BindableProperty GenderProperty = BindableProperty.Create (nameof (Gender),
            typeof (GenderTypes), typeof (Member));

        public static readonly BindableProperty PhoneProperty = BindableProperty.Create (nameof (Phone),
            typeof (string), typeof (Member));

        public static readonly BindableProperty AreaProperty = BindableProperty.Create (nameof (Area),
            typeof (string), typeof (Member));

        /// <summary>
        /// Declared as DateTime? so an unset birthday stays null, unlike CreateTime below, which
        /// reads as DateTime.MinValue when never assigned.
        /// </summary>
        public static readonly BindableProperty BirthDayProperty = BindableProperty.Create (nameof (BirthDay),
            typeof (DateTime?), typeof (Member));

        public static readonly BindableProperty IsReceivePushProperty = BindableProperty.Create (nameof (IsReceivePush),
            typeof (bool), typeof (Member));

        public static readonly BindableProperty IsReceiveEmailProperty = BindableProperty.Create (nameof (IsReceiveEmail),
            typeof (bool), typeof (Member));

        public static readonly BindableProperty IsReceivedJoinPointProperty = BindableProperty.Create (nameof (IsReceivedJoinPoint),
            typeof (bool), typeof (Member));

        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create (nameof (CreateTime),
            typeof (DateTime), typeof (Member));

        /// <summary>
        /// Each wrapper only forwards to the property store: the getter's cast must match the type
        /// given to BindableProperty.Create, and SetValue raises change notification only when the
        /// new value differs from the stored one.
        /// </summary>
        public string Thumbnail {
            get => (string) GetValue (ThumbnailProperty);
            set => SetValue (ThumbnailProperty, value);
        }

        public string Nickname {
            get => (string) GetValue (NicknameProperty);
            set => SetValue (NicknameProperty, value);
        }

        public string Email {
            get => (string) GetValue (EmailProperty);
            set => SetValue (EmailProperty, value);
        }

        public GenderTypes Gender {
            get => (GenderTypes) GetValue (GenderProperty);
            set => SetValue (GenderProperty, value);
        }

        public string Phone {
            get => (string) GetValue (PhoneProperty);
            set => SetValue (PhoneProperty, value);
        }

        public string Area {
            get => (string) GetValue (AreaProperty);
            set => SetValue (AreaProperty, value);
        }

        public DateTime? BirthDay {
            get => (DateTime?) GetValue (BirthDayProperty);
            set => SetValue (BirthDayProperty, value);
        }

        public bool IsReceivePush {
            get => (bool) GetValue (IsReceivePushProperty);
            set => SetValue (IsReceivePushProperty, value);
        }

        public bool IsReceiveEmail {
            get => (bool) GetValue (IsReceiveEmailProperty);
            set => SetValue (IsReceiveEmailProperty, value);
        }

        public bool IsReceivedJoinPoint {
            get => (bool) GetValue (IsReceivedJoinPointProperty);
            set => SetValue (IsReceivedJoinPointProperty, value);
        }

        public DateTime CreateTime {
            get => (DateTime) GetValue (CreateTimeProperty);
            set => SetValue (CreateTimeProperty, value);
        }
    }
}
