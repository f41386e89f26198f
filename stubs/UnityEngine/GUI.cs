// Plain stand-in for Unity's immediate GUI, written for this project: not Unity's code. Buttons return
// false and text fields their text, unless the host's "gui" command names a button (pressed in the next
// OnGUI pass) and a text.
namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return EngineHost.Driver.GuiPressed(text); }
        public static string TextField(Rect position, string text) { return EngineHost.Driver.GuiText(text); }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return EngineHost.Driver.GuiPressed(text); }
    }
}
