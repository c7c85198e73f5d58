/*
 * Three bindable models for a trade post, its comments and its images. Every property is backed by
 * a BindableProperty registered on its own class, so setting it raises a change notification that
 * bound views follow. Value-type properties registered without a default read their type's default
 * until set: 0, false, DateTime.MinValue or the enum's zero value. Trade's constructor gives each
 * instance its own empty collections and marks it a Content row. TradeComment has no constructor,
 * so its reply collection stays null until someone assigns it.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Project.App.Mobile.Types;
using Project.App.Mobile.Pages.TradeList;

namespace Project.App.Mobile.Models
{
    /// <summary>
    /// A bindable model for one trade post; as a Content row it sits in the trade list beside
    /// advertisements.
    /// </summary>
    public class Trade : BindableObject, ITradeListItem
    {
        /// <summary>
        /// Each wrapper only calls GetValue or SetValue on its field. A direct SetValue(IdProperty,
        /// ...), a binding and the property therefore all see one stored value.
        /// </summary>
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(Trade));
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// The default is the TradeTypes value that is numerically zero, until a caller sets one.
        /// </summary>
        public static readonly BindableProperty TradeTypeProperty = BindableProperty.Create(nameof(TradeType), typeof(TradeTypes), typeof(Trade));
        public TradeTypes TradeType
        {
            get { return (TradeTypes)GetValue(TradeTypeProperty); }
            set { SetValue(TradeTypeProperty, value); }
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Trade));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// This is the post's body text as a string. It has nothing to do with the Content value of
        /// TradeListItemType.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(string), typeof(Trade));
        public string Content
        {
            get { return (string)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public static readonly BindableProperty ThumbnailUrlProperty = BindableProperty.Create(nameof(ThumbnailUrl), typeof(string), typeof(Trade));
        public string ThumbnailUrl
        {
            get { return (string)GetValue(ThumbnailUrlProperty); }
            set { SetValue(ThumbnailUrlProperty, value); }
        }

        public static readonly BindableProperty IsMyTradeProperty = BindableProperty.Create(nameof(IsMyTrade), typeof(bool), typeof(Trade));
        public bool IsMyTrade
        {
            get { return (bool)GetValue(IsMyTradeProperty); }
            set { SetValue(IsMyTradeProperty, value); }
        }

        /// <summary>
        /// DateTime.MinValue until set. The stored Kind is whatever the assigned value carries.
        /// </summary>
        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(CreateTime), typeof(DateTime), typeof(Trade));
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }

        /// <summary>
        /// Null until set. Bindings into Member's members show nothing until a Member is assigned.
        /// </summary>
        public static readonly BindableProperty MemberProperty = BindableProperty.Create(nameof(Member), typeof(Member), typeof(Trade));
        public Member Member
        {
            get { return (Member)GetValue(MemberProperty); }
            set { SetValue(MemberProperty, value); }
        }

        /// <summary>
        /// Replacing the collection raises a property change on Trade. Adding to it raises the
        /// collection's own change event instead.
        /// </summary>
        public static readonly BindableProperty TradeImagesProperty = BindableProperty.Create(nameof(TradeImages), typeof(ObservableCollection<TradeImage>), typeof(Trade));
        public ObservableCollection<TradeImage> TradeImages
        {
            get { return (ObservableCollection<TradeImage>)GetValue(TradeImagesProperty); }
            set { SetValue(TradeImagesProperty, value); }
        }

        public static readonly BindableProperty TradeCommentsProperty = BindableProperty.Create(nameof(TradeComments), typeof(ObservableCollection<TradeComment>), typeof(Trade));
        public ObservableCollection<TradeComment> TradeComments
        {
            get { return (ObservableCollection<TradeComment>)GetValue(TradeCommentsProperty); }
            set { SetValue(TradeCommentsProperty, value); }
        }

        /// <summary>
        /// The constructor sets this to Content. Anything else that implements ITradeListItem can
        /// carry a different row kind.
        /// </summary>
        public static readonly BindableProperty TradeListItemTypeProperty = BindableProperty.Create(nameof(TradeListItemType), typeof(TradeListItemType), typeof(Trade));
        public TradeListItemType TradeListItemType
        {
            get { return (TradeListItemType)GetValue(TradeListItemTypeProperty); }
            set { SetValue(TradeListItemTypeProperty, value); }
        }

        /// <summary>
        /// Each trade starts as a Content row with its own empty image and comment collections,
        /// like Ticket does for its images.
        /// </summary>
        public Trade()
        {
            // The row kind is set here rather than left to the property's default, which would be
            // the enum's zero value.
            this.TradeListItemType = TradeListItemType.Content;
            // The collections are created per instance here, not as a BindableProperty default. A
            // default object would be one instance shared by every Trade.
            this.TradeImages = new ObservableCollection<TradeImage>();
            this.TradeComments = new ObservableCollection<TradeComment>();
        }
    }

    /// <summary>
    /// A bindable model for one comment on a trade; a reply names its parent in
    /// ParentTrandCommentId and top-level comments hold their replies in ChildTradeComments.
    /// </summary>
    public class TradeComment : BindableObject
    {
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(TradeComment));
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// Nullable: a top-level comment holds null, and an unset value also reads null, not 0.
        /// </summary>
        public static readonly BindableProperty ParentTrandCommentIdProperty = BindableProperty.Create(nameof(ParentTrandCommentId), typeof(int?), typeof(TradeComment));
        public int? ParentTrandCommentId
        {
            get { return (int?)GetValue(ParentTrandCommentIdProperty); }
            set { SetValue(ParentTrandCommentIdProperty, value); }
        }

        public static readonly BindableProperty MemberProperty = BindableProperty.Create(nameof(Member), typeof(Member), typeof(TradeComment));
        public Member Member
        {
            get { return (Member)GetValue(MemberProperty); }
            set { SetValue(MemberProperty, value); }
        }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(string), typeof(TradeComment));
        public string Content
        {
            get { return (string)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(CreateTime), typeof(DateTime), typeof(TradeComment));
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }

        /// <summary>
        /// False until set. Only the value assigned here decides whether the comment counts as the
        /// viewer's own.
        /// </summary>
        public static readonly BindableProperty IsMyCommentProperty = BindableProperty.Create(nameof(IsMyComment), typeof(bool), typeof(TradeComment));
        public bool IsMyComment
        {
            get { return (bool)GetValue(IsMyCommentProperty); }
            set { SetValue(IsMyCommentProperty, value); }
        }

        /// <summary>
        /// Null until assigned. Code that adds replies has to create the collection first.
        /// </summary>
        public static readonly BindableProperty ChildTradeCommentsProperty = BindableProperty.Create(nameof(ChildTradeComments), typeof(ObservableCollection<TradeComment>), typeof(TradeComment));
        public ObservableCollection<TradeComment> ChildTradeComments
        {
            get { return (ObservableCollection<TradeComment>)GetValue(ChildTradeCommentsProperty); }
            set { SetValue(ChildTradeCommentsProperty, value); }
        }
    }

    /// <summary>
    /// A bindable model for one image attached to a trade.
    /// </summary>
    public class TradeImage : BindableObject
    {
        /// <summary>
        /// A plain URL string, null until set, not an ImageSource.
        /// </summary>
        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(TradeImage));
        public string ImageUrl
        {
            get { return (string)GetValue(ImageUrlProperty); }
            set { SetValue(ImageUrlProperty, value); }
        }
    }
}
