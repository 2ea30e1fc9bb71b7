// A window of the canvas: opened with the window to return to, closed by its back button.
public interface IWindow
{
    /// <summary>
    /// In the windows shown, a null callback_window keeps the one stored earlier.
    /// </summary>
    void Open(IWindow callback_window = null);
    void BackClose();
}
