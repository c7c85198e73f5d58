/*
 * Turns bound values into visibility flags, colors and color strings, choosing the rule by the
 * string converter parameter. Menu cases compare an integer index, nickname and password cases
 * compare an account type, and gender cases compare a gender. An unknown or null parameter passes
 * the value through unchanged, as ConvertBack always does.
 */
using Project.App.Mobile.Types;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Join
{
	public class JoinPageValueConverter : IValueConverter
	{
		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string param = (string)parameter;

			switch (param)
			{
				case "Menu1IsVisible":
					return ((int)value == 0);
				case "Menu2IsVisible":
					return ((int)value == 1);
				case "Menu1Color":
					// A value of 0 gives the first color and 1 gives the second, so exactly one of
					// the two menu items is highlighted.
					if ((int)value == 0)
					{
						return Color.FromHex("#01dad1");
					}

					return Color.FromHex("#d7d7d7");
				case "Menu2Color":
					if ((int)value == 1)
					{
						return Color.FromHex("#01dad1");
					}

					return Color.FromHex("#d7d7d7");
				case "IsVisibleNickname":
					if ((AccountTypes)value == AccountTypes.TicketWings)
						return false;
					return true;
				case "IsVisibleNicknameRev":

					if ((AccountTypes)value == AccountTypes.TicketWings)
						return true;
					return false;
				case "IsVisiblePassword":
					if ((AccountTypes)value == AccountTypes.TicketWings)
						return true;
					return false;
				// These cases return hex strings rather than Color objects.
				case "IsMale":
					if ((GenderTypes)value == GenderTypes.Male)
					{
						return "#01dad1";
					}

					return "#c4c9cd";
				case "IsFemale":
					if ((GenderTypes)value == GenderTypes.Female)
					{
						return "#01dad1";
					}
					return "#c4c9cd";
			}

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}

		#endregion Implementation of IValueConverter
	}
}
