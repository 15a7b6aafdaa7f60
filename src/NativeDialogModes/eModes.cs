/*
 * Numbers two dialog modes: webview as 0, fast app switch share as 1.
 */
namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG = 1,
    }
}
