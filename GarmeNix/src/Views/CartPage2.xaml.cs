/*
 * Edits the quantity and close-by state of one cart entry and keeps the close-by flags of the
 * other cart rows consistent with it. The child grid `cart_GridPage` holds the entry in `source`
 * and performs the actual add; this page feeds it limits, flags and the quote. Opening with an
 * `OpenPosition` sets the title, cart dates, department and quantity range, then runs
 * `SaveBucketList` and `UpdateStatus`. `UpdateStatus` sets the picker and quantity control, then
 * `UpdateStatusForPos` reconciles flags across the static `CartViewModel.CartList`. State is
 * shared through static view models, and leaving the page can schedule a delayed re-run of the add
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Interfaces;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class CartPage2 : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Set only while the delayed add handler runs from `UpdateListAddtoCartButton`. That
        /// handler calls `UpdateStatus`, which can call `UpdateListAddtoCartButton` again; the flag
        /// keeps that inner call from scheduling another delayed add, which would otherwise repeat
        /// every 1.2 seconds.
        /// </summary>
        private bool isRunningScheduledAdd;
        public CartPage2(OpenPosition position)
        {
            InitializeComponent();

            // `source` must be set first, because every later step in this constructor reads
            // `cart_GridPage.source`.
            cart_GridPage.source = position;

            // For example, trade id "T1" and item name "EURUSD" give a title that starts "T1 /
            // EURUSD / ", followed by the value date.
            Title = position.TradeId + " / " + position.Item.Name + " / " +
                            position.TradeValueDate;

            

            // Handling date query from Calendar
            if (PositionViewModel.TdyChkSts == true)
            {
                // Update date in cart items
                cart_GridPage.bucketListViewModel.UpdateDateInCart(position);
            }

            // Handling TODAY query from Calendar
            if (PositionViewModel.TdyChkSts == false)
            {
                // Update date in cart items
                cart_GridPage.bucketListViewModel.UpdateDateInCart(position);
            }
            pickerDepartment.SelectedItem = SettingsModel.GetSelectedDepart;
            // The upper bound comes from the bucket list model for this position, and the lower
            // bound is fixed at 5000. With a maximum of 250000 and quote currency USD, the hint
            // reads "From 5000 to 250000 USD".
            quantityNumeric.MaximumValue = (double)cart_GridPage.bucketListViewModel.FindMaximumQuantity(position);
            quantityNumeric.MinimumValue = 5000;
            // The hint shows the minimum and maximum set above.
            quantityNumeric.PlaceholderText = "From " + quantityNumeric.MinimumValue + " to " + quantityNumeric.MaximumValue + " " + cart_GridPage.source.QuoteCurrency;

            // Runs last so that the value and the close-by status are applied after the limits and
            // the hint are in place.
            SaveBucketList();
        }

        
        /// <summary>
        /// A fixed order gets no quantity limits, title or status pass here; it only hides the
        /// navigation bar and back button and hands the order to the grid.
        /// </summary>
        public CartPage2(FixedOrder position)
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);

            cart_GridPage.source = position;
            
        }

        protected override void OnAppearing()
        {
            UpdateDepartPicker();
        }

        /// <summary>
        /// On leaving, the close-by state is settled first, and then the entry is written to the
        /// cart. The second call may schedule a delayed add when a cart row already carries this
        /// quote id.
        /// </summary>
        protected override void OnDisappearing()
        {
            UpdateStatus();
            UpdateListAddtoCartButton();
        }

        /// <summary>
        /// The page's `IsCloseByPosition` and `quote` are copied into the grid before its add runs,
        /// because the grid reads them. For close-by items, open positions named in the pending
        /// close-by list are then marked as used, their related rows are added to the cart, and
        /// both status passes run.
        /// </summary>
        private void addToCartButton_Clicked(object sender, EventArgs e)
        {
            cart_GridPage.IsCloseByPosition = this.IsCloseByPosition;
            cart_GridPage.quote = this.quote;
            cart_GridPage.AddtoCartButton_Clicked();
            if (cart_GridPage.source.Item.IsCloseByAvailable == true)
            {
                foreach (var item in VertexPortalViewModel.OpenPositionCollection)
                {
                    // Matching is by substring: a position counts when its id occurs anywhere in a
                    // pending symbol.
                    if (PositionViewModel.PositionCloseByOriginalsForCart.Any(i => i.Symbol.Contains(item.PositionId)))
                    {
                        item.CloseByCondition = true;
                        item.ChangeCloseBySts = false;
                        item.IsCloseByEnabled = false;
                        item.IsCloseByAvailable = false;
                        // A consumed position points its related id at itself.
                        item.StatusRelatedIandMPositionId = item.PositionId;
                    }
                }
                CartViewModel.AddRelatedIandMToCartList(VertexPortalViewModel.OpenPositionCollection, PositionViewModel.PositionCloseByOriginalsForCart.ToList());
                UpdateStatus();
                UpdateStatus2();
            }
            // Both pending lists are cleared on every click, close-by or not, so one set of
            // pending close-by originals is applied by one add only.
            PositionViewModel.QuoteCloseByOriginalsForCart.Clear();
            PositionViewModel.PositionCloseByOriginalsForCart.Clear();
        }

        /// <summary>
        /// The add button is enabled only when the control reports no minimum or maximum validation
        /// message and, for close-by items, close-by is enabled. For example, an item with close-by
        /// available but `IsCloseByEnabled` false keeps the button disabled even for a valid
        /// quantity.
        /// </summary>
        private void quantityNumeric_ValueChanged(object sender, Syncfusion.SfNumericUpDown.XForms.ValueEventArgs e)
        {
            this.quantityNumeric.Visual = VisualMarker.Material;
            var Condition = false;
            if (cart_GridPage.source.Item.IsCloseByAvailable == true)
            {
                Condition = cart_GridPage.source.IsCloseByEnabled;
            }
            else
            {
                Condition = true;
            }

            if (this.quantityNumeric.MinValidationMessage == null && this.quantityNumeric.MaxValidationMessage == null && Condition)
            {
                // Only enable Add to Cart button when Quantity valid
                addToCartButton.IsEnabled = true;
            }
            else
            {
                // Disable Add to Cart button when Quantity is invalid
                addToCartButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Works in two phases. The first phase sets the page from the source's own close-by flag.
        /// The second phase uses the first cart row with the same quote id to decide whether the
        /// quantity is editable, based on whether the trade sides match.
        /// </summary>
        private void UpdateStatus()
        {
            if (cart_GridPage.source.IsCloseByEnabled == false)
            {
                this.quantityNumeric.Visual = VisualMarker.Material;
                // Close-by disabled selects the second option and locks the quantity to the range
                // 0 to 0.
                options.SelectedIndex = 1;
                this.quantityNumeric.MinimumValue = 0;
                this.quantityNumeric.MaximumValue = 0;
                this.quantityNumeric.IsEnabled = false;
                UpdateStatusForPos();
            }
            else
            {
                // This also writes the entry to the cart and may schedule the delayed add.
                UpdateListAddtoCartButton();
                if (cart_GridPage.source.Item.IsCloseByAvailable == true || cart_GridPage.source.ChangeCloseBySts == false)
                {
                    // Removing and re-adding moves the source to the end of `CartList` with
                    // `ChangeCloseBySts` set. If it was not in the list, it is simply appended.
                    CartViewModel.CartList.Remove(cart_GridPage.source);
                    cart_GridPage.source.ChangeCloseBySts = true;
                    CartViewModel.CartList.Add(cart_GridPage.source);
                }

                UpdateStatusForPos();
            }

            // Only the first row with a matching quote id and a Buy or Sell side is acted on,
            // because each side branch ends with `break`.
            foreach (var itemOnCartlist in CartViewModel.CartList)
            {
                if (itemOnCartlist.QuoteId == cart_GridPage.source.QuoteId)
                {
                    // Same side on both: the row becomes an editable entry rather than a close-by
                    // partner. Its range is taken from the bucket list's current minimum and
                    // maximum when close-by is enabled.
                    if (itemOnCartlist.TradeSide == "Buy" && cart_GridPage.source.TradeSide == "Buy")
                    {
                        itemOnCartlist.CloseByCondition = false;
                        itemOnCartlist.ChangeCloseBySts = true;
                        this.quantityNumeric.Visual = VisualMarker.Material;
                        if (itemOnCartlist.Item.IsCloseByAvailable == true)
                        {
                            if (itemOnCartlist.IsCloseByEnabled == true)
                            {
                                options.SelectedIndex = 0;
                                this.quantityNumeric.MinimumValue = (double)BucketListViewModel.CurrentMinQuantity;
                                this.quantityNumeric.MaximumValue = (double)BucketListViewModel.CurrentMaxQuantity;
                                this.quantityNumeric.IsEnabled = true;
                            }
                        }
                        UpdateMaxQuantity((itemOnCartlist.QuoteId).ToString());
                        UpdateItemHintText((itemOnCartlist.QuoteId).ToString());
                        // The stored hint is stripped to the bare number, so "Min. Qty. 5000 USDT"
                        // becomes "5000".
                        BucketListViewModel.PlaceHolderHintText = BucketListViewModel.PlaceHolderHintText
                                                                  .Replace("Min. Qty. ", "")
                                                                  .Replace(" USDT", "");
                        break;
                    }
                    if (itemOnCartlist.TradeSide == "Sell" && cart_GridPage.source.TradeSide == "Sell")
                    {
                        itemOnCartlist.CloseByCondition = false;
                        itemOnCartlist.ChangeCloseBySts = true;
                        this.quantityNumeric.Visual = VisualMarker.Material;
                        if (itemOnCartlist.Item.IsCloseByAvailable == true)
                        {
                            if (itemOnCartlist.IsCloseByEnabled == true)
                            {
                                options.SelectedIndex = 0;
                                this.quantityNumeric.MinimumValue = (double)BucketListViewModel.CurrentMinQuantity;
                                this.quantityNumeric.MaximumValue = (double)BucketListViewModel.CurrentMaxQuantity;
                                this.quantityNumeric.IsEnabled = true;
                            }
                        }
                        UpdateMaxQuantity((itemOnCartlist.QuoteId).ToString());
                        UpdateItemHintText((itemOnCartlist.QuoteId).ToString());
                        BucketListViewModel.PlaceHolderHintText = BucketListViewModel.PlaceHolderHintText
                                                                        .Replace("Min. Qty. ", "")
                                                                        .Replace(" USDT", "");
                        break;
                    }
                    // Opposite sides mean the row closes against the source. It is flagged as a
                    // close-by partner, and the quantity is locked at 0 when close-by is enabled.
                    if (itemOnCartlist.TradeSide == "Sell" && cart_GridPage.source.TradeSide == "Buy" ||
                        itemOnCartlist.TradeSide == "Buy" && cart_GridPage.source.TradeSide == "Sell")
                    {
                        itemOnCartlist.CloseByCondition = true;
                        itemOnCartlist.ChangeCloseBySts = false;
                        this.quantityNumeric.Visual = VisualMarker.Material;
                        if (itemOnCartlist.Item.IsCloseByAvailable == true)
                        {
                            if (itemOnCartlist.IsCloseByEnabled == true)
                            {
                                options.SelectedIndex = 1;
                                this.quantityNumeric.MinimumValue = 0;
                                this.quantityNumeric.MaximumValue = 0;
                                this.quantityNumeric.IsEnabled = false;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for Sell sources. It walks every cart row whose position id is listed in the
        /// source's original positions. The inner loop then visits the same row again, because its
        /// id is the matched original, so the final values come from that inner pass.
        /// </summary>
        private void UpdateStatus2()
        {
            if (cart_GridPage.source.TradeSide == "Sell")
            {
                foreach (var itemquote in CartViewModel.CartList)
                {
                    foreach (var itemoriginal in cart_GridPage.source.OriginalPosition)
                    {
                        // Trace for row P1 listed as an original: it first gets `CloseByCondition`
                        // true and related id equal to the source's id. The inner loop then finds
                        // P1 again and leaves it with `CloseByCondition` false and related id
                        // "P1".
                        if (itemquote.PositionId == itemoriginal)
                        {
                            itemquote.CloseByCondition = true;
                            itemquote.ChangeCloseBySts = false;
                            itemquote.IsCloseByEnabled = false;
                            itemquote.IsCloseByAvailable = false;
                            itemquote.StatusRelatedIandMPositionId = cart_GridPage.source.PositionId;

                            foreach (var itemOriginal in CartViewModel.CartList)
                            {
                                if (itemOriginal.PositionId == itemoriginal)
                                {
                                    itemOriginal.CloseByCondition = false;
                                    itemOriginal.ChangeCloseBySts = false;
                                    itemOriginal.IsCloseByEnabled = false;
                                    itemOriginal.IsCloseByAvailable = false;
                                    itemOriginal.StatusRelatedIandMPositionId = itemquote.PositionId;
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles close-by flags across the whole cart. It snapshots each row, restores partner
        /// flags from that snapshot, follows related-id links one step, adds still-open originals
        /// to the source's own cart row, and locks rows tied to fixed orders.
        /// </summary>
        private void UpdateStatusForPos()
        {
            // The snapshot is taken before any flag changes, so later loops read the earlier
            // values. `OriginalPosition` is copied into a new collection so that edits to a row's
            // list do not reach the snapshot.
            List<CartItemsPosition> PositionsInsideCart = new List<CartItemsPosition>();
            foreach (var item in CartViewModel.CartList)
            {
                PositionsInsideCart.Add(new CartItemsPosition()
                {
                    CloseByCondition = item.CloseByCondition,
                    ChangeCloseBySts = item.ChangeCloseBySts,
                    StatusOption = item.StatusOption,
                    StatusRelatedIandMPositionId = item.StatusRelatedIandMPositionId,
                    OriginalPosition = new ObservableCollection<string>(item.OriginalPosition),
                    PositionId = item.PositionId,
                });
            }

            
            if (cart_GridPage.source.IsCloseByEnabled == true)
            {
                if (CartViewModel.CartList.Count > PositionsInsideCart.Count)
                {
                    foreach (var itemquote2 in CartViewModel.CartList)
                    {
                        foreach (var itemoriginal in cart_GridPage.source.OriginalPosition)
                        {
                            if (itemquote2.PositionId == itemoriginal)
                            {
                                itemquote2.CloseByCondition = true;
                                itemquote2.ChangeCloseBySts = false;
                                itemquote2.IsCloseByEnabled = false;
                                itemquote2.IsCloseByAvailable = false;
                                itemquote2.StatusRelatedIandMPositionId = cart_GridPage.source.PositionId;

                                foreach (var itemOriginal in CartViewModel.CartList)
                                {
                                    if (itemOriginal.PositionId == itemoriginal)
                                    {
                                        itemOriginal.CloseByCondition = false;
                                        itemOriginal.ChangeCloseBySts = false;
                                        itemOriginal.IsCloseByEnabled = false;
                                        itemOriginal.IsCloseByAvailable = false;
                                        itemOriginal.StatusRelatedIandMPositionId = itemquote2.PositionId;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
            }

            //load back and forth issue solved...
            foreach (var itemCart in PositionsInsideCart)
            {
                // For every cart row with a quote id other than the source's, flags are copied
                // from any snapshot row that lists this row's position id among its originals. A
                // row whose own `OriginalPosition` is empty is never visited here, because the
                // copy sits inside the loop over that list.
                foreach (var itemquote2 in CartViewModel.CartList)
                {
                    foreach (var itemoriginal in itemquote2.OriginalPosition)
                    {
                        if (cart_GridPage.source.QuoteId != itemquote2.QuoteId)
                        {
                            foreach (var original in itemCart.OriginalPosition)
                            {
                                if (itemquote2.PositionId == original)
                                {
                                    itemquote2.CloseByCondition = itemCart.CloseByCondition;
                                    itemquote2.ChangeCloseBySts = itemCart.ChangeCloseBySts;
                                    itemquote2.StatusRelatedIandMPositionId = itemCart.StatusRelatedIandMPositionId;
                                    break;
                                }

                            }
                        }
                    }
                }
            }


            // A row that points at another position copies that position's snapshot flags, and the
            // first match wins. Its related id becomes the snapshot's related id, so the link is
            // followed one step. For example, A pointing at B, where B points at C, ends with B's
            // flags and a pointer to C.
            foreach (var itemquote2 in CartViewModel.CartList)
            {
                if (itemquote2.StatusRelatedIandMPositionId != null)
                {
                    foreach (var itemCart in PositionsInsideCart)
                    {
                        if (itemquote2.StatusRelatedIandMPositionId == itemCart.PositionId)
                        {
                            itemquote2.CloseByCondition = itemCart.CloseByCondition;
                            itemquote2.ChangeCloseBySts = itemCart.ChangeCloseBySts;
                            itemquote2.StatusRelatedIandMPositionId = itemCart.StatusRelatedIandMPositionId;
                            break;
                        }

                    }
                }
            }
            

            // Collects the source's original position ids that are still open. A null
            // open-position collection leaves the list empty, and an id listed twice in the
            // originals is collected twice.
            List<string> tempListOriginalRelatedForCartLogic = new List<string>();
            foreach (var pos in cart_GridPage.source.OriginalPosition)
            {
                if (VertexPortalViewModel.OpenPositionCollection == null) break;

                foreach (var item in VertexPortalViewModel.OpenPositionCollection)
                {
                    if (item.PositionId == pos)
                    {
                        tempListOriginalRelatedForCartLogic.Add(item.PositionId);
                    }
                }
            }
            // Only the cart row carrying the source's position id receives the collected ids, and
            // the `Contains` check keeps that row's list free of repeats.
            foreach (var item in CartViewModel.CartList)
            {
                if (item.PositionId == cart_GridPage.source.PositionId)
                {
                    foreach (var positionHolder in tempListOriginalRelatedForCartLogic)
                    {
                        // Appends only ids that the matching cart row does not hold yet.
                        if (!item.OriginalPosition.Contains(positionHolder))
                            item.OriginalPosition.Add(positionHolder);
                    }
                }
            }

            // When the bucket list item has no close-by, cart rows whose fixed-status id equals a
            // fixed order's `OrderId` are locked as close-by partners.
            if (BucketListViewModel.source.IsCloseByAvailable == false)
            {
                foreach (var fix in CartViewModel.FixedOrderCartList)
                {
                    foreach (var open in CartViewModel.CartList)
                    {
                        if (fix.OrderId == open.FstatusRelatedIandMPositionId)
                        {
                            open.CloseByCondition = true;
                            open.ChangeCloseBySts = false;
                            open.IsCloseByEnabled = false;
                            open.IsCloseByAvailable = false;
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// Enables the button from the control's error messages, writes the source into the cart,
        /// then schedules at most one delayed add per call, because of the `break`.
        /// </summary>
        private void UpdateListAddtoCartButton()
        {
            addToCartButton.IsEnabled =
                quantityNumeric.MinValidationErrorMessage == null && quantityNumeric.MaxValidationErrorMessage == null;
            CartViewModel.AddToCartList(cart_GridPage.source);
            foreach (var item in CartViewModel.CartList)
            {
                if (!isRunningScheduledAdd && item.QuoteId == cart_GridPage.source.QuoteId)
                {
                    // Schedules the add-to-cart handler 1.2 seconds later on the UI context, once
                    // when a cart row has the source's quote id, and not from within that handler.
                    Task.Delay(TimeSpan.FromSeconds(1.2f))
                        .ContinueWith(t =>
                        {
                            isRunningScheduledAdd = true;
                            try { addToCartButton_Clicked(this, null); }
                            finally { isRunningScheduledAdd = false; }
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    break;
                }
            }
        }

        /// <summary>
        /// Scans `CartList` from the end, so the last row with this quote id is checked first.
        /// Close-by items take `condition` from `IsCloseByEnabled`; all other items leave it true.
        /// </summary>
        void UpdateMaxQuantity(string id)
        {
            bool condition = true;
            if (cart_GridPage.source.Item.IsCloseByAvailable == true)
            {
                condition = cart_GridPage.source.IsCloseByEnabled;
            }

            for (int index = CartViewModel.CartList.Count - 1; index >= 0; index--)
            {
                if (CartViewModel.CartList[index].QuoteId == id)
                {
                    // check if updated from cart
                    if (Math.Abs(CartViewModel.CartList[index].Quantity - PositionViewModel.source.Quantity) > 0.0001m ||
                        Math.Abs(CartViewModel.CartList[index].Item.MaximumPositionSize -
                                 PositionViewModel.source.Item.MaximumPositionSize) > 0.0001m)
                    {
                        if (CartViewModel.CartList[index].ChangeCloseBySts == true)
                        {
                            // save quantity for reset to hint text
                            PositionViewModel.NewResetQuantity = CartViewModel.CartList[index].Quantity;

                            // from cart 
                            this.quantityNumeric.MaximumValue = (double)PositionViewModel.NewResetQuantity;
                            if (!condition)
                            {
                                this.quantityNumeric.MinimumValue = 0;
                                this.quantityNumeric.MaximumValue = 0;
                                this.quantityNumeric.IsEnabled = false;
                                this.quantityNumeric.PlaceholderText = "";
                            }
                        }
                        // The scan ends after the first differing row, even when its
                        // `ChangeCloseBySts` is false.
                        break;
                    }
                    // check reset quantity from calendar input
                    if (PositionViewModel.NewResetQuantity >= CartViewModel.CartList[index].Quantity
                        && CartViewModel.CartList[index].Quantity != PositionViewModel.source.Quantity)
                    {
                        if (CartViewModel.CartList[index].ChangeCloseBySts == true)
                        {
                            // save quantity for reset to hint text
                            PositionViewModel.NewResetQuantity = CartViewModel.CartList[index].Quantity;

                            // from cart 
                            this.quantityNumeric.MaximumValue = (double)PositionViewModel.NewResetQuantity;
                            if (!condition)
                            {
                                this.quantityNumeric.MinimumValue = 0;
                                this.quantityNumeric.MaximumValue = 0;
                                this.quantityNumeric.IsEnabled = false;
                                this.quantityNumeric.PlaceholderText = "";
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks `CartList` from the end. At each index, a matching row with `ChangeCloseBySts`
        /// sets the hint from that row's quantity and stops the loop; otherwise the default hint
        /// from the position's minimum is written. An empty cart leaves the hint unchanged.
        /// </summary>
        void UpdateItemHintText(string id)
        {
            // for item inside cart
            for (int index = CartViewModel.CartList.Count - 1; index >= 0; index--)
            {
                if (CartViewModel.CartList[index].QuoteId == id)
                {
                    if (CartViewModel.CartList[index].ChangeCloseBySts == true)
                    {
                        // For example, a row quantity of 12000, a maximum of 100000 and currency
                        // USD give "From 12000 to 100000 USD".
                        this.quantityNumeric.PlaceholderText =
                            "From " + CartViewModel.CartList[index].Quantity + " to "
                            + PositionViewModel.source.Item.MaximumPositionSize + " " +
                            PositionViewModel.source.QuoteCurrency;
                        break;
                    }
                }
                this.quantityNumeric.PlaceholderText =
                    "From " + PositionViewModel.source.Minimum + " to "
                    + PositionViewModel.source.Item.MaximumPositionSize + " " +
                    PositionViewModel.source.QuoteCurrency;
            }
        }

        /// <summary>
        /// Loads the position's current quantity into the control, then runs the status pass that
        /// depends on it.
        /// </summary>
        private void SaveBucketList()
        {
            this.quantityNumeric.Value = (double)PositionViewModel.source.Quantity;

            UpdateStatus();

            
        }

        /// <summary>
        /// After the verification check, the picker is set back to the stored department whether or
        /// not the update ran, so a selection made without a verified email reverts.
        /// </summary>
        private async void pickerDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pickerDepartment.SelectedIndex != -1)
            {
                if (await IsEmailVerified())
                {
                    UpdateSelectedDepartment();
                }

                pickerDepartment.SelectedItem = SettingsModel.GetSelectedDepart;
            }
        }

        /// <summary>
        /// Without close-by, the hedge page receives the first open position whose id is among the
        /// source's originals. It receives null when the collection is null or nothing matches.
        /// With close-by, the hedge page receives the position itself.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            if (BucketListViewModel.source.IsCloseByAvailable == false)
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(
                    new CloseByHedgePage(VertexPortalViewModel.OpenPositionCollection
                        ?.Where(x => PositionViewModel.source.OriginalPosition.Contains(x.PositionId))
                        .FirstOrDefault()));
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(
                    new CloseByHedgePage(PositionViewModel.source));
            }
        }
    }
}
