namespace CarEngine {
    /// <summary>
    /// The controller whose StartScene Controllers calls once every controller has subscribed.
    /// </summary>
    public interface IStartSceneController {
        void StartScene();
    }
}
