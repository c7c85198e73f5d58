/*
 * Picks a template from an integer index: 0 gives the first template, 1 the second, and any other
 * index falls back to the first.
 */
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.Join
{
    public class JoinPageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ContentViewTemplate1 { get; set; }
        public DataTemplate ContentViewTemplate2 { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Any item that is not a boxed int throws here.
            int menuindex = (int)item;

            switch (menuindex)
            {
                case 0:
                    return ContentViewTemplate1;
                case 1:
                    return ContentViewTemplate2;
            }

            return ContentViewTemplate1;
        }
    }
}
