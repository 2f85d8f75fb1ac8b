// Stands in for the vendor's data form (Syncfusion.XForms.DataForm.SfDataForm): a Forms view that keeps its custom validators by name (it shows no fields to run them on).
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.DataForm
{
    public class SfDataForm : ContentView
    {
        readonly Dictionary<string, Func<ValidatorArgs, bool>> validators = new Dictionary<string, Func<ValidatorArgs, bool>>();

        public void RegisterCustomValidator(string name, Func<ValidatorArgs, bool> validator) => validators[name] = validator;
    }

    public class DataFormItem
    {
    }

    public class DataFormTextItem : DataFormItem
    {
        public string Text { get; set; }
    }

    public class ValidatorArgs
    {
        public DataFormItem FormItem { get; set; }
    }
}
