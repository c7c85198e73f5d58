/*
 * Keeps roulette settings as bindable properties, so Xamarin.Forms bindings see their changes, and
 * scales a bound height for the roulette layout. Each property reads and writes its value through
 * its static BindableProperty and starts at false or 0.
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Roulette
{
    public class RoulettePageData : BindableObject
    {
        public bool UseRoulette
        {
            get => (bool)GetValue(UseRouletteProperty);
            set => SetValue(UseRouletteProperty, value);
        }
        /// <summary>
        /// 룰렛 한판의 비용
        /// </summary>
        public int RoulettePoint
        {
            get => (int)GetValue(RoulettePointProperty);
            set => SetValue(RoulettePointProperty, value);
        }
        public bool HasDailyRoulette
        {
            get => (bool)GetValue(HasDailyRouletteProperty);
            set => SetValue(HasDailyRouletteProperty, value);
        }
        public bool HasTicketViewRoulette
        {
            get => (bool)GetValue(HasTicketViewRouletteProperty);
            set => SetValue(HasTicketViewRouletteProperty, value);
        }
        /// <summary>
        /// Each registration ties its property name to its type; `default` gives false for bools
        /// and 0 for the int.
        /// </summary>
        public static readonly BindableProperty UseRouletteProperty = BindableProperty.Create(nameof(UseRoulette), typeof(bool), typeof(RoulettePageData), default);
        public static readonly BindableProperty RoulettePointProperty = BindableProperty.Create(nameof(RoulettePoint), typeof(int), typeof(RoulettePageData), default);
        public static readonly BindableProperty HasDailyRouletteProperty = BindableProperty.Create(nameof(HasDailyRoulette), typeof(bool), typeof(RoulettePageData), default);
        public static readonly BindableProperty HasTicketViewRouletteProperty = BindableProperty.Create(nameof(HasTicketViewRoulette), typeof(bool), typeof(RoulettePageData), default);
    }

    public class RouletteValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is cast to string, so a non-string parameter throws, while null falls
            // through to the unchanged value.
            switch ((string)parameter)
            {
                case "RouletteHeight":
                    // The value must be a boxed double; -1 is returned unscaled, as an int.
                    if ((double)value == -1)
                    {
                        return -1;
                    }
                    // For example, 200 becomes 200 × 1.3542 = 270.84.
                    return (double)value * 1.3542;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use works, because any write back from the target throws.
            throw new NotImplementedException();
        }
    }
}
