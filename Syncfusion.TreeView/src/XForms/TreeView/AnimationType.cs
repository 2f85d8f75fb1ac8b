/*
 * Internal enum naming three animation choices: none, fade in, or transform.
 */
namespace Syncfusion.XForms.TreeView
{
    internal enum AnimationType
    {
        None,
        FadeIn,
        Transform
    }
}
