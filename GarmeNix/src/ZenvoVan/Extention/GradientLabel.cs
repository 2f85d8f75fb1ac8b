/*
 * Label subclass adding two colors that outside code can set but only the class itself can read.
 */
using Xamarin.Forms;

namespace ZenvoVan.Extention
{
    public class GradientLabel : Label
    {
        #region Constructors

        public GradientLabel()
        {
        }

        #endregion
        public Color TextColor1 { set; private get; }
        public Color TextColor2 { set; private get; }
    }
}
