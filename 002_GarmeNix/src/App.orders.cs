namespace GarmeNix
{
    public partial class App
    {
        /// <summary>The symbol groups the trade screens look a symbol up in.</summary>
        public static DMTRepository DMTRepository { get; } = new DMTRepository();
    }
}
