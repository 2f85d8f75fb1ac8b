/*
 * Three autofill kinds; None is 0 and is the default value.
 */
namespace GarmeNix.Views
{
    public enum AutofillContentType
    {
        None,
        Username,
        Password
    }
}
