// Engine stand-in: the scene API namespace. The game names it in a using directive (SelectUIModeView) but calls
// nothing in it; the empty class keeps the namespace there.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
