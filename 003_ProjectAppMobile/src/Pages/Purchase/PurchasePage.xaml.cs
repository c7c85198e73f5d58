/*
 * Runs an in-app purchase screen. Each item button shows a loading indicator, awaits PurchaseItem
 * with a fixed product ID, and then hides the indicator. PurchaseItem buys the product through
 * CrossInAppBilling.Current and posts the store receipt to the server's purchase check endpoint.
 * If the server approves, it consumes the purchase on Android and adds the returned points to
 * App.AppData.MemberPoint. RestoreItem sends every in-app purchase the store still reports through
 * the same endpoint, and both methods disconnect billing in finally. A SkiaSharp handler paints a
 * white pointed background shape.
 */
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Project.App.Mobile.Handlers;
using Project.App.Mobile.Models;
using Project.Share;
using Project.Share.Results;
using SkiaSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Project.App.Mobile.Pages.Purchase
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchasePage : BasePage
    {
        public PurchasePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Points are awarded only when the store returns a non-null purchase in the Purchased
        /// state and the server check succeeds. Any other purchase result ends the method quietly.
        /// </summary>
        private async Task PurchaseItem(string itemId)
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                // PurchaseAsync needs a live connection. A failed connect becomes an exception, so
                // the generic catch below shows its message as a toast.
                if (await billing.ConnectAsync() == false)
                {
                    throw new Exception("결제가 불가능한 상태입니다.");
                }

                var purchase = await billing.PurchaseAsync(itemId, ItemType.InAppPurchase, "DEVELOPER_PAYLOAD_PLACEHOLDER");
                if (purchase != null && purchase.State == PurchaseState.Purchased)
                {
                    using (var apiserver = new ServerHandler())
                    {
                        // The anonymous object becomes the request body. The server validates
                        // ProductId and PurchaseToken against the store, and Settings.ApiKey
                        // identifies the caller.
                        var result = await apiserver.PostAsync<PurchaseCheckResult>("/api/Purchase/Check", new
                        {
                            Platform = Device.RuntimePlatform,
                            Key = Settings.ApiKey,
                            PackageName = AppInfo.PackageName,
                            ProductId = purchase.ProductId,
                            PurchaseToken = purchase.PurchaseToken,
                            TransactionDateUtc = purchase.TransactionDateUtc
                        });

                        if (result.Status == true)
                        {
                            // The purchase is consumed only after the server approves it. If the
                            // check fails, the purchase is left unconsumed and RestoreItem can
                            // submit it again later.
                            if (Device.RuntimePlatform == "Android")
                            {
                                // AOS 인 경우 소비처리
                                await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken);
                            }

                            App.DeviceHandler.Toast("결제되었습니다.");

                            // The points come from the server reply, not from the product ID. For
                            // example, a MemberPoint of 100 plus a result.Point of 50 gives 150.
                            App.AppData.MemberPoint += result.Point;

                        }
                        else
                        {
                            throw new Exception(result.Message);
                        }
                    }
                }
            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception ex)
            {
                // InAppBillingPurchaseException is caught first and shows nothing. Every other
                // exception, including those thrown above for a failed connect or a rejected
                // check, is shown as a toast.
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                // This runs on every path, so the shared billing connection is released before the
                // next button press opens it again.
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// A failed connect returns silently here, unlike PurchaseItem. The finally block still
        /// disconnects.
        /// </summary>
        private async Task RestoreItem()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                if (await billing.ConnectAsync() == false)
                {
                    return;
                }

                var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
                // A null or empty purchase list leads to the no-restore toast.
                if (purchases != null && purchases.Count() > 0)
                {
                    using (var apiserver = new ServerHandler())
                    {
                        // This counts only purchases the server approved. The first rejection
                        // throws and skips the summary toast, but purchases consumed before it
                        // stay consumed.
                        int count = 0;

                        foreach (var purchase in purchases)
                        {
                            var result = await apiserver.PostAsync<DefaultResult>("/api/Purchase/Check", new
                            {
                                Key = Settings.ApiKey,
                                PackageName = AppInfo.PackageName,
                                ProductId = purchase.ProductId,
                                PurchaseToken = purchase.PurchaseToken,
                                TransactionDateUtc = purchase.TransactionDateUtc
                            });

                            if (result.Status == true)
                            {
                                // Unlike PurchaseItem, this consumes on every platform, not only
                                // Android.
                                await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken);
                                count++;
                            }
                            else
                            {
                                throw new Exception(result.Message);
                            }
                        }

                        // The #,##0 format groups thousands, so a count of 1234 prints as 1,234.
                        App.DeviceHandler.Toast(string.Format("미처리된 결제 {0:#,##0}건이 처리되었습니다.", count));
                    }
                }
                else
                {
                    App.DeviceHandler.Toast("복구할 결제정보가 없습니다.");
                }

            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception ex)
            {
                App.DeviceHandler.Toast(ex.Message);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// The task returned by PopAsync is not awaited.
        /// </summary>
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// This is an async void event handler. The finally block hides the indicator even if
        /// PurchaseItem throws, so the indicator cannot stay on screen. The six handlers below
        /// differ only in the product ID they pass.
        /// </summary>
        private async void Item01_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item01");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item02_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item02");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item03_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item03");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item04_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item04");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item05_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item05");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item06_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item06");
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        private async void Item07_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await PurchaseItem("item07");
            }
            finally {
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// This uses the same show, await and hide pattern as the item handlers, wrapped around
        /// RestoreItem.
        /// </summary>
        private async void RestoreItem_Clicked(object sender, EventArgs e)
        {
            try
            {
                ctr_LoadingIndicator.Show();
                await RestoreItem();
            }
            finally
            {
                ctr_LoadingIndicator.Hide();
            }
        }

        /// <summary>
        /// The canvas is cleared, and a filled white path is drawn in surface pixels from e.Info.
        /// </summary>
        private void SKCanvasView_PaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear();

            var info = e.Info;
            int width = info.Width;
            int height = info.Height;
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.Color = SKColor.Parse("#ffffff");
                paint.Style = SKPaintStyle.Fill;

                using SKPath path = new SKPath();
                // The left point's x offset scales with height, not width, so the pointed end
                // keeps its angle on wide surfaces. For example, a width of 400 and a height of
                // 100 give the points (0,50), (30,0), (400,0), (400,100) and (30,100).
                path.MoveTo(0, (int)(height * 0.5));
                path.LineTo((int)(height * 0.3), 0);
                path.LineTo(width, 0);
                path.LineTo(width, height);
                path.LineTo((int)(height * 0.3), height);
                path.Close();

                canvas.DrawPath(path, paint);
            }
        }
    }
}
