// Stand-in for the game engine's editor (UnityEditor): play mode, and one game window that has the
// focus and the mouse until a caller says otherwise.
namespace UnityEditor
{
    public static class EditorApplication
    {
        /// <summary>True while Engine.Run plays the game.</summary>
        public static bool isPlaying;
    }

    public class EditorWindow
    {
        static readonly EditorWindow game = new EditorWindow();

        public static EditorWindow focusedWindow = game;
        public static EditorWindow mouseOverWindow = game;

        public bool showCursor = true;
    }
}
