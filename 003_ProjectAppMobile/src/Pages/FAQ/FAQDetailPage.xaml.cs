/*
 * Shows one FAQ entry in a popup. Init copies the entry's question and answer into the bindable
 * PageData and marks it initialised. OnLoaded repeats that from the stored Faq only if Init has
 * not yet run. Tapping close pops the popup off the navigation stack.
 */
using Project.App.Mobile.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.FAQ
{
    public partial class FAQDetailPage : Rg.Plugins.Popup.Pages.PopupPage, IReloadable
    {
        /// <summary>
        /// Must be set before OnLoaded if Init has not run, because Init reads faq.Question and
        /// faq.Answer without a null check.
        /// </summary>
        public Faq Faq { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        public FAQDetailPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Always returns true; setting IsInit here means a later OnLoaded call skips copying the
        /// data again.
        /// </summary>
        public bool Init(Faq faq)
        {
            this.Faq = faq;

            this.PageData.IsInit = true;
            this.PageData.Question = faq.Question;
            this.PageData.Answer = faq.Answer;

            return true;
        }

        public void OnLoaded()
        {
            if (PageData.IsInit == false)
            {
                this.Init(this.Faq);
            }
        }

        /// <summary>
        /// 취소버튼을 누르기되면 호출됨
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Close_Tapped(object sender, EventArgs e)
        {
            // Removes this popup from the Rg.Plugins.Popup navigation stack.
            this.Navigation.PopPopupAsync();
        }
    }

    /// <summary>
    /// 바인딩할 임시 객체
    /// </summary>
    public class FAQDetailPageData : BindableObject
    {
        /// <summary>
        /// Bindable values let the page's bindings update when Init assigns Question and Answer.
        /// </summary>
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create(nameof(IsInit), typeof(bool), typeof(FAQDetailPageData), null);
        public bool IsInit { get => (bool)GetValue(IsInitProperty); set => SetValue(IsInitProperty, value); }

        public static readonly BindableProperty QuestionProperty = BindableProperty.Create(nameof(Question), typeof(string), typeof(FAQDetailPageData), default(string));
        public string Question { get => (string)GetValue(QuestionProperty); set => SetValue(QuestionProperty, value); }

        public static readonly BindableProperty AnswerProperty = BindableProperty.Create(nameof(Answer), typeof(String), typeof(FAQDetailPageData), default(String));
        public string Answer { get => (string)GetValue(AnswerProperty); set => SetValue(AnswerProperty, value); }
    }
}
