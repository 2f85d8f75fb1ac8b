/*
 * Sample page that sets up a Syncfusion autocomplete and registers custom validators on a data
 * form. Each validator is registered under a Constants key and checks the text item with
 * IsFollowingRegex against its pattern. The last validator accepts null text, or text that parses
 * as an int no greater than 100. For example, "100" passes, "101" and "abc" fail, and "-5" passes
 * because there is no lower bound.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.DataForm;
using GarmeNix.Classes;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class listviewsample : ContentPage
	{
		public listviewsample ()
		{
			InitializeComponent ();
			
			// Selected items are shown by their ChargingType property.
			autoComplete.TextMemberPath = "ChargingType";
			
			autoComplete.ShowClearButton = true;
			autoComplete.ClearButtonPath = "CompanyIcon";
			autoComplete.Behaviors.Add(new Models.NumericValidationBehavior());

			// Multiple selection is needed for the select-all option and the multi-select clear
			// button that the following lines configure.
			autoComplete.SelectionMode = SelectionMode.Multiple;
			autoComplete.ShowMultiSelectAllItemsOption = true;
			autoComplete.ShowMultiSelectClearButton = true;
			autoComplete.MultiSelectAllText = "Select All items";
			autoComplete.ClearButtonWidth = 20;
			autoComplete.ClearButtonHeight = 20;

			Regexp emailRegExp = new Regexp(Constants.REGEX_EMAIL, Constants.REGEX_EMAIL_ERROR);
			Regexp passportRegExp = new Regexp(Constants.REGEX_PASSPORT, Constants.REGEX_PASSPORT_ERROR);
			// Unlike the others, the CNIC Regexp has no error text. Its validator is therefore
			// registered under the pattern constant REGEX_CNIC rather than under an error
			// constant.
			Regexp cnicRegExp = new Regexp(Constants.REGEX_CNIC, string.Empty);
			Regexp nonEmptyRegExp = new Regexp(Constants.REGEX_NON_EMPTY, Constants.REGEX_NON_EMPTY_ERROR);
			Regexp alphabetsAndSpaceRegExp = new Regexp(Constants.REGEX_ALPHABETS_AND_SPACE, Constants.REGEX_ALPHABETS_AND_SPACE_ERROR);
			Regexp onlyNumbersRegExp = new Regexp(Constants.REGEX_ONLY_DIGITS, Constants.REGEX_ONLY_DIGITS_ERROR);

			// Each lambda captures its Regexp local, so the pattern is read from Pattern every
			// time validation runs.
			dataForm.RegisterCustomValidator(Constants.REGEX_EMAIL_ERROR, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)emailRegExp.Pattern));
			dataForm.RegisterCustomValidator(Constants.REGEX_PASSPORT_ERROR, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)passportRegExp.Pattern));
			dataForm.RegisterCustomValidator(Constants.REGEX_CNIC, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)cnicRegExp.Pattern));
			dataForm.RegisterCustomValidator(Constants.REGEX_NON_EMPTY_ERROR, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)nonEmptyRegExp.Pattern));
			dataForm.RegisterCustomValidator(Constants.REGEX_ALPHABETS_AND_SPACE_ERROR, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)alphabetsAndSpaceRegExp.Pattern));
			dataForm.RegisterCustomValidator(Constants.REGEX_ONLY_DIGITS_ERROR, (validateArgs) => (validateArgs.FormItem as DataFormTextItem).Text.IsFollowingRegex((string)onlyNumbersRegExp.Pattern));
			// Null text passes; non-numeric or overflowing
			// text fails validation.
			dataForm.RegisterCustomValidator(Constants.REGEX_LESS_THAN_100_ERROR, (validateArgs) => { string text = (validateArgs.FormItem as DataFormTextItem).Text; return text == null || (int.TryParse(text, out int value) && value <= 100); });
		}
    }
}
