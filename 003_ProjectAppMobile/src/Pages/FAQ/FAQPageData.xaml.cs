using Project.App.Mobile.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Project.App.Mobile.Pages.FAQ
{
    /// <summary>
    /// Binding context of FAQPage, created in XAML and holding the paging state.
    /// </summary>
    public class FAQPageData : ObservableObject
    {
        #region Variables

        private bool hasMoreItems = false;
		public bool HasMoreItems
		{
			get { return hasMoreItems; }
			set { SetPropertyValue(ref hasMoreItems, value); }
		}

		/// <summary>
		/// Items are only appended to this collection, so its count doubles as the next request
		/// offset.
		/// </summary>
		private ObservableCollection<Models.Faq> faqs = new ObservableCollection<Models.Faq>();
		public ObservableCollection<Models.Faq> Faqs
		{
			get { return faqs; }
			set { SetPropertyValue(ref faqs, value); }
		}
	

		/// <summary>
		/// Keeps OnLoaded from starting a second load.
		/// </summary>
		private bool isInit = false;
		public bool IsInit
		{
			get { return isInit; }
			set { SetPropertyValue(ref isInit, value); }
		}
		#endregion // Variables

		#region Constructors

		public FAQPageData()
        {
        }

        #endregion // Constructors

    }
}
