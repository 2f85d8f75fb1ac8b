using System;

namespace GarmeNix.Views
{
    public partial class CloseByHedgePage
    {
        /// <summary>The close can be sent once an opposing position is picked and an amount is given.</summary>
        void BtnUpdateEnabled(string selected) =>
            btnUpdate.IsEnabled = !string.IsNullOrEmpty(selected) && txtAmount.Value != null && Convert.ToDouble(txtAmount.Value) > 0;
    }
}
