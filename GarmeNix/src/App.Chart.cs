using System;
using GarmeNix.ViewModels;

namespace GarmeNix
{
    public partial class App
    {
        /// <summary>
        /// The orders, positions and symbols the chart page draws, for the whole app.
        /// </summary>
        public static PortfolioViewModel PortfolioViewModel { get; } = new PortfolioViewModel();

        /// <summary>
        /// The app's documents folder, where saved charts go.
        /// </summary>
        public static string documentsPath => Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }
}
