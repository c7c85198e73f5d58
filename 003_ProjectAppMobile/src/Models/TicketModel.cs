/*
 * Defines the bindable models for a ticket, its comments and its images, so Xamarin.Forms bindings
 * get change notifications whenever any value is set. Every value lives in a BindableProperty slot
 * rather than a backing field. Ticket alone derives values. Setting ShowTime fills two display
 * strings. Setting VideoUrl decides whether a video is shown and extracts the id to play. The
 * constructor gives each Ticket an empty image collection before any binding reads it.
 * TicketComment and TicketImage only hold values and derive nothing.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Project.App.Mobile.Models
{
    /// <summary>
    /// Holds one ticket's data for binding. ShowTimeDateText, ShowTimeTimeText, VideoVisible and
    /// VideoId are derived in OnPropertyChanged from ShowTime and VideoUrl, so anything they set
    /// directly is overwritten the next time the source property changes.
    /// </summary>
    public class Ticket : BindableObject
    {
        /// <summary>
        /// Created without a default value, so the value-type properties here read as their type's
        /// default (0, false, DateTime.MinValue) until set, and string properties read null.
        /// </summary>
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(Ticket));
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        public static readonly BindableProperty ApplyPointProperty = BindableProperty.Create(nameof(ApplyPoint), typeof(int), typeof(Ticket));
        public int ApplyPoint
        {
            get { return (int)GetValue(ApplyPointProperty); }
            set { SetValue(ApplyPointProperty, value); }
        }

        public static readonly BindableProperty ThumbnailProperty = BindableProperty.Create(nameof(Thumbnail), typeof(string), typeof(Ticket));
        public string Thumbnail
        {
            get { return (string)GetValue(ThumbnailProperty); }
            set { SetValue(ThumbnailProperty, value); }
        }

        public static readonly BindableProperty TicketTypeTextProperty = BindableProperty.Create(nameof(TicketTypeText), typeof(string), typeof(Ticket));
        public string TicketTypeText
        {
            get { return (string)GetValue(TicketTypeTextProperty); }
            set { SetValue(TicketTypeTextProperty, value); }
        }

        public static readonly BindableProperty SubjectProperty = BindableProperty.Create(nameof(Subject), typeof(string), typeof(Ticket));
        public string Subject
        {
            get { return (string)GetValue(SubjectProperty); }
            set { SetValue(SubjectProperty, value); }
        }

        public static readonly BindableProperty PlaceProperty = BindableProperty.Create(nameof(Place), typeof(string), typeof(Ticket));
        public string Place
        {
            get { return (string)GetValue(PlaceProperty); }
            set { SetValue(PlaceProperty, value); }
        }

        public static readonly BindableProperty DiscriptionProperty = BindableProperty.Create(nameof(Discription), typeof(string), typeof(Ticket));
        public string Discription
        {
            get { return (string)GetValue(DiscriptionProperty); }
            set { SetValue(DiscriptionProperty, value); }
        }

        public static readonly BindableProperty DetailInformationProperty = BindableProperty.Create(nameof(DetailInformation), typeof(string), typeof(Ticket));
        public string DetailInformation
        {
            get { return (string)GetValue(DetailInformationProperty); }
            set { SetValue(DetailInformationProperty, value); }
        }

        /// <summary>
        /// TicketCount and TempTicketCount are separate slots; nothing in this class keeps them in
        /// step.
        /// </summary>
        public static readonly BindableProperty TicketCountProperty = BindableProperty.Create(nameof(TicketCount), typeof(int), typeof(Ticket));
        public int TicketCount
        {
            get { return (int)GetValue(TicketCountProperty); }
            set { SetValue(TicketCountProperty, value); }
        }

        public static readonly BindableProperty TempTicketCountProperty = BindableProperty.Create(nameof(TempTicketCount), typeof(int), typeof(Ticket));
        public int TempTicketCount
        {
            get { return (int)GetValue(TempTicketCountProperty); }
            set { SetValue(TempTicketCountProperty, value); }
        }

        public static readonly BindableProperty LikeCountProperty = BindableProperty.Create(nameof(LikeCount), typeof(int), typeof(Ticket));
        public int LikeCount
        {
            get { return (int)GetValue(LikeCountProperty); }
            set { SetValue(LikeCountProperty, value); }
        }

        /// <summary>
        /// Changing this value triggers OnPropertyChanged, which rewrites both ShowTime text
        /// properties. Setting it to the value it already holds raises no change, so on a new
        /// ticket, assigning DateTime.MinValue leaves both texts at "-".
        /// </summary>
        public static readonly BindableProperty ShowTimeProperty = BindableProperty.Create(nameof(ShowTime), typeof(DateTime), typeof(Ticket));
        public DateTime ShowTime
        {
            get { return (DateTime)GetValue(ShowTimeProperty); }
            set { SetValue(ShowTimeProperty, value); }
        }

        public static readonly BindableProperty GradeProperty = BindableProperty.Create(nameof(Grade), typeof(string), typeof(Ticket));
        public string Grade
        {
            get { return (string)GetValue(GradeProperty); }
            set { SetValue(GradeProperty, value); }
        }

        public static readonly BindableProperty HourProperty = BindableProperty.Create(nameof(Hour), typeof(string), typeof(Ticket));
        public string Hour
        {
            get { return (string)GetValue(HourProperty); }
            set { SetValue(HourProperty, value); }
        }

        public static BindableProperty VideoUrlProperty = BindableProperty.Create(nameof(VideoUrl), typeof(string), typeof(Ticket));
        public string VideoUrl
        {
            get { return (string)GetValue(VideoUrlProperty); }
            set { SetValue(VideoUrlProperty, value); }
        }

        /// <summary>
        /// nameof on the fully qualified member still yields just "CreateTime", so the property
        /// name matches the short nameof form used elsewhere.
        /// </summary>
        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(Project.App.Mobile.Models.Ticket.CreateTime), typeof(DateTime), typeof(Ticket));
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }

        public static readonly BindableProperty ReturnPointProperty = BindableProperty.Create(nameof(ReturnPoint), typeof(int), typeof(Ticket));
        public int ReturnPoint
        {
            get { return (int)GetValue(ReturnPointProperty); }
            set { SetValue(ReturnPointProperty, value); }
        }

        /// <summary>
        /// Nullable type, so the slot's default is null. A ticket with no return time reads
        /// ReturnTime as null rather than DateTime.MinValue.
        /// </summary>
        public static readonly BindableProperty ReturnTimeProperty = BindableProperty.Create(nameof(ReturnTime), typeof(DateTime?), typeof(Ticket));
        public DateTime? ReturnTime
        {
            get { return (DateTime?)GetValue(ReturnTimeProperty); }
            set { SetValue(ReturnTimeProperty, value); }
        }

        public static readonly BindableProperty WebLinkUrlProperty = BindableProperty.Create(nameof(WebLinkUrl), typeof(string), typeof(Ticket));
        public string WebLinkUrl
        {
            get { return (string)GetValue(WebLinkUrlProperty); }
            set { SetValue(WebLinkUrlProperty, value); }
        }

        public static readonly BindableProperty IsMyTicketProperty = BindableProperty.Create(nameof(IsMyTicket), typeof(bool), typeof(Ticket));
        public bool IsMyTicket
        {
            get { return (bool)GetValue(IsMyTicketProperty); }
            set { SetValue(IsMyTicketProperty, value); }
        }
        /// <summary>
        /// The property holds a collection object that can itself be replaced. Assigning a new
        /// collection raises a change for TicketImages. Adding to or removing from the existing
        /// collection raises the collection's own events instead.
        /// </summary>
        public static readonly BindableProperty TicketImagesProperty = BindableProperty.Create(nameof(TicketImages), typeof(ObservableCollection<TicketImage>), typeof(Ticket));
        public ObservableCollection<TicketImage> TicketImages
        {
            get { return (ObservableCollection<TicketImage>)GetValue(TicketImagesProperty); }
            set { SetValue(TicketImagesProperty, value); }
        }

        /// <summary>
        /// Ensures TicketImages is never null on a fresh ticket, so bindings and callers can add
        /// images without a null check. Other reference-typed properties still start as null.
        /// </summary>
        public Ticket()
        {
            this.TicketImages = new ObservableCollection<TicketImage>();
        }

        /// <summary>
        /// Defaults to "-" so a ticket whose ShowTime was never changed shows a dash instead of a
        /// formatted DateTime.MinValue.
        /// </summary>
        public static readonly BindableProperty ShowTimeDateTextProperty = BindableProperty.Create(nameof(ShowTimeDateText), typeof(string), typeof(Ticket), "-");
        public string ShowTimeDateText
        {
            get { return (string)GetValue(ShowTimeDateTextProperty); }
            set { SetValue(ShowTimeDateTextProperty, value); }
        }

        public static readonly BindableProperty ShowTimeTimeTextProperty = BindableProperty.Create(nameof(ShowTimeTimeText), typeof(string), typeof(Ticket), "-");
        public string ShowTimeTimeText
        {
            get { return (string)GetValue(ShowTimeTimeTextProperty); }
            set { SetValue(ShowTimeTimeTextProperty, value); }
        }

        public bool VideoVisible
        {
            get { return (bool)GetValue(VideoVisibleProperty); }
            set { SetValue(VideoVisibleProperty, value); }
        }
        /// <summary>
        /// Defaults to false, so the video area stays hidden until a non-blank VideoUrl is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty VideoVisibleProperty = BindableProperty.Create(nameof(VideoVisible), typeof(bool), typeof(Ticket), false);

        public string VideoId
        {
            get { return (string)GetValue(VideoIdProperty); }
            set { SetValue(VideoIdProperty, value); }
        }
        /// <summary>
        /// Holds either the value of the first "v=" parameter found in an http(s) URL or the whole
        /// VideoUrl when it does not start with http. It is null when the URL is blank or has no
        /// "v=".
        /// </summary>
        public static readonly BindableProperty VideoIdProperty = BindableProperty.Create(nameof(VideoId), typeof(string), typeof(Ticket));

        /// <summary>
        /// BindableObject calls this after a property's stored value changes, passing the property
        /// name. The switch derives dependent values before the base call, so listeners notified
        /// for ShowTime or VideoUrl already see the updated derived properties. Setting those
        /// derived properties re-enters this method, where their names fall to the default branch
        /// and only notify.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(ShowTime):
                    // "yy/MM/dd" gives a two-digit year, month and day. The "/" is replaced by the
                    // current culture's date separator, so the text can differ between devices.
                    // "HH:mm" is a 24-hour clock, so an afternoon time such as 14:07 stays
                    // "14:07".
                    this.ShowTimeDateText = this.ShowTime.ToString("yy/MM/dd");
                    this.ShowTimeTimeText = this.ShowTime.ToString("HH:mm");
                    break;
                case nameof(VideoUrl):
                    // Null, empty and whitespace-only URLs are treated alike: the video is hidden
                    // and any earlier id is cleared.
                    if (string.IsNullOrWhiteSpace(this.VideoUrl))
                    {
                        this.VideoVisible = false;
                        this.VideoId = null;
                    }
                    else
                    {
                        // Visibility is set before the id is worked out, so an http URL without a
                        // "v=" parameter still leaves VideoVisible true with a null VideoId.
                        this.VideoVisible = true;
                        // Lowercasing first makes "HTTP" and "Http" count as URLs. Because "https"
                        // also begins with "http", both schemes take this branch.
                        if (this.VideoUrl.ToLower().StartsWith("http"))
                        {
                            // Takes the first "v=" and the characters after it, up to an ampersand
                            // or newline. For a query such as "?v=abc123&t=10" the match is
                            // "v=abc123", and Substring(2) drops the "v=" to leave "abc123".
                            var match = Regex.Match(VideoUrl, "v=[^&\n]+");
                            this.VideoId = match.Success ? match.Value.Substring(2) : null;
                        }
                        else
                        {
                            // A value that does not begin with http is treated as a bare id and
                            // copied unchanged, so "abc123" becomes the VideoId as is.
                            this.VideoId = VideoUrl;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Must run last so the change notification for the original property goes out after
            // the derived values are in place. Skipping it would stop bindings from seeing changes
            // to any Ticket property.
            base.OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Holds one comment for display. It derives nothing, so each property shows exactly what was
    /// last assigned to it.
    /// </summary>
    public class TicketComment : BindableObject
    {
        #region 変更通知プロパティ
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(TicketComment));
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        public static readonly BindableProperty ThumbnailProperty = BindableProperty.Create(nameof(Thumbnail), typeof(string), typeof(TicketComment));
        public string Thumbnail
        {
            get { return (string)GetValue(ThumbnailProperty); }
            set { SetValue(ThumbnailProperty, value); }
        }

        public static readonly BindableProperty NicknameProperty = BindableProperty.Create(nameof(Nickname), typeof(string), typeof(TicketComment));
        public string Nickname
        {
            get { return (string)GetValue(NicknameProperty); }
            set { SetValue(NicknameProperty, value); }
        }

        public static readonly BindableProperty CommentProperty = BindableProperty.Create(nameof(Comment), typeof(string), typeof(TicketComment));
        public string Comment
        {
            get { return (string)GetValue(CommentProperty); }
            set { SetValue(CommentProperty, value); }
        }

        /// <summary>
        /// As in Ticket, the qualified nameof resolves to "CreateTime".
        /// </summary>
        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(Project.App.Mobile.Models.TicketComment.CreateTime), typeof(DateTime), typeof(TicketComment));
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so a comment counts as someone else's unless this is set.
        /// </summary>
        public static readonly BindableProperty IsMyContentProperty = BindableProperty.Create(nameof(IsMyContent), typeof(bool), typeof(TicketComment));
        public bool IsMyContent
        {
            get { return (bool)GetValue(IsMyContentProperty); }
            set { SetValue(IsMyContentProperty, value); }
        }
        #endregion
    }

    /// <summary>
    /// Holds one image entry, the kind of item Ticket.TicketImages contains. Its properties are
    /// plain bindable values with no derived state.
    /// </summary>
    public class TicketImage : BindableObject
    {
        #region 変更通知プロパティ
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(int), typeof(TicketImage));
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// An int that defaults to 0 until assigned. Nothing in this class checks it against the Id
        /// of the Ticket whose collection holds the image.
        /// </summary>
        public static readonly BindableProperty TicketIdProperty = BindableProperty.Create(nameof(TicketId), typeof(int), typeof(TicketImage));
        public int TicketId
        {
            get { return (int)GetValue(TicketIdProperty); }
            set { SetValue(TicketIdProperty, value); }
        }

        /// <summary>
        /// Stored as given, with no format check, unlike Ticket.VideoUrl, which is parsed when set.
        /// </summary>
        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(TicketImage));
        public string ImageUrl
        {
            get { return (string)GetValue(ImageUrlProperty); }
            set { SetValue(ImageUrlProperty, value); }
        }

        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(nameof(Project.App.Mobile.Models.TicketImage.CreateTime), typeof(DateTime), typeof(TicketImage));
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }
        #endregion
    }
}
