namespace CarEngine {
    /// <summary>
    /// The panel that AbstractUIController leaves shown when a scene starts.
    /// </summary>
    public interface IStartPanel {
        void Show();
    }
}
