// A UI element that CanvasInitializer sets up when the canvas wakes, active or not.
public interface IInitializableUI
{
    void InitializeUI();
}
