/*
 * Bindable view state for three inquiry pages (create, list and view), plus two server replies
 * that extend DefaultResult. Because they extend DefaultResult, ServerHandler's typed calls can
 * return those replies directly, with Status and Message filled on failure. Each page-data class
 * reads IsInit as false until a page sets it. Collections are get-only and created with their
 * object, so bindings keep one instance and contents change by clearing and adding.
 * QnaViewPageData keeps CreateDate as a string while DefaultVO carries a DateTime, so a date must
 * be turned into text before it is set here.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Project.Share;

namespace Project.App.Mobile.Pages.QNA
{
    //=================================================================
    #region ■ QnaCreatePageData ■
    // [설명]
    // QnaCreatePageData 정보 (PartnerQnaCreatePageData와 같은 입력값 + 문의 분류)
    public class QnaCreatePageData : BindableObject
    {
        /// <summary>
        /// False until set. Because the registration is per class, each page-data type has its own
        /// IsInit.
        /// </summary>
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create("IsInit", typeof(bool), typeof(QnaCreatePageData), defaultValue: false);
        public bool IsInit
        {
            set => SetValue(IsInitProperty, value);
            get => (bool)GetValue(IsInitProperty);
        }

        /// <summary>
        /// These properties are registered by string name, and SetValue raises PropertyChanged with
        /// that string. Renaming the C# property without changing the string leaves bindings to the
        /// new name without updates.
        /// </summary>
        public static readonly BindableProperty EmailProperty = BindableProperty.Create("Email", typeof(string), typeof(QnaCreatePageData), defaultValue: null);
        public string Email
        {
            set => SetValue(EmailProperty, value);
            get => (string)GetValue(EmailProperty);
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(QnaCreatePageData), defaultValue: null);
        public string Title
        {
            set => SetValue(TitleProperty, value);
            get => (string)GetValue(TitleProperty);
        }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(string), typeof(QnaCreatePageData), defaultValue: null);
        public string Content
        {
            set => SetValue(ContentProperty, value);
            get => (string)GetValue(ContentProperty);
        }

        /// <summary>
        /// Get-only: bindings always see this one collection, and reloading means clearing it and
        /// adding again.
        /// </summary>
        public ObservableCollection<string> Categories { get; } = new ObservableCollection<string>();
    }
    #endregion

    //=================================================================
    #region ■ QnaListPageData ■
    // [설명]
    // QnaListPageData 정보 (문의 내역 목록)
    public class QnaListPageData : BindableObject
    {
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create("IsInit", typeof(bool), typeof(QnaListPageData), defaultValue: false);
        public bool IsInit
        {
            set => SetValue(IsInitProperty, value);
            get => (bool)GetValue(IsInitProperty);
        }

        /// <summary>
        /// The items are plain DefaultVO objects with no change notification. The view follows
        /// items being added or removed, but not edits to an item's fields.
        /// </summary>
        public ObservableCollection<DefaultVO> Lists { get; } = new ObservableCollection<DefaultVO>();
    }
    #endregion

    //=================================================================
    #region ■ QnaViewPageData ■
    // [설명]
    // QnaViewPageData 정보 (문의 내용 보기)
    public class QnaViewPageData : BindableObject
    {
        public static readonly BindableProperty IsInitProperty = BindableProperty.Create("IsInit", typeof(bool), typeof(QnaViewPageData), defaultValue: false);
        public bool IsInit
        {
            set => SetValue(IsInitProperty, value);
            get => (bool)GetValue(IsInitProperty);
        }

        /// <summary>
        /// Reads 0 until set.
        /// </summary>
        public static readonly BindableProperty IDXProperty = BindableProperty.Create("IDX", typeof(int), typeof(QnaViewPageData), defaultValue: 0);
        public int IDX
        {
            set => SetValue(IDXProperty, value);
            get => (int)GetValue(IDXProperty);
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(QnaViewPageData), defaultValue: null);
        public string Title
        {
            set => SetValue(TitleProperty, value);
            get => (string)GetValue(TitleProperty);
        }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(string), typeof(QnaViewPageData), defaultValue: null);
        public string Content
        {
            set => SetValue(ContentProperty, value);
            get => (string)GetValue(ContentProperty);
        }

        /// <summary>
        /// Text, to match DefaultVO.Status, which is also a string.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create("Status", typeof(string), typeof(QnaViewPageData), defaultValue: null);
        public string Status
        {
            set => SetValue(StatusProperty, value);
            get => (string)GetValue(StatusProperty);
        }

        /// <summary>
        /// A string, unlike DefaultVO.CreateDate, which is a DateTime.
        /// </summary>
        public static readonly BindableProperty CreateDateProperty = BindableProperty.Create("CreateDate", typeof(string), typeof(QnaViewPageData), defaultValue: null);
        public string CreateDate
        {
            set => SetValue(CreateDateProperty, value);
            get => (string)GetValue(CreateDateProperty);
        }
    }
    #endregion

    /// <summary>
    /// On any failure ServerHandler returns a new instance with only Status and Message set, so
    /// Categories is null then and must be checked.
    /// </summary>
    public class ResultGetQnaCategories : DefaultResult
    {
        public string[] Categories { get; set; }
    }

    public class ResultGetQnaList : DefaultResult
    {
        /// <summary>
        /// Json.NET matches this name to the reply's key without regard to case. Like Categories
        /// above, it is null on a failed call.
        /// </summary>
        public DefaultVO[] Qnalists { get; set; }
    }
}
