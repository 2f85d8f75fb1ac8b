/*
 * Defines Country, a holder for key, value and icon strings that can only be written.
 */
using System.Drawing;
using GarmeNix.Services;
using GarmeNix.Helpers;
using GarmeNix.Models;
using GarmeNix.Responses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static GarmeNix.Responses.Enums;
using GarmeNix.ViewModels;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.AutoComplete;
using Acr.UserDialogs;
using Syncfusion.SfNavigationDrawer.XForms;
using VertexAPI.Connector;
using GarmeNix.Views;
using Syncfusion.SfDataGrid.XForms;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using Syncfusion.Pdf;
using Syncfusion.XForms.PopupLayout;
using GarmeNix.Views.KPIViews;
using Xamarin.Forms.Internals;

namespace GarmeNix.Views
{
    public class Country
    {
        /// <summary>
        /// Each setter writes its field only when the new value differs, and with no getters the
        /// stored strings cannot be read back through this class.
        /// </summary>
        string m_Key, m_Value, m_Icon;
        public string Icon { set { if (m_Icon != value) { m_Icon = value; } } }
        public string Key { set { if (m_Key != value) { m_Key = value; } } }
        public string Value { set { if (m_Value != value) { m_Value = value; } } }
    }
}
