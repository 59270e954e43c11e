// Stand-in for the ex2D sprite plug-in: an atlas is a list of element names, and a sprite shows
// the element at its index, with a size and a scale.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas
{
    public List<string> elementNames = new List<string>();

    // The position of the name among the elements, -1 when absent.
    public int GetIndexByName(string name)
    {
        return elementNames.IndexOf(name);
    }
}

public class exSpriteBase : MonoBehaviour
{
    public Vector2 scale = new Vector2(1, 1);
    public float width;
    public float height;
}

public class exSprite : exSpriteBase
{
    public exAtlas atlas;
    public int index = -1;

    // The third argument of the plug-in's call is accepted and has no effect here.
    public void SetSprite(exAtlas atlas, int index, bool checkVisible = true)
    {
        this.atlas = atlas;
        this.index = index;
    }
}
