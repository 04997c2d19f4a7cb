using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Scene 5, the outro: the end of the story typed over its movie, then the start screen.
    static void Scene5()
    {
        Story("OutroMovie", "OutroSound", 36f, false);
    }
}
