/*
 * Chooses which brushes and which sound a PopupWindow uses.
 */
namespace TALDETOR.Controls
{
    public enum PopupStyle
    {
        Warning,        
        Information,
        Success,
    }
}
