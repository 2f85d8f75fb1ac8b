/*
 * Holds the cart quantity controls used by the cart page, and exports grid data.
 * `AddtoCartButton_Clicked` is called after the caller sets `IsCloseByPosition` and `quote`. It
 * writes the chosen quantity into the cart row `cartSP` and into `source`, then updates the bucket
 * list model's quantities. `Save` names and writes an exported file, and the PDF handlers load the
 * header image and report progress.
 */
using Syncfusion.SfDataGrid.XForms.Exporting;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GarmeNix.Interfaces;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class GridPage : Xamarin.Forms.ContentPage
    {
        public GridPage(ObservableCollection<OpenPosition> positions)
        {
            InitializeComponent();
        }

        public GridPage()
        {
            InitializeComponent();
        }
        
        public void AddtoCartButton_Clicked()
        {
            // The stepper label is updated unless close-by is available but disabled.
            if (!(bucketListViewModel.source.IsCloseByAvailable && bucketListViewModel.source.IsCloseByEnabled == false))
            {
                // A label starting with "F" but not "Fr" is parsed as a number after the prefixes
                // and the currency suffix are removed; otherwise the current minimum is shown. The
                // "#,0" format adds group separators and no decimals, so 12345 shows as "12,345"
                // in an en-US culture.
                if (minMaxQuantityLabel.Text.StartsWith("F") && !minMaxQuantityLabel.Text.StartsWith("Fr"))
                {
                    decimal value = (decimal)Convert.ToDouble(minMaxQuantityLabel.Text
                        .Replace("From ", "").Replace("To ", "").Replace(" "+source.QuoteCurrency, ""));
                    stepperLabel.Text = value.RoundOff(1).ToString("#,0");
                }
                else
                {
                    stepperLabel.Text = BucketListViewModel.CurrentMinQuantity.RoundOff(1).ToString("#,0");
                }
                quantityNumeric.Value = (double)BucketListViewModel.CurrentMinQuantity.RoundOff(1);
            }

            this.IsVisible = false;
            // Close-by available but disabled clears the cart row's quantity and disables it. In
            // the other two cases, the control's value is copied into the row when the quantities
            // differ.
            if (bucketListViewModel.source.IsCloseByAvailable && bucketListViewModel.source.IsCloseByEnabled == false)
            {
                cartSP.IsCloseByEnabled = false;
                cartSP.Quantity = 0;
            }

            if (bucketListViewModel.source.IsCloseByAvailable && bucketListViewModel.source.IsCloseByEnabled == true)
            {
                if (source.Quantity != cartSP.Quantity)
                {
                    cartSP.Quantity = (decimal) quantityNumeric.Value;
                }
            }
            if (bucketListViewModel.source.IsCloseByAvailable == false)
            {
                if (source.Quantity != cartSP.Quantity)
                {
                    cartSP.Quantity = (decimal) quantityNumeric.Value;
                }
            }

            cartSP.BucketListFrame.IsVisible = true;
            cartSP.IsActive = true;



            if (IsCloseByPosition == false)
            {
                source.Quantity  = (decimal)quantityNumeric.Value;
        
                BucketListViewModel.PriceNotFromTickSStr = true;
                // After 2.4 seconds, on the UI context, the current minimum takes the control's
                // value as it is at that moment, not at the time of the click.
                Task.Delay(TimeSpan.FromSeconds(2.4f))
                    .ContinueWith(t => BucketListViewModel.CurrentMinQuantity = (decimal)quantityNumeric.Value, TaskScheduler.FromCurrentSynchronizationContext());
            }
            if (onOrderSwipe.BindingContext is FixedOrder)
            {
                source.Quantity = (decimal)quantityNumeric.Value;
                // Uses the smaller of the current maximum and the computed maximum. For example,
                // 50000 against 80000 gives 50000.
                source.Item.MaximumPositionSize =
                    BucketListViewModel.CurrentMaxQuantity < BucketListViewModel.FindMaximumQuantity(source) ?
                    BucketListViewModel.CurrentMaxQuantity : BucketListViewModel.FindMaximumQuantity(source);
                source.Item.MinimumPositionSize = 0;
                if (BucketListViewModel.source.IsCloseByAvailable == false)
                {
                    // FirstOrDefault can return null if no position matches, and nothing is then
                    // capped.
                    OpenPosition temp =
                        VertexPortalViewModel.OpenPositionCollection.FirstOrDefault(x => cartSP.OriginalPosition.Equals(x.PositionId));
                    if (temp != null && temp.Quantity > BucketListViewModel.CurrentMaxQuantity)
                    {
                        temp.Quantity = (decimal) BucketListViewModel.CurrentMaxQuantity;
                    }
                }
            }
            else if (!IsCloseByPosition)
            {
                source.Quantity = (decimal)quantityNumeric.Value;
                
                BucketListViewModel.tempCounterTest = 1;
                // The refresh receives the lot size computed from the new quantity and the
                // quantity itself, both rounded to 3 places.
                BucketListViewModel.RefreshquantNLotsize(FXPriceCalculator.CalculateLotSizeFromQty(source.Quantity.ToString()).RoundOff(3), source.Quantity.RoundOff(3));
            }
        }

        /// <summary>
        /// The file name gets a fixed marker character and the UTC time, with dots in the time
        /// part, followed by " UTC". The progress display is hidden after the file manager call
        /// returns.
        /// </summary>
        public void Save(string fileName, string contentType, MemoryStream stream, MemoryStream stream1)
        {
            string exception = string.Empty;

            fileName = fileName + "凸" + DateTime.UtcNow.ToString("yyyy-MM-dd HH.mm.ss") + " UTC";

            IFileManager fileManager = DependencyService.Get<IFileManager>();
            CancellationTokenSource alarmToken = new CancellationTokenSource();
            customTabs_Clicked(this, null);


            fileManager.SaveExportedDataToFile(fileName, stream, contentType, "", exception);

            alarmToken.Cancel();
            progressDisplay.IsVisible = false;
        }

        /// <summary>
        /// Loads the header logo from a resource embedded in the assembly that contains
        /// `JournalPage`.
        /// </summary>
        void ClosedTrans_HeaderAndFooterExporting(object sender, PdfHeaderFooterEventArgs e)
        {
            //Load header image.
            Syncfusion.Pdf.Graphics.PdfImage header = PdfImage.FromStream(typeof(JournalPage).GetTypeInfo().Assembly.
                GetManifestResourceStream("GarmeNix.Resources.Images.C32Logo_Small_TransparentLag.png"));
        }
        void OpenPos_Header(object sender, PdfHeaderFooterEventArgs e)
        {
            //Load header image.
            Syncfusion.Pdf.Graphics.PdfImage header = PdfImage.FromStream(typeof(JournalPage).GetTypeInfo().Assembly.
                GetManifestResourceStream("GarmeNix.Resources.Images.C32Logo_Small_TransparentLag.png"));
        }

        /// <summary>
        /// Progress arrives as a fraction and is shown as a whole percent on the main thread. For
        /// example, 0.42 shows 42.
        /// </summary>
        void Document_SaveProgress(object sender, ProgressEventArgs arguments)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Acr.UserDialogs.IProgressDialog progressDialog = Utils.ShowProgress(ExportScreens.BuildingPDF);

                int value = (int)(arguments.Progress * 100);
                progressDialog.PercentComplete = value;
            });
        }

    }
}
